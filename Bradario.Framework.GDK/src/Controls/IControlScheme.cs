/*
 * Contract binding each engine Key to a KeyType action, through Add or the indexer.
 */
using Bradario.Framework.GDK.Constants;

namespace Bradario.Framework.GDK.Controls
{
    public interface IControlScheme
    {
        void Add(Key key, KeyType type);

        KeyType this[Key key] { get; set; }
    }
}
