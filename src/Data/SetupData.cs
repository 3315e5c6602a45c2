namespace WindowsFirewallControl.Data
{
    using System;
    using System.IO;

    /// <summary>
    /// What the setup steps share: the install folder, the files that ship beside the setup and
    /// the installed version found.
    /// </summary>
    public class SetupData
    {
        public string InstallPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Windows Firewall Control");

        public string MainFileName { get; } = "wfc.exe";

        public string ServiceFileName { get; } = "wfcs.exe";

        public string InstalledVersion { get; set; }
    }
}
