namespace WindowsFirewallControl.Enums
{
    /// <summary>
    /// Rule direction: outbound, inbound or both ways.
    /// </summary>
    public enum RuleDirection
    {
        Out = 0,
        In = 1,
        BothWays = 2
    }
}
