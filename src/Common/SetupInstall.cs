/*
 * Installs the program as a chain of reported steps: copy the files, register and start the
 * service, connect through a ProxyClient, back up the rules, create the recommended rules and
 * register autostart. Each step first calls ShowProgress. CopyFiles, SetServiceRunning and
 * Subscribe return false on failure, and Run then stops with the later steps undone.
 * ReportProgress feeds the Progress and DataCompleted objects held by SetupBase, and a percentage
 * of -1 marks an error. SetupUpdate reuses these helpers in a different order.
 */
namespace WindowsFirewallControl.Common
{
    using System;
    using System.IO;
    using System.ServiceProcess;
    using Data;
    using Factory;
    using Proxy;
    using Utils;

    /// <summary>
    /// Copies the program and its service into the install folder, registers and starts the
    /// service, then has it back up the current rules, create the recommended rules and register
    /// autostart.
    /// </summary>
    internal class SetupInstall : SetupBase
    {
        /// <summary>
        /// Used both by sc.exe create and by ServiceController, so the two calls must name the same
        /// service.
        /// </summary>
        internal const string ServiceName = "wfcs";

        internal const int EventId = 1;

        protected readonly SetupData SetupData = DataFactory.Get.SetupData;

        protected string MainPath
        {
            get { return Path.Combine(this.SetupData.InstallPath, this.SetupData.MainFileName); }
        }

        internal virtual void Run()
        {
            this.ShowProgress(0, "Copying files...");
            if (!this.CopyFiles())
                return;

            this.ShowProgress(20, "Registering the service...");
            string servicePath = Path.Combine(this.SetupData.InstallPath, this.SetupData.ServiceFileName);
            // Example: create wfcs binPath= "<install folder>\wfcs.exe" start= auto. sc.exe wants
            // the space after each '='. The start that follows shows whether registration worked.
            App.ExecuteCmd("sc.exe", String.Format("create {0} binPath= \"{1}\" start= auto", ServiceName, servicePath));
            if (!this.SetServiceRunning(true))
                return;

            this.ShowProgress(40, "Connecting to the service...");
            var proxyClient = new ProxyClient { SetupBase = this };
            if (!proxyClient.Subscribe())
                return;

            this.ShowProgress(50, "Backing up the current firewall rules...");
            // Taken before the recommended rules are created, so the backup holds the rules as
            // they stood before the install.
            proxyClient.ExportCompletePolicy(new FileData
            {
                FilePath = Path.Combine(this.SetupData.InstallPath, "Backup.wfw"),
                TemporaryFilePath = Path.Combine(Path.GetTempPath(), "Backup.wfw")
            });

            this.ShowProgress(70, "Creating the recommended rules...");
            // The rules get the path of the installed main program, not the setup's own location.
            new DefaultRules().CreateRecommendedRules(proxyClient.Proxy, this.MainPath);

            this.ShowProgress(90, "Registering autostart...");
            proxyClient.SetStartWithWindows(this.MainPath, true);
            proxyClient.Unsubscribe();

            this.ShowProgress(100, "Installation finished.");
            Logger.Log.Info(EventId, String.Format("{0} {1} installed in {2}", App.AppName, App.AppVersion, this.SetupData.InstallPath));
        }

        /// <summary>
        /// -1 is an error: it is kept for the completed screen and written to the event log.
        /// </summary>
        internal override void ReportProgress(int percentage, string result = "")
        {
            // On an error the percentage stays where it was, and the text also reaches Messages
            // below.
            if (percentage == -1)
            {
                this.HasErrors = true;
                this.DataCompleted.Errors.Add(result);
                Logger.Log.Error(EventId, result);
            }
            else
            {
                this.Progress.Percentage = percentage;
            }

            // Empty text only moves the bar: ReportProgress(50) adds no message.
            if (!String.IsNullOrEmpty(result))
                this.Progress.Messages.Add(result);
        }

        /// <summary>
        /// Reports and lets the window repaint, so that each report shows.
        /// </summary>
        protected void ShowProgress(int percentage, string result)
        {
            this.ReportProgress(percentage, result);
            // Run makes seven of these calls, which adds about 1.4 seconds of pauses in total.
            App.PauseForMilliSeconds(200);
        }

        /// <summary>
        /// Copies the main program and its service from the setup's own folder.
        /// </summary>
        protected bool CopyFiles()
        {
            try
            {
                Directory.CreateDirectory(this.SetupData.InstallPath);
                foreach (string file in new[] { this.SetupData.MainFileName, this.SetupData.ServiceFileName })
                {
                    // Sources come from the setup's own folder. Overwrite is on, so an update can
                    // replace existing files. Any failure, such as a missing source, lands in the
                    // catch.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(this.SetupData.InstallPath, file), true);
                }

                return true;
            }
            catch (Exception ex)
            {
                this.ReportProgress(-1, String.Format("{0} - {1}\nException: {2}", DateTime.Now, "Could not copy the program files!", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Starts or stops the service and waits up to 30 seconds for it.
        /// </summary>
        protected bool SetServiceRunning(bool running)
        {
            ServiceControllerStatus wanted = running ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            string error = "Timed out";
            try
            {
                using (var service = new ServiceController(ServiceName))
                {
                    // If the service is already in the wanted state, the call is skipped and only
                    // confirmed below, so a repeat run doesn't throw on Start.
                    if (service.Status != wanted)
                    {
                        if (running)
                            service.Start();
                        else
                            service.Stop();
                    }

                    // 60 polls at 500 ms each give the 30-second limit. Refresh is needed because
                    // Status is otherwise cached.
                    for (int i = 0; i < 60; i++)
                    {
                        service.Refresh();
                        if (service.Status == wanted)
                            return true;

                        App.PauseForMilliSeconds(500);
                    }
                }
            }
            catch (Exception ex)
            {
                // Replaces the default "Timed out" text, which is reported only when polling ends
                // without reaching the wanted state.
                error = ex.Message;
            }

            this.ReportProgress(-1, String.Format("{0} - {1}\nException: {2}", DateTime.Now, running ? "Could not start Windows Firewall Control Service!" : "Could not stop Windows Firewall Control Service!", error));
            return false;
        }
    }
}
