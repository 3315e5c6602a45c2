namespace WindowsFirewallControl.Data
{
    using Common;

    /// <summary>
    /// An older version of the same major version is installed.
    /// </summary>
    public class DataUpdate : BasePropertyChanged
    {
        public string InstalledVersion { get; set; }

        public string NewVersion { get; set; }
    }
}
