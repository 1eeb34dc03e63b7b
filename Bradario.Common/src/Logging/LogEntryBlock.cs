/*
 * Groups log entries under a heading message and a timestamp; every constructor runs the
 * parameterless one first, so Entries starts as a new empty LogEntries rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace Bradario.Common.Logging
{
    [DataContract]
    public class LogEntryBlock : ILogEntryBlock
    {
        public LogEntryBlock()
        {
            Entries = LogEntries.Empty;
        }

        public LogEntryBlock(String message) : this(DateTime.UtcNow, message) { }

        public LogEntryBlock(DateTime timeStamp, String message) : this()
        {
            this.TimeStamp = timeStamp;
            this.Message = message;
        }

        public static LogEntryBlock Empty { get { return new LogEntryBlock(); } }

        /// <summary>
        /// Empty means no TimeStamp, however many entries were added.
        /// </summary>
        public Boolean IsEmpty { get { return !TimeStamp.HasValue; } }

        [DataMember]
        public DateTime? TimeStamp { get; set; }

        [DataMember]
        public String Message { get; set; }

        [DataMember]
        public ILogEntries Entries { get; set; }

    }
}
