/*
 * Updates an existing install: stops the service, copies the new files over the old ones, starts
 * the service again and checks that it can be reached. The service is stopped first because
 * Windows won't overwrite a running executable.
 */
namespace WindowsFirewallControl.Common
{
    using System;
    using Proxy;

    /// <summary>
    /// Replaces the installed files with the ones beside the setup while the service is stopped.
    /// </summary>
    internal class SetupUpdate : SetupInstall
    {
        internal override void Run()
        {
            this.ShowProgress(0, "Stopping the service...");
            if (!this.SetServiceRunning(false))
                return;

            this.ShowProgress(30, "Copying files...");
            if (!this.CopyFiles())
                return;

            this.ShowProgress(60, "Starting the service...");
            if (!this.SetServiceRunning(true))
                return;

            this.ShowProgress(80, "Connecting to the service...");
            var proxyClient = new ProxyClient { SetupBase = this };
            // Only a connection check: its result doesn't stop the update from reaching 100 and
            // logging.
            if (proxyClient.Subscribe())
                proxyClient.Unsubscribe();

            this.ShowProgress(100, "Update finished.");
            Logger.Log.Info(EventId, String.Format("{0} updated to {1} in {2}", App.AppName, App.AppVersion, this.SetupData.InstallPath));
        }
    }
}
