/*
 * Turns a bool into the byte 1 or 0.
 */
namespace Utility
{
    public static class Conversion
    {
        public static byte ToByte(bool value)
        {
            return (byte)(value ? 1 : 0);
        }
    }
}
