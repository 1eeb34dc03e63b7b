/*
 * Kinds of log event; Error is 0, the default, and Count is an event kind, not the number of
 * members.
 */
using Bradario.Common.Constants;
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;
namespace Bradario.Common.Logging
{
    public enum LogEvent
    {
        Error,
        Warn,
        Info,
        Count,
        Profile,
        Trace,
        TraceBegin,
        TraceEnd,
        Audit,
        Debug
    }
}
