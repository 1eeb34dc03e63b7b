/*
 * A list of menu options whose Add stamps each option's Index with its position, plus lookup and
 * bulk-deselect helpers used by Menu.
 */
using System.Collections.Generic;
using System.Linq;

namespace Bradario.Common.Controls
{
    public class MenuOptions : List<MenuOption>, IMenuOptions
    {
        #region Constructors

        MenuOptions()
        {
        }
        #endregion

        #region Properties

        public static MenuOptions Empty
        {
            get { return new MenuOptions(); }
        }

        public bool IsEmpty
        {
            get { return (Count == 0); }
        }

        public IList<MenuOption> Items
        {
            get { return this; }
        }
        #endregion 

        #region Methods
        /// <summary>
        /// new hides List.Add, so calls through a List&lt;MenuOption&gt; or IList reference,
        /// including Items, and methods such as Insert or Remove leave Index values unchanged.
        /// </summary>
        public new  void Add(MenuOption option)
        {
            option.WithIndex(Count);

            base.Add(option);
        }

        public MenuOption Lookup(int index)
        {
            MenuOption result = null;

            if ((-1 < index) && (index < Count))
            {
                result = this[index];
            }

            // Out-of-range indexes give a fresh empty option rather than null.
            return result ?? MenuOption.Empty;
        }

        public void DeselectAll()
        {
            // ToList snapshots the selected options before deselecting them.
            Items
                .Where(i => i.IsSelected)
                .ToList()
                .ForEach(i =>
                    {
                        i.Deselect();
                    });
        }

        #endregion 
    }
}
