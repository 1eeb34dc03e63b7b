/*
 * Maps relative file and folder paths onto a per-identifier directory under the user's local
 * application data folder. Every file operation first calls OpenDevice, which builds DataPath once
 * and creates the directory, so callers need not open the device themselves. Paths returned by
 * GetFilesInFolder keep a leading separator, and OpenFile and FileExists strip any path root, so
 * those results can be passed straight back. Folder watchers live in a static table shared by all
 * instances and are released only through StopWatchingDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bradario.Framework.GDK.Data.Storage
{
    /// <summary>
    /// Provides a mechanism for writing standard file streams to the game's storage medium.
    /// There is no need to use a StorageContainer in this implementation, though usages would
    /// often be the same.
    /// </summary>
    public class DesktopStorageDevice : IStorageDevice
    {
        #region Properties

        private bool isDisposed { get; set; }

        /// <summary>
        /// Static, so every device instance shares one table of watchers keyed by storage identifier
        /// and folder name.
        /// </summary>
        private static Dictionary<string, FileSystemWatcher> WatchedDirectories { get; set; }

        /// <summary>
        /// Null until OpenDevice runs; every path built below is rooted here.
        /// </summary>
        private string DataPath { get; set; }
        /// <summary>
        /// Names the subfolder under the fixed application folder and prefixes the watcher keys.
        /// </summary>
        private string StorageIdentifier { get; set; }
        public bool IsEmpty { get; } = false;
        public bool IsOpen { get; private set; } = false;

        #endregion

        #region Constructors

        private DesktopStorageDevice() { }

        public DesktopStorageDevice(string storageIdentifier)
        {
            StorageIdentifier = storageIdentifier;
            // Only the first constructed instance creates the static table; later ones keep the
            // existing watchers.
            WatchedDirectories = WatchedDirectories ?? [];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deletes files only: subfolders, even when visited recursively, stay in place but are
        /// emptied, and a missing path does nothing.
        /// </summary>
        private void DeleteFilesInFolderByAbsolutePath(string path, bool recursive)
        {
            if (Directory.Exists(path))
            {
                var files = Directory.GetFiles(path);
                foreach (var file in files)
                {
                    File.Delete(file);
                }

                if (recursive)
                {
                    var directories = Directory.GetDirectories(path);
                    foreach (var subPath in directories)
                    {
                        DeleteFilesInFolderByAbsolutePath(subPath, recursive);
                    }
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed == false)
            {
                if (disposing == true)
                {
                    CloseDevice();
                }
            }
            // Marked disposed even when called with disposing false, which skips CloseDevice on
            // every later call.
            isDisposed = true;
        }

        #endregion

        #region IStorageDevice Implementation

        public void Dispose()
        {
            Dispose(true);
        }

        public void CloseDevice()
        {
        }

        public void OpenDevice()
        {
            if (!IsOpen)
            {
                // DoNotVerify returns the folder path without checking that it exists; the
                // directory is created below if needed.
                var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
                var sasPath = Path.Combine(localAppData, "WeltaBex");
                // The data root is the local application data folder, then a fixed folder name,
                // then the storage identifier.
                var dataPath = Path.Combine(sasPath, StorageIdentifier);

                if (!Directory.Exists(dataPath))
                {
                    Directory.CreateDirectory(dataPath);
                }

                DataPath = dataPath;
                IsOpen = true;
            }
        }

        /// <summary>
        /// Lists only files directly inside folder, relative to DataPath; a missing folder gives an
        /// empty list.
        /// </summary>
        public List<string> GetFilesInFolder(string folder)
        {
            var output = new List<string>();

            OpenDevice();

            if (IsOpen)
            {
                var requestedPath = Path.Combine(DataPath, folder);
                var outFiles = new List<string>();
                if (Directory.Exists(requestedPath))
                {
                    var files = Directory.GetFiles(requestedPath);
                    // GetFiles already returns rooted paths here, and Path.Combine returns a
                    // rooted second argument unchanged, so each entry stays the full path.
                    outFiles.AddRange(files.Select(filename => Path.Combine(requestedPath, filename)));

                    foreach (var filename in outFiles)
                    {
                        // Stripping DataPath leaves a leading separator: with DataPath C:\Data\id,
                        // the file C:\Data\id\saves\1.json becomes \saves\1.json.
                        output.Add(filename.Remove(0, DataPath.Length));
                    }
                }
            }
            else
            {
                throw new InvalidOperationException(ErrorMessages.ActionOnClosedDevice);
            }

            return output;
        }

        /// <summary>
        /// Opens a file from storage.
        /// </summary>
        /// <param name="filePath">Path to the requested file.</param>
        /// <param name="mode">Requested FileMode for this file.</param>
        /// <param name="access">Requested access to this file.</param>
        /// <returns>An open stream for the requested file; null if the operation was not successful.</returns>
        public FileStream OpenFile(string filePath, FileMode mode, FileAccess access)
        {
            OpenDevice();

            FileStream output = null;

            if (IsOpen)
            {
                var folderPath = Path.GetDirectoryName(filePath.Substring(Path.GetPathRoot(filePath).Length));
                var fullPath = Path.Combine(DataPath, folderPath);
                var filename = Path.GetFileName(filePath);

                if (!Directory.Exists(fullPath))
                {
                    // The folder is created even for read modes, so a read of a missing file can
                    // still leave an empty folder behind.
                    Directory.CreateDirectory(fullPath);
                }

                var fullFilename = Path.Combine(fullPath, filename);

                // Check that the file exists if we want to read it, otherwise just create the thing
                if (File.Exists(fullFilename) || mode == FileMode.CreateNew || mode == FileMode.Create || mode == FileMode.OpenOrCreate || mode == FileMode.Append)
                {
                    // Open or Truncate on a missing file never reach here, so the method returns
                    // null for them instead of throwing.
                    output = File.Open(fullFilename, mode, access);
                }
            }
            else
            {
                throw new InvalidOperationException(ErrorMessages.ActionOnClosedDevice);
            }

            return output;
        }

        /// <summary>
        /// Clears only files directly in folder unless recursive is set; the folders themselves are
        /// kept.
        /// </summary>
        public void DeleteFilesInFolder(string folder, bool recursive = false)
        {
            OpenDevice();

            if (IsOpen)
            {
                DeleteFilesInFolderByAbsolutePath(Path.Combine(DataPath, folder), recursive);
            }
            else
            {
                throw new InvalidOperationException(ErrorMessages.ActionOnClosedDevice);
            }
        }

        public void CreateFolder(string folderPath)
        {
            OpenDevice();

            if (IsOpen)
            {
                var createFolderTo = Path.Combine(DataPath, folderPath);
                if (!Directory.Exists(createFolderTo))
                {
                    // CreateDirectory also creates any missing parent folders, so a nested path
                    // such as a\b works in one call.
                    Directory.CreateDirectory(createFolderTo);
                }
            }
            else
            {
                throw new InvalidOperationException(ErrorMessages.ActionOnClosedDevice);
            }
        }

        public bool FileExists(string filename)
        {
            // An empty folder makes filename relative to DataPath itself.
            return FileExists(string.Empty, filename);
        }

        public bool FileExists(string folder, string filename)
        {
            var output = false;

            OpenDevice();

            if (IsOpen)
            {
                // Strips any root from filename and prefixes folder, so folder saves with
                // \slot1.json or slot1.json both check DataPath\saves\slot1.json.
                var completePath = Path.Combine(folder, Path.GetDirectoryName(filename.Substring(Path.GetPathRoot(filename).Length)));

                var path = Path.Combine(DataPath, completePath);
                var fname = Path.GetFileName(filename);

                if (Directory.Exists(path))
                {
                    output = File.Exists(Path.Combine(path, fname));
                }
            }
            else
            {
                throw new InvalidOperationException(ErrorMessages.ActionOnClosedDevice);
            }

            return output;
        }

        /// <summary>
        /// Does not call OpenDevice, so DataPath must already be set by an earlier operation, and
        /// the folder must exist before the watcher's Path is set. Every call adds another handler,
        /// so after repeated calls for one folder a change runs each registered action.
        /// </summary>
        public void WatchDirectoryForChanges(string folder, Action<FileStream> action)
        {
            if (action != null)
            {
                // Watchers are shared across instances and keyed by identifier and folder, so a
                // second call for a device's folder reuses its watcher.
                var key = Path.Combine(StorageIdentifier, folder);
                if (!WatchedDirectories.Keys.Contains(key))
                {
                    WatchedDirectories.Add(key, new FileSystemWatcher
                    {
                        Path = Path.Combine(DataPath, folder),
                        Filter = "*.*",
                        IncludeSubdirectories = false,
                        NotifyFilter = NotifyFilters.LastWrite
                    });
                }

                var watcher = WatchedDirectories[key];
                watcher.EnableRaisingEvents = false;
                watcher.Changed += (sender, e) =>
                {
                    // Runs on a watcher thread; a file that is deleted or still held by its writer
                    // at this point is skipped rather than throwing out of the watcher.
                    try
                    {
                        var attr = File.GetAttributes(e.FullPath);
                        if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                        {
                            // The stream is opened exclusively and disposed when action returns,
                            // so action must not keep it.
                            using var stream = File.Open(e.FullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                            action(stream);
                        }
                    }
                    catch (IOException)
                    {
                    }
                };
                watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a folder that is not watched; removing the entry stops
        /// watching for every instance with the same identifier.
        /// </summary>
        public void StopWatchingDirectory(string folder)
        {
            var key = Path.Combine(StorageIdentifier, folder);
            WatchedDirectories[key].EnableRaisingEvents = false;
            WatchedDirectories[key].Dispose();
            WatchedDirectories.Remove(key);
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Holds the message for the exception raised when an operation finds the device closed.
        /// </summary>
        private sealed class ErrorMessages
        {
            public const string ActionOnClosedDevice = "Closed/uninitialized devices cannot be used.";
        }

        #endregion
    }
}
