/*
 * Connects setup code to the firewall service over a local named pipe and wraps the few service
 * calls setup needs. Subscribe builds the duplex channel, retrying while the endpoint is missing;
 * it must succeed before Unsubscribe, ExportCompletePolicy or SetStartWithWindows can reach the
 * service. Those wrappers turn any exception into a progress report through SetupBase and a false
 * or empty result. The callback methods the service can invoke are all empty.
 */
namespace WindowsFirewallControl.Proxy
{
    using System;
    using System.ServiceModel;
    using System.Threading;
    using Common;
    using Data;
    using Enums;

    /// <summary>
    /// Callbacks run on WCF threads rather than a captured UI context, and only one runs at a time.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ProxyClient : IProxyCallback
    {
        /// <summary>
        /// Must be assigned before any failure, since every error path reports through it.
        /// </summary>
        internal SetupBase SetupBase { get; set; }

        internal IProxy Proxy { get; private set; }

        private DuplexChannelFactory<IProxy> m_PipeFactory;
        private NetNamedPipeBinding m_ConnectionType;

        public bool Subscribe()
        {
            // The decrement-then-test loop runs with i from 19 down to 0. That gives 20 attempts
            // with a one-second pause after each failure, and leaves i at -1.
            int i = 20;
            while ((i -= 1) >= 0)
            {
                try
                {
                    // A new binding and factory are built on each attempt because a failed factory
                    // is aborted below. The maximum timeouts keep the pipe open, and the
                    // int.MaxValue sizes allow large messages.
                    m_ConnectionType = new NetNamedPipeBinding
                    {
                        ReceiveTimeout = TimeSpan.MaxValue,
                        CloseTimeout = TimeSpan.MaxValue,
                        MaxReceivedMessageSize = int.MaxValue,
                        MaxBufferSize = int.MaxValue
                    };

                    m_PipeFactory = new DuplexChannelFactory<IProxy>(new InstanceContext(this), m_ConnectionType, new EndpointAddress("net.pipe://localhost/velrilor/1bbc4e9a705d5008dcf1681af47162f6"));

                    this.Proxy = m_PipeFactory.CreateChannel();

                    // The channel opens on this first call, so a missing service shows up here as
                    // an EndpointNotFoundException.
                    this.Proxy.Subscribe(App.CurrentSessionId);

                    return true;
                }
                catch (EndpointNotFoundException)
                {
                    // Only a missing endpoint is retried; any other exception leaves Subscribe and
                    // reaches the caller.
                    m_PipeFactory.Abort();
                    Thread.Sleep(1000);
                }
            }

            // After all 20 attempts fail, i is -1, so this branch always reports the failure.
            if (i <= 0)
            {
                SetupBase.ReportProgress(-1, String.Format("{0} - {1}\nException: Service not available", DateTime.Now, "Could not subscribe to Windows Firewall Control Service!"));
                return false;
            }

            return false;
        }

        public void Unsubscribe()
        {
            try
            {
                Proxy.Unsubscribe(App.CurrentSessionId);
            }
            catch (Exception ex)
            {
                SetupBase.ReportProgress(-1, String.Format("{0} - {1}\nException: {2}", DateTime.Now, "Could not unsubscribe from Windows Firewall Control Service!", ex.Message));
            }
        }

        public bool ExportCompletePolicy(FileData fileData)
        {
            try
            {
                return Proxy.ExportCompletePolicy(fileData);
            }
            catch (Exception ex)
            {
                SetupBase.ReportProgress(-1, String.Format("{0} - {1}\nException: {2}", DateTime.Now, "Could not back-up current firewall rules!", ex.Message));
                return false;
            }
        }

        public bool SetStartWithWindows(string path, bool value)
        {
            try
            {
                return Proxy.SetStartWithWindows(path, value);
            }
            catch (Exception ex)
            {
                SetupBase.ReportProgress(-1, String.Format("{0} - {1}\nException: {2}", DateTime.Now, "Could not create the auto start entry in Windows Registry!", ex.Message));
                return false;
            }
        }

        public void CallbackNotification(RuleData ruleData)
        {
            // not used from setup
        }

        public void CallbackUpdate()
        {
            // not used from setup
        }

        public void CallbackFirewallSettingsChanged(Profile profile)
        {
            // not used from setup
        }

        public void CallbackSendUpdates()
        {
            // not used from setup
        }
    }
}
