/*
 * The same Key-to-KeyType contract as Controls.IControlScheme, declared again in the Interfaces
 * namespace.
 */
using Bradario.Framework.GDK.Constants;

namespace Bradario.Framework.GDK.Interfaces
{
    public interface IControlScheme
    {
        void Add(Key key, KeyType type);

        KeyType this[Key key] { get; set; }
    }
}
