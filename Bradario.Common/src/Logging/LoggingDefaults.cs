/*
 * Constants for log timestamps, folder and file names, and the default cutover size.
 */
using System;

namespace Bradario.Common.Logging
{
    internal sealed class LoggingDefaults
    {
        internal sealed class Formats
        {
            // please place format strings here

            public const String LogEntryDateTime = "yyyy/MM/dd hh:mm:ss tt";
            public const String LogFolderDate = "yyyyMMdd";
            public const String LogFileDateTime = "yyyyMMdd.hhmmss.ffff";
        }


        // cutover at ten megabytes
        public const Int32 CutoverSizeInMegabytes = 10;
        /// <summary>
        /// Uses 1000 per megabyte, giving 10000, whereas LogManager converts with 1024, giving
        /// 10240 for the same 10 megabytes.
        /// </summary>
        public const Int64 CutoverSizeInKilobytes = CutoverSizeInMegabytes * 1000;
    }
}
