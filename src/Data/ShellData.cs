/*
 * Carries shell integration details: a path, allow and block texts, and a state flag.
 */
namespace WindowsFirewallControl.Data
{
    public class ShellData
    {
        public string Path { get; set; }

        public string AllowText { get; set; }

        public string BlockText { get; set; }

        public bool State { get; set; }
    }
}
