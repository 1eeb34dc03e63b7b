/*
 * Represents one menu entry: text, whether it can be selected, an optional submenu and a Selected
 * event. Select marks the entry selected and raises Selected only when asked, and MenuOptions.Add
 * records the entry's position through WithIndex.
 */
using System;

namespace Bradario.Common.Controls
{
    public class MenuOption
    {
        #region Constructors

        MenuOption() : this(string.Empty, false, Menu.Empty, null)
        {
        }

        /// <summary>
        /// This form leaves SubMenu null, while the handler form and Empty use an empty Menu.
        /// </summary>
        public MenuOption(string text, bool isSelectable)
            : this(text, isSelectable, null, default(EventHandler)) { }


        public MenuOption(string text, bool isSelectable, Menu subMenu)
            : this(text, isSelectable, subMenu, default(EventHandler)) { }


        public MenuOption(string text, bool isSelectable, EventHandler selectedEventHandler)
            : this(text, isSelectable, Menu.Empty, selectedEventHandler) { }

        MenuOption(string text
            , bool isSelectable
            , Menu subMenu
            , EventHandler selectedEventHandler)
        {
            Text = text;
            IsSelected = false;
            IsSelectable = isSelectable;

            SubMenu = subMenu;

            // A null handler is skipped, so Selected stays without subscribers.
            if (null != selectedEventHandler)
            {
                Selected += selectedEventHandler;
            }
        }

        #endregion

        #region Properties

        public static MenuOption Empty
        {
            get { return new MenuOption(); }
        }

        /// <summary>
        /// Stays 0 unless set through WithIndex.
        /// </summary>
        public int Index { get; private set; }

        public bool IsSelected { get; set; }

        public string Text { get; set; }

        public bool IsSelectable { get; private set; }

        public Menu SubMenu { get; private set; }

        #endregion
        
        #region Events

        public event EventHandler Selected;

        #endregion

        #region Methods

        public void Select(bool runAction)
        {
            // Handlers run before IsSelected is set, so they see the previous selection state.
            if (runAction && (null != Selected))
            {
                Selected(this, EventArgs.Empty);
            }
            
            IsSelected = true;
        }

        public void Deselect()
        {
            IsSelected = false;
        }

        public void WithIndex(int index)
        {
            Index = index;
        }

        #endregion
    }
}
