/*
 * Carries no data; instances are only passed along to device calls.
 */
namespace NetworkLayout
{
    public class NetworkNode
    {
    }
}
