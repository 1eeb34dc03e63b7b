/*
 * A list of log entries; two Add overloads build an entry from an event and text and return it,
 * while the third appends an existing entry.
 */
using System;
using System.Collections.Generic;

namespace Bradario.Common.Logging
{
    public interface ILogEntries : IList<ILogEntry>
    {
        bool IsEmpty { get; }

        ILogEntry Add(LogEvent @event, string format, params Object[] args);
        ILogEntry Add(LogEvent @event, string message);

        void Add(ILogEntry item);
        int Count { get; }
    }
}
