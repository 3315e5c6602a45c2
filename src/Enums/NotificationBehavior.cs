/*
 * Bit flags Allow 2, Block 4 and Disabled 8 plus every combination, for example AllowBlock = 2 | 4
 * = 6; NotSet is 0.
 */
namespace WindowsFirewallControl.Enums
{
    public enum NotificationBehavior
    {
        NotSet = 0,
        Allow = 2,
        Block = 4,
        AllowBlock = 6,
        Disabled = 8,
        AllowDisabled = 10,
        BlockDisabled = 12,
        AllowBlockDisabled = 14
    }
}
