namespace WindowsFirewallControl.Data
{
    using System.Collections.ObjectModel;
    using Common;

    /// <summary>
    /// The outcome of the step that ended: success, or the errors it reported.
    /// </summary>
    public class DataCompleted : BasePropertyChanged
    {
        public bool HasErrors { get; set; }

        public ObservableCollection<string> Errors { get; } = new ObservableCollection<string>();
    }
}
