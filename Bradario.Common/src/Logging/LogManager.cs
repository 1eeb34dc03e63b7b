/*
 * Holds the process-wide current log and a registry of file log writers keyed by base folder and
 * base name. The AquireLogWriter overloads convert sizes to kilobytes and all end in one locked
 * method. That method returns the registered writer, or creates, initializes and registers a new
 * one; ReleaseLogWriter closes and unregisters it. Log starts as a discarding writer until WithLog
 * replaces it.
 */
using System;

namespace Bradario.Common.Logging
{
    public static class LogManager
    {
        /// <summary>
        /// Read on each AquireLogWriter call that does not pass the flag, so a change affects only
        /// writers created later.
        /// </summary>
        public static Boolean CreateNewOutputFileDaily = true;

        /// <summary>
        /// Both this and DebugLogWriter build a new writer on every access.
        /// </summary>
        public static ILogWriter EmptyLogWriter { get { return new EmptyLogWriter(); } }

        public static ILogWriter DebugLogWriter { get { return new DebugLogWriter("Debug", "Output", Int64.MaxValue, false); } }

        private static ILogWriter internalLog = EmptyLogWriter;
        public static ILogWriter Log { get { return internalLog; } }

        private static Object LockOnAction = new Object();

        private static LogWriters ManagedLogWriters = LogWriters.Empty;

        private sealed class ErrorMessages
        {
            public const String NullLog = "Cannot set a null log.";
        }

        public static String GetDefaultBaseLogName(Constants.SourceCodebase codebase, Constants.ClientApplication application)
        {
            return String.Format("{0}-{1}", codebase, application);
        }

        public static ILogWriter AquireLogWriter(ILogSettings settings)
        {
            return AquireLogWriter(settings.BaseLogFolder, settings.BaseLogName, settings.MaximumLogFileSizeInKilobytes, settings.CreateNewLogFileDaily);
        }

        public static ILogWriter AquireLogWriter(String baseLogFolder, String baseLogName)
        {
            // Megabytes become kilobytes by multiplying with 1024L, so the product is Int64; the
            // default of 10 gives 10240 kilobytes, which OutputWriter turns into 10485760 bytes.
            return AquireLogWriter(baseLogFolder, baseLogName, LoggingDefaults.CutoverSizeInMegabytes * 1024L, LogManager.CreateNewOutputFileDaily);
        }

        public static ILogWriter AquireLogWriter(String baseLogFolder, String baseLogName, Int32 cutoverSizeInMegabytes)
        {
            return AquireLogWriter(baseLogFolder, baseLogName, cutoverSizeInMegabytes * 1024L, LogManager.CreateNewOutputFileDaily);
        }

        /// <summary>
        /// Only the folder and name form the key, so a second call with the same pair returns the
        /// first writer with its original size and daily settings, and the new ones are ignored.
        /// </summary>
        public static ILogWriter AquireLogWriter(String baseLogFolder, String baseLogName, Int64 cutoverSizeInKilobytes, Boolean createNewOutputFileDaily)
        {
            lock (LockOnAction)
            {
                var value = ManagedLogWriters.Lookup(baseLogFolder, baseLogName);
                if (value.IsEmpty)
                {
                    // The writer is initialized before it is registered, so if Initialize throws,
                    // nothing is added.
                    var writer = new LogWriter(baseLogFolder, baseLogName, cutoverSizeInKilobytes, createNewOutputFileDaily);
                    writer.Initialize();
                    value = writer;
                    ManagedLogWriters.Add(value);
                }
                return value;
            }
        }

        /// <summary>
        /// Closes the file and unregisters the writer, so a later AquireLogWriter with the same key
        /// opens a new one.
        /// </summary>
        public static void ReleaseLogWriter(ILogWriter log)
        {
            lock(LockOnAction)
            {
                if (log != null)
                {
                    // Null, and writers that are not a LogWriter, such as the debug and empty
                    // writers, are left untouched.
                    var logWriter = log as LogWriter;
                    if (logWriter != null)
                    {
                        logWriter.Cleanup();
                        ManagedLogWriters.Remove(Tuple.Create(logWriter.BaseOutputFolder, logWriter.BaseOutputFileName));
                        logWriter = null;
                    }
                }
            }
        }

        /// <summary>
        /// Not locked, unlike acquire and release; a null log throws a plain Exception and keeps
        /// the current log.
        /// </summary>
        public static void WithLog(ILogWriter log)
        {
            if (log != null)
            {
                internalLog = log;
            }
            else
            {
                throw new Exception(ErrorMessages.NullLog);
            }
        }
    }
}
