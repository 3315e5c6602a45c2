/*
 * Four inbound modes: allow, allow all, block and block all.
 */
namespace WindowsFirewallControl.Enums
{
    public enum InboundMode
    {
        Allow = 0,
        AllowAll = 1,
        Block = 2,
        BlockAll = 3
    }
}
