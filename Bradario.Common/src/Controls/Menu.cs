/*
 * Models a menu as a list of options with one selected position and a Close event. Writing
 * SelectedIndex wraps or clamps the value, clears every option's selected flag and marks the
 * option at the new position, without firing its Selected event. Advance moves by a count, then
 * steps the same way past options that cannot be selected. The public constructors turn looping
 * on; the parameterless one behind Empty leaves it off.
 */
using Bradario.Common.IO;
using System;
using System.Linq;

namespace Bradario.Common.Controls
{
    public class Menu
    {
        #region Constructors

        Menu()
        {
            Options = MenuOptions.Empty;
        }

        public Menu(MenuOptions options)
            : this(string.Empty, options, null)
        {

        }

        public Menu(string title, MenuOptions options)
            : this(title, options, null)
        {

        }

        public Menu(MenuOptions options, EventHandler closeEventHandler)
            : this(string.Empty, options, closeEventHandler)
        {

        }

        public Menu(string title, MenuOptions options, EventHandler closeEventHandler)
            : this()
        {
            Title = title;
            Options = options;
            Close += closeEventHandler;
            AllowLooping = true;
        }

        #endregion

        #region Properties

        public static Menu Empty
        {
            get { return new Menu(); }
        }

        public bool IsEmpty
        {
            // Adding a null handler to an event leaves it null, so a menu built without a close
            // handler reports empty.
            get { return (null == Close); }
        }

        public string Title { get; private set; }

        public MenuOptions Options { get; private set; }

        public MenuOption SelectedOption
        {
            get
            {
                MenuOption result = null;

                // Out of range, including an option list with no items, returns a new empty option
                // instead of null.
                if (Options.Count > SelectedIndex)
                {
                    result = Options[SelectedIndex];
                }

                return result ?? MenuOption.Empty;
            }
        }

        #region SelectedIndex Property

        int _selectedIndex = 0;

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (Options.Count > 0)
                {
                    if (AllowLooping)
                    {
                        // With 4 options: 5 becomes 1, -1 becomes (4 + -1) % 4 = 3, and -6 becomes
                        // (4 + -2) % 4 = 2; zero and negatives take the second branch.
                        _selectedIndex = value > 0
                            ? value % Options.Count
                            : (Options.Count + value % Options.Count) % Options.Count;
                    }
                    else if (value >= Options.Count)
                    {
                        // Without looping, 7 with 4 options clamps to 3 and -2 to 0.
                        _selectedIndex = Options.Count - 1;
                    }
                    else if (value < 0)
                    {
                        _selectedIndex = 0;
                    }
                    else
                    {
                        _selectedIndex = value;
                    }

                    Options.DeselectAll();

                    // false keeps the option's Selected handlers from running during navigation.
                    SelectedOption.Select(false);
                }
                else
                {
                    throw new IndexOutOfRangeException("Menu has no options");
                }
            }
        }

        #endregion

        public bool AllowLooping { get; private set; }

        #endregion

        #region Events

        public event EventHandler Close;

        #endregion
        
        #region Methods

        public int Advance(int count)
        {
            if ((0 != count) && (Options.Count > 0) && Options.Any(o => o.IsSelectable))
            {
                // Seek up or down depending on where the count is allocated and
                // what is selectable. 

                var seekStep = count < 0 ? -1 : 1; 

                // The setter normalizes the sum, so with 4 options at index 3, Advance(1) lands on
                // 0; the Any check guarantees a selectable option, so with looping the one-step
                // walk reaches it.
                SelectedIndex += count;

                while (!SelectedOption.IsSelectable)
                {
                    SelectedIndex += seekStep;
                }
            }

            return SelectedIndex;
        }

        public void CloseMenu()
        {
            if (null != Close)
            {
                Close(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
