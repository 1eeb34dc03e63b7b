/*
 * Holds one shared string key as a compile-time constant.
 */
namespace Bradario.Common.Constants
{
    public sealed class DataStoreKeys
    {
        public const string DataStoreBacking = "DataStoreBacking";
    }
}
