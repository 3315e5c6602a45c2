/*
 * Writes entries to the Windows event log under the source "WFC". Info, Error and Warning each
 * pass an event id and their arguments to one writer, which stores the arguments as insertion
 * strings.
 */
using System.Diagnostics;

namespace WindowsFirewallControl.Logger
{
    /// <summary>
    ///     Event writer
    /// </summary>
    internal class Log
    {
        internal static void Info(int eventId, params object[] data)
        {
            WriteEvent(data, eventId, EventLogEntryType.Information);
        }

        internal static void Error(int eventId, params object[] data)
        {
            WriteEvent(data, eventId, EventLogEntryType.Error);
        }

        internal static void Warning(int eventId, params object[] data)
        {
            WriteEvent(data, eventId, EventLogEntryType.Warning);
        }

        private static void WriteEvent(object[] data, int eventId, EventLogEntryType entryType)
        {
            try
            {
                // Any failure, such as an unregistered source, is discarded so that logging never
                // throws to the caller.
                EventLog.WriteEvent("WFC", new EventInstance(eventId, 0, entryType), data);
            }
            catch
            {
                // ignored
            }
        }
    }
}
