/*
 * Writes timestamped, event-tagged lines to a .Log file in a date-named folder, reusing
 * OutputWriter's folder, naming and rollover logic. Each public write takes LockOnWrite and routes
 * to writeSingle or writeMultiple. Those count lines through write, flush, and on a count that is
 * a multiple of ten call the base CheckForCutover, which calls this class's Initialize override to
 * open the next file. Until Initialize runs, lines go to TextWriter.Null.
 */
using Bradario.Common.Output;
using System;
using System.IO;
using System.Text;
using Bradario.Common.Constants;
using Bradario.Common.Adapters;

namespace Bradario.Common.Logging
{
    /// <summary>
    /// File log writer using UTF-8; each single write and each block flushes at once.
    /// </summary>
    public class LogWriter : OutputWriter, ILogWriter
    {
        #region Constructors

        /// <summary>
        /// Leaves Writer as TextWriter.Null with no folder, name or cutover size, so nothing
        /// reaches disk.
        /// </summary>
        private LogWriter() { }

        public LogWriter(String baseOutputFolder, String baseOutputFileName, Int64 cutoverSizeInKilobytes, Boolean createNewOutputFileDaily)
            : base(baseOutputFolder, baseOutputFileName, cutoverSizeInKilobytes, createNewOutputFileDaily) { }

        #endregion Constructors

        /// <summary>
        /// Each call builds a fresh placeholder; LogManager compares lookups against IsEmpty rather
        /// than against this instance.
        /// </summary>
        public static new LogWriter Empty
        {
            get { return new LogWriter(); }
        }

        /// <summary>
        /// CheckForCutover also calls this, so every rollover gets a new timestamped .Log name in
        /// the current day's folder.
        /// </summary>
        public override void Initialize()
        {
            var dateString = DateTime.Now.ToString("yyyyMMdd");
            var fullOutputFolder = EnsureFullOutputFolder(BaseOutputFolder, dateString);

            StartedAt = DateTime.Now;
            Status = OperativeStatus.Waiting;

            FullFileName = FormatFullFileName(fullOutputFolder, BaseOutputFileName, StartedAt.Value, FileExtension.Log);
            // The file opens in append mode; Status stays Waiting after this.
            Writer = new StreamWriter(FullFileName, true, Encoding.UTF8);
        }

        /// <summary>
        /// Closes the file but leaves Status unchanged.
        /// </summary>
        internal override void Cleanup()
        {
            Writer.Close();
        }

        #region Attributes

        /// <summary>
        /// Declared with new, so code holding the object as OutputWriter gets the base check
        /// (Writer == null) instead.
        /// </summary>
        public new Boolean IsEmpty
        {
            // True only for the placeholder from Empty, whose Writer is TextWriter.Null; an
            // initialized writer is never empty.
            get { return ReferenceEquals(Writer, TextWriter.Null); }
        }

        #endregion Attributes

        #region Methods

        public ILogEntryBlock GetBlock(String message)
        {
            return new LogEntryBlock(message);
        }

        public void Write(Exception ex)
        {
            lock (LockOnWrite)
            {
                // Formats both the message and the exception itself into one Error line.
                writeSingle(LogEvent.Error, String.Format(SharedMessageFormats.LogUnexpectedError, ex.Message, ex));
            }
        }

        public void Write(LogEvent @event, String format, params Object[] args)
        {
            lock (LockOnWrite)
            {
                // A malformed format string throws from String.Format before anything is counted
                // or written.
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

        public void Write(ILogEntry entry)
        {
            lock (LockOnWrite)
            {
                // Event is nullable; an entry without one throws from Value before writing.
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

        public void WriteIf(Boolean condition, LogEvent @event, String format, params Object[] args)
        {
            lock (LockOnWrite)
            {
                // When false, nothing is written and WriteCount is unchanged.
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
        /// Checks cutover only if the count lands exactly on a multiple of ten after the whole
        /// block, so multi-entry blocks can skip past the check.
        /// </summary>
        protected void writeMultiple(ILogEntryBlock block)
        {
            // The header counts as one write, then each entry adds one; example: WriteCount 8 plus
            // a header and two entries reaches 11, so no cutover check runs.
            write(LogEvent.Info, block.Message);
            for (var counter = 0; counter < block.Entries.Count; counter++)
            {
                WriteCount++;
                // Entry lines carry no timestamp of their own, only an indent, the event and the
                // message.
                Writer.WriteLine("                          [{0}] {1}", block.Entries[counter].Event, block.Entries[counter].Message);
            }
            Writer.Flush();

            // A block is flushed before the check, so the file size seen includes the whole block.
            if (WriteCount % 10 == 0)
            {
                CheckForCutover();
            }
        }

        private void writeSingle(LogEvent @event, String message)
        {
            write(@event, message);

            // Flushes each single line so the size check in CheckForCutover sees it on disk.
            Writer.Flush();

            if (WriteCount % 10 == 0)
            {
                CheckForCutover();
            }
        }

        private new void write(LogEvent @event, String message)
        {
            WriteCount++;

            // The hh format is a 12-hour clock, with tt giving the AM/PM suffix.
            Writer.WriteLine("[{0}] [{1}] {2}", DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt"), @event, message);
        }

        #endregion Methods
    }
}
