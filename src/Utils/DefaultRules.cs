/*
 * Creates a fixed set of seventeen recommended firewall rules through the service proxy: five
 * inbound, then twelve outbound, all in the group "Windows Firewall Control" with names starting
 * "WFC - ". Each call builds a fresh RuleData and passes it to CreateRule. The bool results are
 * discarded, so a refused rule does not stop the rest, but an exception from the proxy ends the
 * method and skips every later rule. Rules scoped to the local network use Domain | Private with
 * RemoteAddresses "LocalSubnet"; the others use int.MaxValue as the location.
 */
namespace WindowsFirewallControl.Utils
{
    using System;
    using System.IO;
    using Data;
    using Enums;
    using Proxy;

    /// <summary>
    /// Recommended firewall rules
    /// </summary>
    public class DefaultRules
    {
        /// <summary>
        /// Create all the recommended firewall rules for Windows Firewall Control
        /// </summary>
        public void CreateRecommendedRules(IProxy proxyClient, string appPath)
        {
            // Built from Environment.SystemDirectory, so the rules name the svchost.exe in the
            // running system's system folder. Six rules share this path.
            string svchost = Path.Combine(Environment.SystemDirectory, "svchost.exe");

            // Protocol numbers follow IANA: 17 is UDP, 6 TCP, 1 ICMPv4 and 58 ICMPv6. Location is
            // (int)(Domain | Private) = 1 | 2 = 3, the same value as Location.DomainPrivate. Unset
            // fields such as RemotePorts stay null and add nothing to the rule's Duplicate key.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Network Discovery (SSDP-In)",
                Direction = RuleDirection.In,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 17,
                LocalPorts = "1900",
                RemoteAddresses = "LocalSubnet",
                ServiceName = "SSDPSRV",
                Description = "Inbound rule for Network Discovery to allow use of the Simple Service Discovery Protocol. [UDP 1900]",
                Program = svchost
            });

            // Program is the literal string "System" rather than a file path, as in the other
            // NetBIOS, ICMP and SMB rules.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Network Discovery (NB-Name-In)",
                Direction = RuleDirection.In,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 17,
                LocalPorts = "137",
                RemoteAddresses = "LocalSubnet",
                Description = "Inbound rule for Network Discovery to allow NetBIOS Name Resolution. [UDP 137]",
                Program = "System"
            });

            // int.MaxValue sets every bit, including the Domain, Private and Public flags (1, 2,
            // 4), unlike Location.All, which is 0. No ports are set.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Internet Control Message Protocol (ICMPv6-In)",
                Direction = RuleDirection.In,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                Protocol = 58,
                Description = "Allow your computer to respond to PING command that your computer with an IPv6 address exists and can accept requests.",
                Program = "System"
            });

            // Same as the ICMPv6 rule but with protocol 1 instead of 58. Their Duplicate keys
            // differ only in those digits.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Internet Control Message Protocol (ICMPv4-In)",
                Direction = RuleDirection.In,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                Protocol = 1,
                Description = "Allow your computer to respond to PING command that your computer with an IPv4 address exists and can accept requests.",
                Program = "System"
            });

            // Inbound rules restrict LocalPorts, while the matching outbound rules below restrict
            // RemotePorts instead.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - File and Printer Sharing (SMB-In)",
                Direction = RuleDirection.In,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 6,
                LocalPorts = "445",
                RemoteAddresses = "LocalSubnet",
                Description = "Inbound rule for File and Printer Sharing to allow Server Message Block transmission and reception via Named Pipes. [TCP 445]",
                Program = "System"
            });

            // The only rule tied to appPath, the caller-supplied program. It allows outbound TCP
            // 443 on every location.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Windows Firewall Control Updater",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                RemotePorts = "443",
                Protocol = 6,
                Description = "Allow Windows Firewall Control to check if a new version is available.",
                Program = appPath
            });

            // Carries two remote ports in one comma-separated string, "80,443". Unlike the other
            // svchost rules, it sets no ServiceName.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Windows Update",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                RemotePorts = "80,443",
                Protocol = 6,
                Description = "Allow Windows Update to check and install new updates.",
                Program = svchost
            });

            // Pairs svchost with ServiceName W32Time, UDP remote port 123, on every location.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Windows Time Service",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                ServiceName = "W32Time",
                RemotePorts = "123",
                Protocol = 17,
                Description = "Allow Windows to synchronize the system clock with an Internet time server.",
                Program = svchost
            });

            // Mirror of the SSDP-In rule, with the same service, program and scope, but with the
            // port moved to RemotePorts.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Network Discovery (SSDP-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 17,
                RemotePorts = "1900",
                RemoteAddresses = "LocalSubnet",
                ServiceName = "SSDPSRV",
                Description = "Outbound rule for Network Discovery to allow use of the Simple Service Discovery Protocol. [UDP 1900]",
                Program = svchost
            });

            // Same local-network scope as SSDP-Out, but with Program "System" and no ServiceName.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Network Discovery (NB-Name-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 17,
                RemotePorts = "137",
                RemoteAddresses = "LocalSubnet",
                Description = "Outbound rule for Network Discovery to allow NetBIOS Name Resolution. [UDP 137]",
                Program = "System"
            });

            // Outbound copy of the ICMPv6-In rule. Direction alone separates their Duplicate keys:
            // "system2147483647in580" versus "system2147483647out580".
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Internet Control Message Protocol (ICMPv6-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                Protocol = 58,
                Description = "Allow your computer to send PING command to verify that a particular IPv6 address exists and can accept requests.",
                Program = "System"
            });

            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Internet Control Message Protocol (ICMPv4-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                Protocol = 1,
                Description = "Allow your computer to send PING command to verify that a particular IPv4 address exists and can accept requests.",
                Program = "System"
            });

            // Uses protocol 256 with no ports. Its program path, spoolsv.exe in the system
            // directory, is the only one besides svchost.exe and appPath.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - File and Printer Sharing (Spooler-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 256,
                RemoteAddresses = "LocalSubnet",
                Description = "Outbound rule for File and Printer Sharing to allow the Print Spooler Service to print on network printers.",
                Program = Path.Combine(Environment.SystemDirectory, "spoolsv.exe")
            });

            // SMB-Out and NB-Session-Out differ only in remote port, 445 versus 139.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - File and Printer Sharing (SMB-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 6,
                RemotePorts = "445",
                RemoteAddresses = "LocalSubnet",
                Description = "Outbound rule for File and Printer Sharing to allow Server Message Block transmission and reception via Named Pipes. [TCP 445]",
                Program = "System"
            });

            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - File and Printer Sharing (NB-Session-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = (int)(Location.Domain | Location.Private),
                Protocol = 6,
                RemotePorts = "139",
                RemoteAddresses = "LocalSubnet",
                Description = "Outbound rule for File and Printer Sharing to allow NetBIOS Session Service connections. [TCP 139]",
                Program = "System"
            });

            // The only rule that sets both LocalPorts (68) and RemotePorts (67).
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Core Networking - Dynamic Host Configuration Protocol (DHCP-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                Protocol = 17,
                LocalPorts = "68",
                RemotePorts = "67",
                ServiceName = "Dhcp",
                Description = "Allows DHCP (Dynamic Host Configuration Protocol) messages for stateful auto-configuration.",
                Program = svchost
            });

            // Last of the set: UDP remote port 53 for the Dnscache service in svchost, on every
            // location. If any earlier CreateRule threw, this rule is never sent.
            proxyClient.CreateRule(new RuleData
            {
                Name = "WFC - Core Networking - DNS (UDP-Out)",
                Direction = RuleDirection.Out,
                Action = RuleAction.Allow,
                Group = "Windows Firewall Control",
                Location = int.MaxValue,
                Protocol = 17,
                RemotePorts = "53",
                ServiceName = "Dnscache",
                Description = "Outbound rule to allow DNS requests. DNS responses based on requests that matched this rule will be permitted regardless of source address.  This behavior is classified as loose source mapping. [LSM] [UDP 53]",
                Program = svchost
            });
        }
    }
}
