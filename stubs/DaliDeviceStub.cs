// Stand-in for the DALI interface and one device on it: memory banks of bytes, all zero at first.
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

public class DaliDeviceStub : ICommunicationManager
{
    private const byte LockByte = 2;
    private const byte Unlocked = 0x55;

    private readonly Dictionary<ushort, byte[]> banks = new Dictionary<ushort, byte[]>();

    private byte[] Bank(ushort bank)
    {
        if (!banks.ContainsKey(bank))
        {
            banks[bank] = new byte[256];
        }
        return banks[bank];
    }

    public CommunicationMessage ReadMemoryBank(ushort bank, byte offset, byte length, NetworkNode node)
    {
        return new CommunicationMessage { Data = Bank(bank)[offset..(offset + length)] };
    }

    public void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node)
    {
        if (Bank(bank)[LockByte] == Unlocked)
        {
            data.CopyTo(Bank(bank), offset);
        }
    }

    public void UnlockMemoryBank(ushort bank, NetworkNode node)
    {
        Bank(bank)[LockByte] = Unlocked;
    }

    public void LockMemoryBank(ushort bank, NetworkNode node)
    {
        Bank(bank)[LockByte] = 0;
    }

    public void WriteCommandEntry(ushort entry, byte index, byte[] data, NetworkNode node, bool sendTwice)
    {
        byte[] memory = Bank((ushort)ConfigValues.cg(5));
        if (data.Length == 2)
        {
            memory[data[1]] = data[0];
        }
        else if (data[0] < 2)
        {
            memory[ConfigValues.cg(7)] = Utility.Conversion.ToByte(data[0] == 0);
        }
        else
        {
            memory[ConfigValues.cg(6)] = Utility.Conversion.ToByte(data[0] == 2);
        }
    }
}
