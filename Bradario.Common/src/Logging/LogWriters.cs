/*
 * Registers writers in a sorted dictionary keyed by a (base folder, base file name) tuple. Add
 * derives the key from the writer itself. Lookup returns LogWriter.Empty rather than null when the
 * pair is absent, and LogManager tests that through IsEmpty.
 */
using System;
using System.Collections.Generic;

namespace Bradario.Common.Logging
{
    public class LogWriters : SortedDictionary<Tuple<String, String>, ILogWriter>, ILogWriters
    {
        private LogWriters() { }

        public static LogWriters Empty { get { return new LogWriters(); } }

        public Boolean IsEmpty { get { return Count == 0; } }

        /// <summary>
        /// A second writer with the same folder and name makes SortedDictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public new void Add(ILogWriter item)
        {
            var key = Tuple.Create(item.BaseOutputFolder, item.BaseOutputFileName);
            base.Add(key, item);
        }

        public new Int32 Count
        {
            get { return base.Count; }
        }

        public ILogWriter Lookup(String baseOutputFolder, String baseOutputFileName)
        {
            var value = (ILogWriter)null;

            var key = Tuple.Create(baseOutputFolder, baseOutputFileName);
            var inCollection = TryGetValue(key, out value);
            if (!inCollection) { value = LogWriter.Empty;}

            return value;
        }

        /// <summary>
        /// Enumerates the writers only, not key/value pairs.
        /// </summary>
        public new IEnumerator<ILogWriter> GetEnumerator()
        {
            return Values.GetEnumerator();
        }
    }
}
