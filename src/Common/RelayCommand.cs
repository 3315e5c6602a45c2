/*
 * Wraps one parameterless action as a WPF command that ignores its parameter and can always run.
 */
namespace WindowsFirewallControl.Common
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that is always enabled and runs one action.
    /// </summary>
    internal class RelayCommand : ICommand
    {
        private readonly Action _execute;

        internal RelayCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            // CanExecute never changes, so handlers are dropped instead of stored, and nothing
            // ever raises this event.
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
