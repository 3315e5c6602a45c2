/*
 * Network location flags Domain 1, Private 2 and Public 4, with named combinations; All is 0.
 */
namespace WindowsFirewallControl.Enums
{
    public enum Location
    {
        All = 0,
        Domain = 1,
        Private = 2,
        DomainPrivate = 3,
        Public = 4,
        DomainPublic = 5,
        PrivatePublic = 6
    }
}
