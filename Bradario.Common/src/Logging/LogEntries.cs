/*
 * A serializable list of log entries, with helpers that build a LogEntry from an event and text,
 * stamp it with the current UTC time, append it and return it so the caller can keep a reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Bradario.Common.Logging
{
    [CollectionDataContract]
    public class LogEntries : List<ILogEntry>, ILogEntries
    {
        public LogEntries() { }

        /// <summary>
        /// Each access builds a new list, so callers never share one.
        /// </summary>
        public new static LogEntries Empty { get { return new LogEntries(); } }
        public Boolean IsEmpty { get { return Count == 0; } }

        public ILogEntry Add(LogEvent @event, String format, params Object[] args)
        {
            return Add(@event, String.Format(format, args));
        }

        public ILogEntry Add(LogEvent @event, String message)
        {
            ILogEntry value = new LogEntry(@event, message);
            base.Add(value);
            return value;
        }
        /// <summary>
        /// Hides List.Add so the ILogEntries member resolves here; the item is appended as given,
        /// including null or a repeated entry.
        /// </summary>
        public new void Add(ILogEntry item)
        {
            base.Add(item);
        }

        public new Int32 Count
        {
            get { return base.Count; }
        }

        public new IEnumerator<ILogEntry> GetEnumerator()
        {
            return base.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
