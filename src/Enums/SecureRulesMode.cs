namespace WindowsFirewallControl.Enums
{
    /// <summary>
    /// Four modes: Delete, Disable, DeleteExcept and DisableExcept.
    /// </summary>
    public enum SecureRulesMode
    {
        Delete = 0,
        Disable = 1,
        DeleteExcept = 2,
        DisableExcept = 3
    }
}
