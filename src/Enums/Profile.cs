/*
 * Firewall profiles ordered from High (0) to Disabled (3), plus NotSet.
 */
namespace WindowsFirewallControl.Enums
{
    public enum Profile
    {
        High = 0,
        Medium = 1,
        Low = 2,
        Disabled = 3,
        NotSet = 4
    }
}
