/*
 * Factory returning a fresh desktop storage device per call for the given storage identifier.
 */
using Bradario.Framework.GDK.Data.Storage;

namespace Bradario.Framework.GDK.Data
{
    public static class StorageDevice
    {
        public static IStorageDevice GetStorageDevice(string storageIdentifier)
        {
            return new DesktopStorageDevice(storageIdentifier);
        }
    }
}
