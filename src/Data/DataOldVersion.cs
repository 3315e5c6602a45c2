namespace WindowsFirewallControl.Data
{
    using Common;

    /// <summary>
    /// An older major version is installed and must be removed first.
    /// </summary>
    public class DataOldVersion : BasePropertyChanged
    {
        public string InstalledVersion { get; set; }
    }
}
