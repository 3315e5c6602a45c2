/*
 * Which connections to log: all, allowed only, blocked only, or none.
 */
namespace WindowsFirewallControl.Enums
{
    public enum Log
    {
        All = 0,
        Allowed = 1,
        Blocked = 2,
        None = 3
    }
}
