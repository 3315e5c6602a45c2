namespace WindowsFirewallControl.Data
{
    using Common;

    /// <summary>
    /// The same or a newer version is installed already.
    /// </summary>
    public class DataExisting : BasePropertyChanged
    {
        public string InstalledVersion { get; set; }
    }
}
