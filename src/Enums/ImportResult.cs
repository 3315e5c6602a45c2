/*
 * Outcomes of a policy import, from complete success to a communication error.
 */
namespace WindowsFirewallControl.Enums
{
    public enum ImportResult
    {
        CompleteDone = 0,
        PartialDone = 1,
        Error = 2,
        CommunicationError = 3
    }
}
