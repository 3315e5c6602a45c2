namespace WindowsFirewallControl.ViewModel
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using Factory;
    using Utils;

    /// <summary>
    /// Chooses the screen from what is installed and runs the install and update steps.
    /// </summary>
    internal class SetupViewModel : BasePropertyChanged
    {
        // Keeps the instance's mutex for as long as the window.
        private readonly SingleInstanceManager _singleInstanceManager;
        private readonly bool _first;
        private object _currentData;

        internal SetupViewModel(SingleInstanceManager singleInstanceManager, bool first)
        {
            _singleInstanceManager = singleInstanceManager;
            _first = first;
            InstallCommand = new RelayCommand(() => RunStep(new SetupInstall()));
            UpdateCommand = new RelayCommand(() => RunStep(new SetupUpdate()));
            CurrentData = first ? FindInstalledProgram() : DataFactory.Get.DataEmpty;
        }

        /// <summary>
        /// The Data* object of the screen shown.
        /// </summary>
        public object CurrentData
        {
            get { return _currentData; }
            private set { SetProperty(ref _currentData, value); }
        }

        public ICommand InstallCommand { get; }

        public ICommand UpdateCommand { get; }

        internal void ContinueInstall(string[] args)
        {
            ReadInstallPath(args, "-install", "-i");
            RunStep(new SetupInstall());
        }

        internal void ContinueUpdate(string[] args)
        {
            ReadInstallPath(args, "-update", "-u");
            RunStep(new SetupUpdate());
        }

        /// <summary>
        /// The argument after the switch, when there is one, is the install folder.
        /// </summary>
        private static void ReadInstallPath(string[] args, string longSwitch, string shortSwitch)
        {
            int i = Array.FindIndex(args, arg => string.Equals(arg, longSwitch, StringComparison.OrdinalIgnoreCase) || string.Equals(arg, shortSwitch, StringComparison.OrdinalIgnoreCase));
            if (i + 1 < args.Length)
                DataFactory.Get.SetupData.InstallPath = args[i + 1];
        }

        /// <summary>
        /// Compares the product version of the installed main program with this setup's.
        /// </summary>
        private static object FindInstalledProgram()
        {
            DataFactory data = DataFactory.Get;
            string mainPath = Path.Combine(data.SetupData.InstallPath, data.SetupData.MainFileName);
            if (!File.Exists(mainPath))
            {
                data.DataInstall.InstallPath = data.SetupData.InstallPath;
                return data.DataInstall;
            }

            string installedVersion = data.SetupData.InstalledVersion = FileVersionInfo.GetVersionInfo(mainPath).ProductVersion;
            var installed = new System.Version(installedVersion);
            var current = new System.Version(App.AppVersion);
            if (installed.Major < current.Major)
            {
                data.DataOldVersion.InstalledVersion = installedVersion;
                return data.DataOldVersion;
            }

            if (installed < current)
            {
                data.DataUpdate.InstalledVersion = installedVersion;
                data.DataUpdate.NewVersion = App.AppVersion;
                return data.DataUpdate;
            }

            data.DataExisting.InstalledVersion = installedVersion;
            return data.DataExisting;
        }

        /// <summary>
        /// Shows the progress, runs the step and shows its outcome. The hidden elevated instance
        /// then ends, since nobody can close its window.
        /// </summary>
        private void RunStep(SetupInstall step)
        {
            CurrentData = DataFactory.Get.DataProgress;
            step.Run();
            step.DataCompleted.HasErrors = step.HasErrors;
            CurrentData = step.DataCompleted;
            if (!_first)
                Application.Current.Shutdown();
        }
    }
}
