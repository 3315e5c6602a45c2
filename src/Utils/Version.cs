/*
 * Maps Environment.OSVersion to a WindowsVersion, returning WindowsUnknown for non-NT platforms
 * and for any version below 5.1.
 */
namespace WindowsFirewallControl.Utils
{
    using System;
    using Enums;

    /// <summary>
    /// Which Windows the setup runs on.
    /// </summary>
    internal static class Version
    {
        internal static WindowsVersion GetWindowsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
                return WindowsVersion.WindowsUnknown;

            // 5.1 is XP and 5.2 its 64-bit edition; 6.2 and 6.3 are Windows 8 and 8.1.
            switch (os.Version.Major)
            {
                case 5:
                    // 5.0 fails the minor check and is reported as unknown.
                    return os.Version.Minor >= 1 ? WindowsVersion.WindowsXp : WindowsVersion.WindowsUnknown;
                case 6:
                    return os.Version.Minor == 0 ? WindowsVersion.WindowsVista : os.Version.Minor == 1 ? WindowsVersion.Windows7 : WindowsVersion.Windows8;
                default:
                    // Any major above 6 counts as Windows10. Majors below 5 also land here and
                    // give WindowsUnknown.
                    return os.Version.Major > 6 ? WindowsVersion.Windows10 : WindowsVersion.WindowsUnknown;
            }
        }
    }
}
