/*
 * Base for bindable data objects: setters route through SetProperty, which stores a value and
 * notifies bound views only on a real change.
 */
namespace WindowsFirewallControl.Common
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Raises PropertyChanged only when a value actually changes.
    /// </summary>
    public abstract class BasePropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The default comparer uses Equals, so setting the same value twice, or null over
            // null, raises nothing.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
