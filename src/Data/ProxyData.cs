/*
 * Carries proxy settings: whether a proxy is used, its address and its credentials.
 */
namespace WindowsFirewallControl.Data
{
    public class ProxyData
    {
        public bool InUse { get; set; }

        public string Address { get; set; }

        public string Password { get; set; }

        public string Username { get; set; }
    }
}
