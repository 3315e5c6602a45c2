/*
 * Keeps one process-wide set of data objects. The factory and each object are created lazily on
 * first access, and the same instance is returned afterwards, so every caller, including the setup
 * base, shares that state.
 */
namespace WindowsFirewallControl.Factory {
    using global::WindowsFirewallControl.Data;

    internal class DataFactory {
        private static DataFactory m_DataFactory;

        private DataInstall m_DataInstall;
        private DataUpdate m_DataUpdate;

        private DataCompleted m_DataCompleted;
        private DataProgress m_DataProgress;

        private DataOldVersion m_DataOldVersion;

        private DataExisting m_DataExisting;

        private DataEmpty m_DataEmpty;

        private SetupData m_SetupData;

        /// <summary>
        /// First access creates the factory, and later accesses return that same object for the
        /// life of the process.
        /// </summary>
        internal static DataFactory Get { get { return m_DataFactory ?? (m_DataFactory = new DataFactory()); } }

        /// <summary>
        /// The private constructor leaves the Get property as the only way to obtain a factory.
        /// </summary>
        private DataFactory() { }

        public DataInstall DataInstall { get { return m_DataInstall ?? (m_DataInstall = new DataInstall()); } }
        public DataUpdate DataUpdate { get { return m_DataUpdate ?? (m_DataUpdate = new DataUpdate()); } }

        /// <summary>
        /// Setup objects read these two in their constructors, so all of them share one completion
        /// and one progress instance.
        /// </summary>
        public DataCompleted DataCompleted { get { return m_DataCompleted ?? (m_DataCompleted = new DataCompleted()); } }
        public DataProgress DataProgress { get { return m_DataProgress ?? (m_DataProgress = new DataProgress()); } }

        public DataOldVersion DataOldVersion { get { return m_DataOldVersion ?? (m_DataOldVersion = new DataOldVersion()); } }

        public DataExisting DataExisting { get { return m_DataExisting ?? (m_DataExisting = new DataExisting()); } }

        public DataEmpty DataEmpty { get { return m_DataEmpty ?? (m_DataEmpty = new DataEmpty()); } }

        public SetupData SetupData { get { return m_SetupData ?? (m_SetupData = new SetupData()); } }

    }
}
