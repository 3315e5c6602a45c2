/*
 * Notification levels from Disabled (0) up to High (3).
 */
namespace WindowsFirewallControl.Enums
{
    public enum NotificationLevel
    {
        Disabled = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
