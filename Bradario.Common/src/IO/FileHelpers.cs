/*
 * Finds a free file name by appending an increasing counter before the extension in the same
 * folder: if "report.txt" exists, it tries "report1.txt", then "report2.txt", until one does not
 * exist. A name that does not exist is returned unchanged.
 */
using System.IO;

namespace Bradario.Common.IO
{
    public static class FileHelpers
    {
        public static string GetUniqueFilename(string proposedFilename)
        {
            string targetFilename = proposedFilename;

            if (File.Exists(targetFilename))
            {
                string baseDirectory = Path.GetDirectoryName(proposedFilename);
                string proposedName = Path.GetFileNameWithoutExtension(proposedFilename);
                string extension = Path.GetExtension(proposedFilename);

                var count = 0;

                while (File.Exists(targetFilename))
                {
                    var filename = proposedName + (++count) + extension;

                    targetFilename = Path.Combine(baseDirectory, filename);
                }
            }

            return targetFilename;
        }
    }
}
