namespace WindowsFirewallControl.Data
{
    using System.Collections.ObjectModel;
    using Common;

    /// <summary>
    /// The running step: its percentage and the messages it reported.
    /// </summary>
    public class DataProgress : BasePropertyChanged
    {
        private int _percentage;
        public int Percentage
        {
            get { return this._percentage; }
            set { this.SetProperty(ref this._percentage, value); }
        }

        public ObservableCollection<string> Messages { get; } = new ObservableCollection<string>();
    }
}
