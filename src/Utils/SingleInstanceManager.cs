namespace WindowsFirewallControl.Utils
{
    using System.Threading;

    /// <summary>
    /// Holds a named mutex for the life of the process.
    /// </summary>
    internal class SingleInstanceManager
    {
        private Mutex _mutex;

        /// <summary>
        /// True only when no other instance holds the mutex of this name.
        /// </summary>
        internal bool IsFirstInstance(string name)
        {
            _mutex = new Mutex(true, name, out bool createdNew);
            return createdNew;
        }
    }
}
