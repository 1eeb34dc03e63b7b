/*
 * One log message paired with an optional LogEvent.
 */
using System;
namespace Bradario.Common.Logging
{
    public interface ILogEntry
    {
        bool IsEmpty { get; }

        Nullable<LogEvent> Event { get; }
        string Message { get; }
    }
}
