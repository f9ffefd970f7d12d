/*
 * Wraps the bytes that a memory bank read returns, in Data.
 */
namespace CommLayerInterface
{
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }
}
