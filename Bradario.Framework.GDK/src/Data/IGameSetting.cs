/*
 * A single setting: a read-only string key paired with an untyped, writable object value.
 */
namespace Bradario.Framework.GDK.Data
{
    public interface IGameSetting
    {
        string Key { get; }
        object Value { get; set; }
    }
}
