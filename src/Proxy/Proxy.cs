/*
 * Defines the service contract between a client and the firewall service. IProxy lists the
 * requests a client can make, grouped into general settings, rule management, log queries and
 * housekeeping. IProxyCallback lists the notifications the service pushes back over the same
 * duplex channel. SessionMode.Required ties each client to one session channel; Subscribe
 * registers a session id on it and Unsubscribe removes it. Data crosses the channel as copies of
 * the Data and Enums types, so changes one side makes to a passed object are not seen on the
 * other.
 */
namespace WindowsFirewallControl.Proxy
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using Data;
    using Enums;

    /// <summary>
    /// Windows Firewall Control proxy
    /// Client -> Service
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IProxyCallback), SessionMode = SessionMode.Required)]
    public interface IProxy
    {
        /// <summary>
        /// Takes the caller's session id. ProxyClient sends it straight after creating the channel
        /// and ignores the bool result.
        /// </summary>
        [OperationContract]
        bool Subscribe(int sessionId);

        /// <summary>
        /// Takes the same session id that Subscribe received.
        /// </summary>
        [OperationContract]
        void Unsubscribe(int sessionId);

        #region General OperationContract
        [OperationContract]
        string GetVersion();

        [OperationContract]
        InboundMode GetInboundMode();

        [OperationContract]
        Profile GetProfile();

        /// <summary>
        /// Like the other setters here, reports its outcome as a bool. ProxyClient hands such
        /// results straight back to its callers and turns transport exceptions into false.
        /// </summary>
        [OperationContract]
        bool SetProfile(Profile profile);

        [OperationContract]
        bool GetRestoreActive();

        [OperationContract]
        bool SetRestoreActive(bool value);

        [OperationContract]
        Profile GetRestoreProfile();

        [OperationContract]
        bool SetRestoreProfile(Profile profile);

        [OperationContract]
        int GetRestoreTimeout();

        [OperationContract]
        bool SetRestoreTimeout(int value);

        [OperationContract]
        NotificationLevel GetNotificationLevel();

        [OperationContract]
        bool SetNotificationLevel(NotificationLevel notificationLevel);

        [OperationContract]
        List<string> GetNotificationExceptions();

        [OperationContract]
        bool SetNotificationExceptions(List<string> exceptions);

        [OperationContract]
        int GetNotificationTimeout();

        [OperationContract]
        bool SetNotificationTimeout(int value);

        [OperationContract]
        int GetTemporaryExpiration();

        [OperationContract]
        bool SetTemporaryExpiration(int value);

        [OperationContract]
        bool GetNotificationTopMost();

        [OperationContract]
        bool SetNotificationTopMost(bool value);

        [OperationContract]
        bool GetNotificationSound();

        [OperationContract]
        bool SetNotificationSound(bool value);

        [OperationContract]
        string GetNotificationSoundFile();

        [OperationContract]
        bool SetNotificationSoundFile(string value);

        [OperationContract]
        NotificationBehavior GetNotificationBehavior();

        [OperationContract]
        bool SetNotificationBehavior(NotificationBehavior notificationBehavior);

        /// <summary>
        /// Takes a ShellData argument yet returns only a bool. WCF sends parameters by value, so
        /// anything the service writes into shellData does not reach the caller.
        /// </summary>
        [OperationContract]
        bool GetShellIntegration(ShellData shellData);

        [OperationContract]
        bool SetShellIntegration(ShellData shellData);

        [OperationContract]
        bool GetStartWithWindows(string path);

        [OperationContract]
        bool SetStartWithWindows(string path, bool value);

        /// <summary>
        /// ExportUserSettings takes both the settings list and a target path, while
        /// ImportUserSettings takes only a list, so the import contract carries no file path.
        /// </summary>
        [OperationContract]
        bool ExportUserSettings(List<SettingsData> settings, string filePath);

        [OperationContract]
        bool ImportUserSettings(List<SettingsData> settings);

        [OperationContract]
        bool ResetUserSettings();

        [OperationContract]
        bool GetSecureBoot();

        [OperationContract]
        bool SetSecureBoot(bool value);

        [OperationContract]
        bool GetSecureRules();

        [OperationContract]
        bool SetSecureRules(bool value);

        [OperationContract]
        List<string> GetSecureGroups();

        [OperationContract]
        bool SetSecureGroups(List<string> groups);

        [OperationContract]
        SecureRulesMode GetSecureRulesMode();

        [OperationContract]
        bool SetSecureRulesMode(SecureRulesMode secureRulesMode);

        [OperationContract]
        bool GetSecureProfile();

        [OperationContract]
        bool SetSecureProfile(bool value);

        [OperationContract]
        Location GetLocation();

        [OperationContract]
        bool SetLocation(Location location);

        [OperationContract]
        RuleDirection GetDirection();

        [OperationContract]
        bool SetDirection(RuleDirection direction);

        /// <summary>
        /// Returns an ImportResult rather than a bool, so the caller can tell a full import, a
        /// partial one, a general error and a communication error apart.
        /// </summary>
        [OperationContract]
        ImportResult ImportPolicy(FileData fileData);

        [OperationContract]
        bool ExportCompletePolicy(FileData fileData);

        [OperationContract]
        bool ExportPartialPolicy(FileData fileData, List<RuleData> rules);

        [OperationContract]
        bool RestorePolicy();

        [OperationContract]
        bool GetAutoUpdate();

        [OperationContract]
        bool SetAutoUpdate(bool value);

        [OperationContract]
        ProxyData GetProxyConfig();

        [OperationContract]
        bool SetProxyConfig(ProxyData proxyConfig);

        [OperationContract]
        Log GetLog();

        [OperationContract]
        bool SetLog(Log log);

        [OperationContract]
        bool GetLockMode();

        /// <summary>
        /// Takes the password as a plain string alongside the new lock state; the getter needs
        /// none.
        /// </summary>
        [OperationContract]
        bool SetLockMode(string password, bool value);
        #endregion

        #region Firewall rules
        /// <summary>
        /// Every rule call sends a whole RuleData copy. The service receives the object's property
        /// values, not the client instance, so PropertyChanged handlers do not travel with it.
        /// </summary>
        [OperationContract]
        bool CreateRule(RuleData ruleData);

        [OperationContract]
        bool ToggleRule(RuleData ruleData);

        [OperationContract]
        bool ModifyRule(RuleData ruleData);

        [OperationContract]
        bool DeleteRule(RuleData ruleData);

        [OperationContract]
        List<RuleData> GetRules();
        #endregion
       
        #region Log
        [OperationContract]
        List<RuleData> GetLogConnections(int days, int direction, int eventId);
        #endregion

        #region Other
        /// <summary>
        /// Has no IsOneWay setting, so even this void call waits for the service's reply.
        /// </summary>
        [OperationContract]
        void CancelTask();

        [OperationContract]
        bool ClearSecurityEventLog();

        [OperationContract]
        bool RemoveExpiredRules(bool removeAll);

        [OperationContract]
        bool RefreshFirewallState();

        [OperationContract]
        int GetFirewallLocation();

        [OperationContract]
        string GetMbamLocation();
        #endregion
    }

    /// <summary>
    /// Service/GUI -> Setup
    /// </summary>
    public interface IProxyCallback
    {
        /// <summary>
        /// All four callbacks are one-way: the service sends them without waiting for the client to
        /// handle them, and they must return void.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CallbackNotification(RuleData ruleData);

        [OperationContract(IsOneWay = true)]
        void CallbackUpdate();

        [OperationContract(IsOneWay = true)]
        void CallbackFirewallSettingsChanged(Profile profile);

        [OperationContract(IsOneWay = true)]
        void CallbackSendUpdates();
    }
}
