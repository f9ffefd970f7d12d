/*
 * Status passed to QueueAction; only Running makes it raise DataReceived.
 */
namespace Utility.Types
{
    public enum ReadWriteStatus
    {
        Running,
        Done
    }
}
