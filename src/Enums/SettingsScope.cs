namespace WindowsFirewallControl.Enums
{
    /// <summary>
    /// Whether a setting applies to the user or globally.
    /// </summary>
    public enum SettingsScope
    {
        User = 0,
        Global = 1
    }
}
