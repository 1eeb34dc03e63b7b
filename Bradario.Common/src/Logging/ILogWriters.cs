/*
 * Enumerable set of log writers; Lookup takes the folder and file-name pair that each writer
 * exposes as BaseOutputFolder and BaseOutputFileName.
 */
using System.Collections.Generic;

namespace Bradario.Common.Logging
{
    public interface ILogWriters : IEnumerable<ILogWriter>
    {
        bool IsEmpty { get; }

        void Add(ILogWriter item);
        int Count { get; }

        ILogWriter Lookup(string baseOutputFolder, string baseOutputFileName);
    }
}
