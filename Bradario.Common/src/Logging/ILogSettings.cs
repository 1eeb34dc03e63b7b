/*
 * Log file settings: folder, base name, size cap in kilobytes and whether to start a new file each
 * day.
 */
namespace Bradario.Common.Logging
{
    public interface ILogSettings
    {
        bool IsEmpty { get; }

        string BaseLogFolder { get; }
        string BaseLogName { get; }
        long MaximumLogFileSizeInKilobytes { get; }
        bool CreateNewLogFileDaily { get; }
    }
}
