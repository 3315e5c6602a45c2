/*
 * Gates application startup and supplies process-wide facts and helpers. OnStartup reads the
 * installed .NET Framework release from the registry and the Windows version, showing an error box
 * and exiting when either is unsupported, and only then attaches three global exception handlers.
 * Each handler shows the exception text through ShowErrorMessageBox and terminates the process.
 * The static fields hold the elevation state, process and session ids, and product version.
 * PauseForMilliSeconds pumps messages while waiting, and ExecuteCmd runs a hidden child process
 * and blocks until it exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using WindowsFirewallControl.Enums;
using Version = System.Version;

namespace WindowsFirewallControl
{
    /// <summary>
    ///     Interaction logic for App.xaml.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Computed once, when the class is first used, from the token of the process's current
        /// Windows identity.
        /// </summary>
        internal static bool IsAdministrator = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        internal static readonly int ProcessId = Process.GetCurrentProcess().Id;
        internal static readonly int CurrentSessionId = Process.GetCurrentProcess().SessionId;

        /// <summary>
        /// Read from the version resource of the executing assembly file, so it reflects
        /// ProductVersion rather than the assembly version.
        /// </summary>
        internal static readonly string AppVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        internal static string AppName = "Draberia Windows Firewall Control";

        protected override void OnStartup(StartupEventArgs e)
        {
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
            try
            {
                // For example, a Release value of 461808 maps to 4.7.2, which compares below 4.8,
                // so the requirement message is shown and the process exits with code 0.
                if (GetFrameworkVersion() < new Version(4, 8))
                {
                    MessageBox.Show("This software requires .NET Framework 4.8 or a newer version.", AppName, MessageBoxButton.OK, MessageBoxImage.Error);
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                // Reached when GetFrameworkVersion throws, such as when the registry key is absent
                // or the Release value is below every threshold.
                MessageBox.Show(ex.Message, AppName, MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(0);
            }

            //Require at least Win 7
            var windowsVersion = Utils.Version.GetWindowsVersion();
            // Only these two results are rejected, and every other value from GetWindowsVersion
            // lets startup continue.
            if (windowsVersion == WindowsVersion.WindowsUnknown || windowsVersion == WindowsVersion.WindowsVista)
            {
                MessageBox.Show("Your operating system is not supported. This program requires Windows 7 or a newer version.", AppName, MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(0);
            }

            // Set up global exception handling
            Current.DispatcherUnhandledException += CurrentDispatcherUnhandledException;
            // This handler sees exceptions from threads other than the UI thread, while the
            // dispatcher handler above covers the UI thread.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            // This event fires for faulted tasks whose exception was never observed, when they are
            // finalized.
            TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskException;

            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

            base.OnStartup(e);
        }

        /// <summary>
        /// Busy-waits until the clock passes the deadline, calling DoEvents on each pass so queued
        /// window messages keep being processed.
        /// </summary>
        internal static DateTime PauseForMilliSeconds(int milliSecondsToPauseFor)
        {
            DateTime thisMoment = DateTime.Now;
            var duration = new TimeSpan(0, 0, 0, 0, milliSecondsToPauseFor);
            var afterWards = thisMoment.Add(duration);

            // With 0 the deadline equals the start time, so the loop still runs once, and a
            // negative value skips it entirely.
            while (afterWards >= thisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                thisMoment = DateTime.Now;
            }

            // The loop only ends once the current time is past the deadline, so the returned time
            // is later than start plus the requested delay.
            return DateTime.Now;
        }

        /// <summary>
        /// Starts the program without a window and waits for it to exit. When isSystem is true, cmd
        /// is a file name resolved under Environment.SystemDirectory.
        /// </summary>
        internal static void ExecuteCmd(string cmd, string parameters, bool isSystem = true)
        {
            using (var process = new Process())
            {
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.FileName = isSystem ? Path.Combine(Environment.SystemDirectory, cmd) : cmd;
                process.StartInfo.Arguments = parameters;
                process.StartInfo.Verb = "runas";
                process.Start();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Thresholds are tested from newest to oldest, so the first one the Release value meets
        /// gives the highest matching version.
        /// </summary>
        private Version GetFrameworkVersion()
        {
            using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full"))
            {
                if (ndpKey != null)
                {
                    // A missing Release value becomes 0 and falls through to the exception below.
                    // A value that is not an int fails the cast, and OnStartup catches that
                    // exception too.
                    var releaseKey = (int?) ndpKey.GetValue("Release") ?? 0;
                    if (releaseKey >= 528040)
                        return new Version(4, 8, 0);
                    if (releaseKey >= 461808)
                        return new Version(4, 7, 2);
                    if (releaseKey >= 461308)
                        return new Version(4, 7, 1);
                    if (releaseKey >= 460798)
                        return new Version(4, 7, 0);
                    if (releaseKey >= 394802)
                        return new Version(4, 6, 2);
                    if (releaseKey >= 394254)
                        return new Version(4, 6, 1);
                    if (releaseKey >= 393295)
                        return new Version(4, 6, 0);
                    if (releaseKey >= 379893)
                        return new Version(4, 5, 2);
                    if (releaseKey >= 378675)
                        return new Version(4, 5, 1);
                    if (releaseKey >= 378389)
                        return new Version(4, 5, 0);
                    // This code should never execute. A non-null release key should mean
                    // that 4.5 or later is installed.
                    throw new NotSupportedException(string.Format(".NET Framework 4.5 or a newer version was not detected. Framework key value: {0}", releaseKey));
                }
                // OpenSubKey returned null because the v4 Full key does not exist.
                throw new NotSupportedException("No registry key found under 'SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full' to determine existing .NET Framework version.");
            }
        }

        private void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            ShowErrorMessageBox(e.Exception.GetType(), e.Exception.ToString());
            Environment.Exit(0);
        }

        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowErrorMessageBox(e.ExceptionObject.GetType(), e.ExceptionObject.ToString());
            Environment.Exit(0);
        }

        private void CurrentDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ShowErrorMessageBox(e.Exception.GetType(), e.Exception.ToString());
            // Marks the exception as handled before the process is terminated.
            e.Handled = true;
            Environment.Exit(0);
        }

        /// <summary>
        /// The caption is the exception's type name, and the body holds its full ToString text,
        /// including the stack trace.
        /// </summary>
        private void ShowErrorMessageBox(object type, string message)
        {
            MessageBox.Show(
                $"{type} was caught:!\n\n{message}\n\nPress OK to exit the installer.",
                type.ToString(),
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
