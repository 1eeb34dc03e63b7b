/*
 * Groups log entries under one message with an optional timestamp.
 */
using System;
namespace Bradario.Common.Logging
{
    public interface ILogEntryBlock
    {
        bool IsEmpty { get; }

        Nullable<DateTime> TimeStamp { get; }
        string Message { get; }
        ILogEntries Entries { get; }
    }
}
