namespace WindowsFirewallControl.Enums
{
    /// <summary>
    /// Windows version supported, only available to Windows XP Client or superior
    /// </summary>
    public enum WindowsVersion
    {
        /// <summary>
        /// Windows XP
        /// </summary>
        WindowsXp = 0,

        /// <summary>
        /// Windows Vista
        /// </summary>
        WindowsVista = 1,

        /// <summary>
        /// Windows 7
        /// </summary>
        Windows7 = 2,

        /// <summary>
        /// Windows 8
        /// </summary>
        Windows8 = 3,

        /// <summary>
        /// Windows 10
        /// </summary>
        Windows10 = 4,

        /// <summary>
        /// Not Windows, or older than Windows XP
        /// </summary>
        WindowsUnknown = 5
    }
}
