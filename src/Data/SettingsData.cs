/*
 * Describes one stored setting: its name, registry value kind, text value and scope.
 */
namespace WindowsFirewallControl.Data
{
    using Enums;
    using Microsoft.Win32;

    public class SettingsData
    {
        public string Name { get; set; }

        public RegistryValueKind Type { get; set; }

        public string Value { get; set; }

        public SettingsScope Scope { get; set; }
    }
}
