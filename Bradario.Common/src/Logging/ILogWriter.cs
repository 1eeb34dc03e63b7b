/*
 * Output writer that records logs: exceptions, events with plain or formatted text, single entries
 * and whole blocks, while GetBlock supplies a block for a given message.
 */
using System;
using Bradario.Common.Output;
using Bradario.Common.Logging;

namespace Bradario.Common.Logging
{
    public interface ILogWriter : IOutputWriter
    {
        ILogEntryBlock GetBlock(string message);

        void Write(Exception ex);

        void Write(LogEvent @event, string format, params Object[] arg);
        void Write(LogEvent @event, string message);

        void Write(ILogEntry entry);
        void Write(ILogEntryBlock block);

        /// <summary>
        /// Each WriteIf overload mirrors a Write overload but takes a leading condition flag.
        /// </summary>
        void WriteIf(bool condition, LogEvent @event, string format, params Object[] arg);
        void WriteIf(bool condition, LogEvent @event, string message);

        void WriteIf(bool condition, ILogEntry entry);
        void WriteIf(bool condition, ILogEntryBlock block);
    }
}
