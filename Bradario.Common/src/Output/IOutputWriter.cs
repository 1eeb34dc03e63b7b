/*
 * File output target: folder, base name and full file name, optional cutover sizes in bytes and
 * kilobytes, a daily rollover flag, start time, OperativeStatus and write count, with Pause and
 * Run.
 */
using System;
using Bradario.Common.Constants;
namespace Bradario.Common.Output
{
    public interface IOutputWriter
    {
        bool IsEmpty { get; }

        String BaseOutputFolder { get; }
        String BaseOutputFileName { get; }
        String FullFileName { get; }
        Nullable<Int64> CutoverSizeInBytes { get; }
        Nullable<Int64> CutoverSizeInKilobytes { get; }
        Boolean CreateNewOutputFileDaily { get; }
        Nullable<DateTime> StartedAt { get; }
        Nullable<OperativeStatus> Status { get; }
        Int32 WriteCount { get; }

        void Pause();
        void Run();
    }
}
