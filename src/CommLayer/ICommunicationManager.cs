/*
 * Contract for reaching a device: read a byte range of a memory bank, write bytes at an offset,
 * unlock and lock a bank, and send command entries to a NetworkNode.
 */
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    public interface ICommunicationManager
    {
        CommunicationMessage ReadMemoryBank(ushort bank, byte offset, byte length, NetworkNode node);

        void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node);

        void UnlockMemoryBank(ushort bank, NetworkNode node);

        void LockMemoryBank(ushort bank, NetworkNode node);

        void WriteCommandEntry(ushort entry, byte index, byte[] data, NetworkNode node, bool sendTwice);
    }
}
