/*
 * Whether a rule allows or blocks traffic.
 */
namespace WindowsFirewallControl.Enums
{
    public enum RuleAction
    {
        Allow = 0,
        Block = 1
    }
}
