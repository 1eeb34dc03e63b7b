/*
 * Writes timestamped text lines to a file in a per-day subfolder, and starts a new file when the
 * day changes or the file reaches a size limit. Initialize must run before writing: it creates the
 * folder, stamps StartedAt, builds the file name from it and opens the file for appending. Each
 * private write counts a line, and every tenth line triggers CheckForCutover, which closes the
 * file and calls the virtual Initialize again. LockOnWrite guards status changes, writes and
 * cutover; the lock is re-entrant, so cutover can run inside a caller that already holds it.
 */
using System;
using System.IO;
using System.Text;
using Bradario.Common.Adapters;
using Bradario.Common.Constants;

namespace Bradario.Common.Output
{
    public class OutputWriter : IOutputWriter, IDisposable
    {
        /// <summary>
        /// Output goes to TextWriter.Null and no cutover size is set, so nothing reaches disk.
        /// </summary>
        internal OutputWriter()
        {
            WriteCount = 0;
            Writer = TextWriter.Null;
            CutoverSizeInBytes = null;
            CutoverSizeInKilobytes = null;
        }

        internal OutputWriter(String baseOutputFolder, String baseOutputFileName, Int64 cutoverSizeInKilobytes, Boolean createNewOutputFileDaily)
            : this()
        {
            BaseOutputFolder = baseOutputFolder;
            BaseOutputFileName = baseOutputFileName;
            // Kilobytes become bytes by multiplying with 1024 in Int64, so 10240 gives 10485760.
            CutoverSizeInBytes = cutoverSizeInKilobytes * 1024;
            CutoverSizeInKilobytes = cutoverSizeInKilobytes;
            CreateNewOutputFileDaily = createNewOutputFileDaily;
            // Stays Waiting until Initialize opens the file and sets Running.
            Status = OperativeStatus.Waiting;
        }

        public static OutputWriter Empty
        {
            get { return new OutputWriter(); }
        }

        /// <summary>
        /// CheckForCutover calls this again, so each call opens a new file named from the new
        /// StartedAt; the file is opened in append mode, so an existing file of the same name is
        /// extended.
        /// </summary>
        public virtual void Initialize()
        {
            var dateString = DateTime.Now.ToString("yyyyMMdd");
            var fullOutputFolder = EnsureFullOutputFolder(BaseOutputFolder, dateString);

            StartedAt = DateTime.Now;

            FullFileName = FormatFullFileName(fullOutputFolder, BaseOutputFileName, StartedAt.Value, FileExtension.Out);
            Writer = new StreamWriter(FullFileName, true, Encoding.Default);

            Status = OperativeStatus.Running;
        }

        internal virtual void Cleanup()
        {
            Writer.Close();
        }

        #region Attributes

        /// <summary>
        /// True only when Writer has been set to null; TextWriter.Null counts as not empty.
        /// </summary>
        public Boolean IsEmpty
        {
            get { return Writer == null; }
        }

        public String BaseOutputFolder { get; protected set; }

        public String BaseOutputFileName { get; protected set; }

        public String FullFileName { get; protected set; }

        public Int64? CutoverSizeInBytes { get; protected set; }

        public Int64? CutoverSizeInKilobytes { get; protected set; }

        public Boolean CreateNewOutputFileDaily { get; protected set; }

        public DateTime? StartedAt { get; protected set; }

        public OperativeStatus? Status { get; protected set; }

        public Int32 WriteCount { get; protected set; }

        #endregion Attributes

        #region Methods

        /// <summary>
        /// A stopped writer throws; otherwise a status line is written either way, saying whether
        /// the state changed or the request was ignored.
        /// </summary>
        public void Pause()
        {
            lock (LockOnWrite)
            {
                if (Status == OperativeStatus.Stopped)
                {
                    throw new InvalidOperationException(String.Format(OutputMessages.CannotChangeStoppedStatus, Status));
                }
                else
                {
                    if (Status != OperativeStatus.Paused)
                    {
                        Status = OperativeStatus.Paused;
                        write(String.Format("Status of output writer has changed. (Status={0})", Status));
                    }
                    else
                    {
                        write(String.Format("Action to pause output writer was ignored. (Status={0})", Status));
                    }
                }
            }
        }

        public void Run()
        {
            lock (LockOnWrite)
            {
                if (Status == OperativeStatus.Stopped)
                {
                    throw new InvalidOperationException(String.Format(OutputMessages.CannotChangeStoppedStatus, Status));
                }
                else
                {
                    if (Status != OperativeStatus.Running)
                    {
                        Status = OperativeStatus.Running;
                        write(String.Format("Status of output writer has changed. (Status={0})", Status));
                    }
                    else
                    {
                        write(String.Format("Action to run output writer was ignored. (Status={0})", Status));
                    }
                }
            }
        }

        /// <summary>
        /// Writes raw data to the output medium.  
        /// WARNING:  No Locking occurs in this method.  Use Carefully.
        /// <para/>
        /// Mainly for internal use.
        /// </summary>
        /// <param name="text"></param>
        private void write(String text)
        {
            WriteCount++;

            Writer.WriteLine("[{0}] {1}", DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt"), text);

            if (WriteCount % 10 == 0)
            {
                CheckForCutover();
            }
        }

        /// <summary>
        /// Takes the write lock, as Pause, Run and the log writes do, so status lines never
        /// interleave with entries or a cutover.
        /// </summary>
        protected void ChangeStatus(OperativeStatus status)
        {
            lock (LockOnWrite)
            {
                // Any request for Stopped throws, so this method can never set that status.
                if (status == OperativeStatus.Stopped)
                {
                    throw new InvalidOperationException(String.Format(OutputMessages.CannotChangeStoppedStatus, status));
                }

                // A request for the current status is not an error; a line records that it was
                // ignored.
                if (status != Status)
                {
                    {
                        var fromStatus = Status;
                        Status = status;
                        write(String.Format("Status of output writer has changed. (FromStatus='{0}', ToStatus='{1}')", fromStatus, Status));
                    }
                }
                else
                {
                    write(String.Format("Status change action ignored, writer has same status. (Status='{0}')", Status));
                }
            }
        }

        protected void CheckForCutover()
        {
            lock (LockOnWrite)
            {
                var cutover = false;

                // Daily cutover compares calendar dates only, so the first checked write after
                // midnight starts a new file.
                cutover = cutover || CreateNewOutputFileDaily && DateTime.Now.Date > StartedAt.Value.Date;

                // Size is read from disk, so text still buffered in the StreamWriter is not
                // counted; with no limit set, the size test is skipped.
                cutover = cutover ||
                        (
                            CutoverSizeInBytes != null &&
                            new FileInfo(FullFileName).Length >= CutoverSizeInBytes
                        );

                if (cutover)
                {
                    // Flushing before Close puts buffered lines into the old file before
                    // Initialize replaces Writer.
                    Writer.Flush();
                    Writer.Close();

                    Initialize();
                }
            }
        }

        protected String EnsureFullOutputFolder(String baseOutputFolder, String subOutputFolder)
        {
            String value = null;

            var baseOutputFolderInfo = new DirectoryInfo(baseOutputFolder);

            // If the base folder cannot be created for lack of permission, a Logs folder under the
            // current directory is used instead; other failures propagate.
            if (!baseOutputFolderInfo.Exists)
            {
                try
                {
                    baseOutputFolderInfo = Directory.CreateDirectory(baseOutputFolder);
                }
                catch (UnauthorizedAccessException)
                {
                    baseOutputFolderInfo = Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "Logs"));
                }
            }

            // CreateSubdirectory returns the existing subfolder if present, so repeated calls on
            // one day share a folder.
            var fullOutputFolderInfo = baseOutputFolderInfo.CreateSubdirectory(subOutputFolder);
            if (fullOutputFolderInfo.Exists)
            {
                value = fullOutputFolderInfo.FullName;
            }

            return value;
        }

        protected String FormatFullFileName(String fullOutputFolder, String baseOutputFileName, DateTime StartedAt, FileExtension extension)
        {
            String value;

            // The time part uses a 12-hour clock, so base name Output started at 15:04:05.1234
            // gives Output.<date>.030405.1234 followed by the extension's description text.
            var outputFileName = String.Format("{0}.{1}{2}", BaseOutputFileName, StartedAt.ToString("yyyyMMdd.hhmmss.ffff"), extension.ToDescription());

            value = Path.Combine(fullOutputFolder, outputFileName);

            return value;
        }

        /// <summary>
        /// Errors during disposal are swallowed, so Dispose never throws.
        /// </summary>
        public void Dispose()
        {
            try { if (Writer != null) { Writer.Dispose(); } } catch { }
        }

        #endregion Methods

        #region Utilities

        private sealed class OutputMessages
        {
            public const String CannotChangeStoppedStatus = "Operative status can not be changed once set to stopped. (OperativeStatus='{0}')";
        }

        protected Object LockOnAction = new Object();
        /// <summary>
        /// Shared with derived writers, which lock on it around their own writes.
        /// </summary>
        protected Object LockOnWrite = new Object();

        /// <summary>
        /// Starts as TextWriter.Null, so text written before Initialize is discarded.
        /// </summary>
        protected TextWriter Writer = TextWriter.Null;

        #endregion Utilities
    }
}
