using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using WindowsFirewallControl.Utils;
using WindowsFirewallControl.ViewModel;

namespace WindowsFirewallControl
{
    /// <summary>
    ///     Interaction logic for Setup.xaml.
    /// </summary>
    public partial class Setup : Window
    {
        private readonly string[] _args = Environment.GetCommandLineArgs();
        private readonly SetupViewModel _setupViewModel;
        private readonly SingleInstanceManager _singleInstanceManager;

        public Setup()
        {
            var first = false;
            _singleInstanceManager = new SingleInstanceManager();
            if (_singleInstanceManager.IsFirstInstance("Global\\wfc.installer." + App.AppVersion))
            {
                first = true;
            }
            else if (App.IsAdministrator && _args.Length > 1)
            {
                AllowsTransparency = true;
                WindowStyle = WindowStyle.None;
                Opacity = 0;
            }
            else
            {
                Environment.Exit(0);
            }

            InitializeComponent();
            if (!first)
            {
                ShowInTaskbar = false;
            }

            _setupViewModel = new SetupViewModel(_singleInstanceManager, first);
            DataContext = _setupViewModel;
            Title = App.AppName + " " + App.AppVersion;
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            var commandLineArgs = Environment.GetCommandLineArgs();

            if (App.IsAdministrator && commandLineArgs.Length > 1)
            {
                // Bring the window to the front
                Topmost = true;
                Topmost = false;
                Focus();

                if (commandLineArgs.Contains("-install", StringComparer.OrdinalIgnoreCase) ||
                    commandLineArgs.Contains("-i", StringComparer.OrdinalIgnoreCase))
                {
                    _setupViewModel.ContinueInstall(commandLineArgs);
                }

                if (commandLineArgs.Contains("-update", StringComparer.OrdinalIgnoreCase) ||
                    commandLineArgs.Contains("-u", StringComparer.OrdinalIgnoreCase))
                {
                    _setupViewModel.ContinueUpdate(commandLineArgs);
                }
            }
        }

        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void OnMaximizeRestoreButtonClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.18.0")]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }
    }
}
