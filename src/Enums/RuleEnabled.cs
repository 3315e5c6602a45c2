namespace WindowsFirewallControl.Enums
{
    /// <summary>
    /// Rule state, with Yes as 0 and No as 1.
    /// </summary>
    public enum RuleEnabled
    {
        Yes = 0,
        No = 1
    }
}
