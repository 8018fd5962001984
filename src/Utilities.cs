/*
 * Logs server exceptions to the Windows event log through a guard that swallows any write failure.
 * Handling one exception therefore never raises another.
 */
using System;
using System.Diagnostics;

namespace AutoMate.Utilities.v11
{
    public static class ExceptionManager
    {
        public static void HandleServerException(string source, Exception ex)
        {
            // ex.ToString() keeps the exception type, message and stack trace in the entry.
            StringManager.GuardedWriteToEventLog(source, ex.ToString(), EventLogEntryType.Error);
        }
    }

    public static class StringManager
    {
        public static void GuardedWriteToEventLog(string source, string message, EventLogEntryType type)
        {
            try
            {
                // Can throw, for example, when the source is not registered and the process may
                // not create it, which is why the guard exists.
                EventLog.WriteEntry(source, message, type);
            }
            catch
            {
                // Guarded: logging never throws.
            }
        }
    }
}
