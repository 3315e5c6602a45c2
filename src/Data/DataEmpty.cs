namespace WindowsFirewallControl.Data
{
    using Common;

    /// <summary>
    /// The screen of the hidden elevated instance: it shows nothing.
    /// </summary>
    public class DataEmpty : BasePropertyChanged
    {
    }
}
