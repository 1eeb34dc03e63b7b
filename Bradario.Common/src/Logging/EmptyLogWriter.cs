/*
 * Discards everything it is given but still counts calls in WriteCount, so code can log
 * unconditionally when no real log is configured. WriteIf counts only when its condition is true,
 * and a block counts once however many entries it holds.
 */
using System;

namespace Bradario.Common.Logging
{
    internal class EmptyLogWriter : Output.OutputWriter, ILogWriter
    {
        internal EmptyLogWriter() { }

        #region Attributes

        public new Boolean IsEmpty { get { return true; } }

        #endregion Attributes

        #region Methods

        /// <summary>
        /// Hands back a block whose IsEmpty is true, since it has no timestamp.
        /// </summary>
        public ILogEntryBlock GetBlock(String message) { return LogEntryBlock.Empty; }

        public void Write(Exception ex) { WriteCount++; }

        public void Write(LogEvent @event, String format, params Object[] args) { WriteCount++; }

        public void Write(LogEvent @event, String message) { WriteCount++; }

        public void Write(ILogEntry entry) { WriteCount++; }

        public void Write(ILogEntryBlock block) { WriteCount++; }

        public void WriteIf(Boolean condition, LogEvent @event, String format, params Object[] args) { if (condition) { WriteCount++; } }

        public void WriteIf(Boolean condition, LogEvent @event, String message) { if (condition) { WriteCount++; } }

        public void WriteIf(Boolean condition, ILogEntry entry) { if (condition) { WriteCount++; } }

        public void WriteIf(Boolean condition, ILogEntryBlock block) { if (condition) { WriteCount++; } }

        #endregion Methods
    }
}
