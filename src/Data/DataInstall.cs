namespace WindowsFirewallControl.Data
{
    using Common;

    /// <summary>
    /// No installed program was found: the folder it goes into.
    /// </summary>
    public class DataInstall : BasePropertyChanged
    {
        public string InstallPath { get; set; }
    }
}
