/*
 * Disposable storage contract: open or close the device, open files as a FileStream with a
 * caller-chosen FileMode and FileAccess, list, delete or create folders, test whether a file
 * exists, and watch a folder through a FileStream callback.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Bradario.Framework.GDK.Data
{
    public interface IStorageDevice : IDisposable
    {
        bool IsEmpty { get; }

        bool IsOpen { get; }

        void CloseDevice();

        void OpenDevice();

        FileStream OpenFile(string filename, FileMode mode, FileAccess access);

        List<string> GetFilesInFolder(string folder);

        void DeleteFilesInFolder(string folder, bool recursive);

        void CreateFolder(string folder);

        bool FileExists(string filename);

        bool FileExists(string folder, string filename);

        void WatchDirectoryForChanges(string folder, Action<FileStream> action);

        void StopWatchingDirectory(string folder);
    }
}
