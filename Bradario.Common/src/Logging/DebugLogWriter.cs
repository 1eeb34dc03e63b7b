/*
 * Sends log lines to an attached debugger through System.Diagnostics.Debugger.Log instead of to a
 * file, while reusing OutputWriter's folder handling, naming, status and lock. Each public Write
 * or WriteIf takes the inherited LockOnWrite and funnels into writeSingle or writeMultiple, and
 * each line written bumps WriteCount. Initialize still creates the dated folder and computes
 * FullFileName, but it leaves Writer as StreamWriter.Null. So no file receives text, and these
 * writes never reach the base class's cutover check.
 */
using System;
using System.IO;
using Bradario.Common.Output;
using Bradario.Common.Constants;
using Bradario.Common.Adapters;

namespace Bradario.Common.Logging
{
    /// <summary>
    /// Do not use in release code!!!.
    /// </summary>
    internal class DebugLogWriter : OutputWriter, ILogWriter
    {
        /// <summary>
        /// Leaves Writer null so the instance stands for an unset writer; only Empty calls it.
        /// </summary>
        private DebugLogWriter()
        {
            WriteCount = 0;
            Writer = null;
        }

        public DebugLogWriter(String baseOutputFolder, String baseOutputFileName, Int64 cutoverSizeInKilobytes, Boolean createNewOutputFileDaily)
            : base(baseOutputFolder, baseOutputFileName, cutoverSizeInKilobytes, createNewOutputFileDaily)
        {
        }

        /// <summary>
        /// Returns a new instance on every access, so two reads never give the same object.
        /// </summary>
        public static new DebugLogWriter Empty
        {
            get { return new DebugLogWriter(); }
        }

        /// <summary>
        /// Status stays Waiting here, whereas the base Initialize opens a file and sets Running.
        /// </summary>
        public override void Initialize()
        {
            var dateString = DateTime.Now.ToString("yyyyMMdd");
            var fullOutputFolder = EnsureFullOutputFolder(BaseOutputFolder, dateString);

            StartedAt = DateTime.Now;
            Status = OperativeStatus.Waiting;

            FullFileName = FormatFullFileName(fullOutputFolder, BaseOutputFileName, StartedAt.Value, FileExtension.Log);
            Writer = StreamWriter.Null;
        }

        #region Attributes

        /// <summary>
        /// Hides the base IsEmpty, so even the Empty instance with its null Writer reports false
        /// when reached through this type or ILogWriter.
        /// </summary>
        public new Boolean IsEmpty
        {
            get { return false; }
        }

        #endregion Attributes

        #region Methods

        public ILogEntryBlock GetBlock(String message)
        {
            return new LogEntryBlock(message);
        }

        /// <summary>
        /// ex.ToString() fills the details slot, so the stack trace lands in the line; a null ex
        /// throws NullReferenceException from ex.Message.
        /// </summary>
        public void Write(Exception ex)
        {
            lock (LockOnWrite)
            {
                writeSingle(LogEvent.Error, String.Format(SharedMessageFormats.LogUnexpectedError, ex.Message, ex));
            }
        }

        public void Write(LogEvent @event, String format, params Object[] args)
        {
            lock (LockOnWrite)
            {
                writeSingle(@event, String.Format(format, args));
            }
        }

        public void Write(LogEvent @event, String message)
        {
            lock (LockOnWrite)
            {
                writeSingle(@event, message);
            }
        }

        /// <summary>
        /// entry.Event.Value throws InvalidOperationException when the entry has no event, as with
        /// LogEntry.Empty.
        /// </summary>
        public void Write(ILogEntry entry)
        {
            lock (LockOnWrite)
            {
                writeSingle(entry.Event.Value, entry.Message);
            }
        }

        public void Write(ILogEntryBlock block)
        {
            lock (LockOnWrite)
            {
                writeMultiple(block);
            }
        }

        /// <summary>
        /// The condition is tested inside the lock; when it is false nothing is formatted or
        /// counted.
        /// </summary>
        public void WriteIf(Boolean condition, LogEvent @event, String format, params Object[] args)
        {
            lock (LockOnWrite)
            {
                if (condition)
                {
                    writeSingle(@event, String.Format(format, args));
                }
            }
        }

        public void WriteIf(Boolean condition, LogEvent @event, String message)
        {
            lock (LockOnWrite)
            {
                if (condition)
                {
                    writeSingle(@event, message);
                }
            }
        }

        public void WriteIf(Boolean condition, ILogEntry entry)
        {
            lock (LockOnWrite)
            {
                if (condition)
                {
                    writeSingle(entry.Event.Value, entry.Message);
                }
            }
        }

        public void WriteIf(Boolean condition, ILogEntryBlock block)
        {
            lock (LockOnWrite)
            {
                if (condition)
                {
                    writeMultiple(block);
                }
            }
        }

        /// <summary>
        /// Writes only the block's entries, one per line, indented and without a timestamp; the
        /// block's own Message and TimeStamp are not output. WriteCount grows by the entry count,
        /// so an empty block adds nothing.
        /// </summary>
        private void writeMultiple(ILogEntryBlock block)
        {
            for (var counter = 0; counter < block.Entries.Count; counter++)
            {
                WriteCount++;
                System.Diagnostics.Debugger.Log(0, String.Empty, String.Format("                          [{0}] {1}{2}", block.Entries[counter].Event, block.Entries[counter].Message, Environment.NewLine));
            }
        }

        private void writeSingle(LogEvent @event, String message)
        {
            write(@event, message);
        }

        /// <summary>
        /// The timestamp uses a 12-hour clock with an AM/PM marker, so a line written at 15:04:05
        /// shows 03:04:05 PM after the date.
        /// </summary>
        private new void write(LogEvent @event, String message)
        {
            WriteCount++;

            System.Diagnostics.Debugger.Log(0, String.Empty, String.Format("[{0}] [{1}] {2}{3}", DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt"), @event, message, Environment.NewLine));
        }

        #endregion Methods
    }
}
