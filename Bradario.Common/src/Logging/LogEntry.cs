/*
 * Holds one timestamped log message; the constructors chain from a format and arguments to a
 * message, then to a timestamp of DateTime.UtcNow, and data contract serialization carries all
 * three values.
 */
using System;
using System.Runtime.Serialization;

namespace Bradario.Common.Logging
{
    [DataContract]
    public class LogEntry : ILogEntry
    {
        public LogEntry() { }

        public LogEntry(LogEvent @event, String format, params Object[] args) : this(@event, String.Format(format, args)) { }

        public LogEntry(LogEvent @event, String message) : this(DateTime.UtcNow, @event, message) { }

        public LogEntry(DateTime timeStamp, LogEvent @event, String message)
        {
            this.TimeStamp = timeStamp;
            this.Event = @event;
            this.Message = message;
        }

        public static LogEntry Empty { get { return new LogEntry(); } }

        /// <summary>
        /// An entry is empty when TimeStamp is null, as the parameterless constructor and Empty
        /// leave it.
        /// </summary>
        public Boolean IsEmpty { get { return !TimeStamp.HasValue; } }

        [DataMember]
        public DateTime? TimeStamp { get; set; }

        [DataMember]
        public LogEvent? Event { get; set; }

        [DataMember]
        public String Message { get; set; }
    }
}
