using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LocationAwareness.LocationAwarenessLib.Logging
{
    public interface ILogger
    {
        void Debug(String message);
        void Warning(String message);
    }

    /// <summary>
    /// Hands each message to every logger added.
    /// </summary>
    public static class LOG
    {
        private static readonly List<ILogger> mLoggers = new List<ILogger>();

        public static void AddLogger(ILogger logger)
        {
            mLoggers.Add(logger);
        }

        public static void Debug(String message)
        {
            foreach (ILogger logger in mLoggers)
                logger.Debug(message);
        }

        public static void Warning(String message)
        {
            foreach (ILogger logger in mLoggers)
                logger.Warning(message);
        }
    }

    /// <summary>
    /// Writes to the event log "Application" under the source "LPD Agent". The EventLog is made with
    /// the logger, before the agent's init thread starts: making it later, from two threads at once,
    /// can deadlock Mono at start.
    /// </summary>
    public class EventLogger : ILogger
    {
        private readonly EventLog mEventLog = new EventLog("Application", ".", "LPD Agent");

        public void Debug(String message)
        {
            mEventLog.WriteEntry(message, EventLogEntryType.Information);
        }

        public void Warning(String message)
        {
            mEventLog.WriteEntry(message, EventLogEntryType.Warning);
        }
    }
}
