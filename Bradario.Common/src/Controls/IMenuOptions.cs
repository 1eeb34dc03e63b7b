/*
 * Collection of MenuOption items that can be added to and looked up by integer index.
 */
using System.Collections.Generic;
namespace Bradario.Common.Controls
{
    public interface IMenuOptions
    {
        bool IsEmpty { get; }

        int Count { get; }
        IList<MenuOption> Items { get; }

        void Add(MenuOption option);
        MenuOption Lookup(int index);
    }
}
