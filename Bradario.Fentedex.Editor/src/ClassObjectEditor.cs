/*
 * Shows one class as ten editable fields and turns them back into a Class when saved.
 * GetPropertyDefinitions builds the fields in a fixed order from the given class, the base
 * EditorView receives them with a title, and the Class getter reads them back by position. SAVE
 * passes the rebuilt class to OnSaveAction and then deactivates the form, while CANCEL only
 * deactivates it. The caller decides what a save means, for example replacing an entry in a list
 * or appending a new one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Model;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Model;
using Bradario.Fentedex.Model;
using System;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    /// <summary>
    /// Edit form for one class: name, description and eight statistics, returned through
    /// OnSaveAction as a new Class.
    /// </summary>
    public class ClassObjectEditor : EditorView
    {
        private sealed class Constants
        {
            public const int ComponentWidth = 400;
            public const int ComponentHeight = 350;
            /// <summary>
            /// {0} takes the class name, which is blank for a new class.
            /// </summary>
            public const string TitleFormat = "EDIT {0} CLASS";
        }

        private sealed class Defaults
        {
            public static readonly Color BorderColor = Color.White;
            public static readonly Color BackgroundColor = Color.Black;
            public static readonly Color TextColor = Color.White;
            public static readonly Color SelectedTextColor = new Color(75, 0, 150);
            /// <summary>
            /// This initializer runs by the time Defaults is first used, so MenuFont must already
            /// be in GlobalObjects.Fonts before the first editor is built with the short
            /// constructor.
            /// </summary>
            public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
        }

        /// <summary>
        /// Supplies the Defaults colours and font, so callers pass only bounds, the class and the
        /// save callback.
        /// </summary>
        public ClassObjectEditor(Microsoft.Xna.Framework.Rectangle bounds, Bradario.Fentedex.Model.Class characterClass, Action<Bradario.Fentedex.Model.Class> onSaveAction)
            :this(bounds, characterClass, Defaults.BorderColor, Defaults.BackgroundColor, Defaults.TextFont, Defaults.TextColor, Defaults.SelectedTextColor, onSaveAction)
        {
        }

        /// <summary>
        /// characterClass must not be null, because its Name is read for the title and its
        /// statistics are read for the fields. For a Name of "MAGE" the title is "EDIT MAGE CLASS".
        /// </summary>
        public ClassObjectEditor(Microsoft.Xna.Framework.Rectangle bounds, Bradario.Fentedex.Model.Class characterClass, Color borderColor, Color backgroundColor, SpriteFont font, Color textColor,
            Color selectedTextColor, Action<Bradario.Fentedex.Model.Class> onSaveAction)
            : base(bounds, borderColor, backgroundColor, font, textColor, selectedTextColor, String.Format(Constants.TitleFormat, characterClass.Name), ClassObjectEditor.GetPropertyDefinitions(characterClass))
        {
            Actions.Add(new EditorViewAction("SAVE", OnSave));
            Actions.Add(new EditorViewAction("CANCEL", OnCancel));
            OnSaveAction = onSaveAction;
        }

        /// <summary>
        /// Reports the fixed 400 by 350 size from Constants, independent of the bounds given to any
        /// instance.
        /// </summary>
        public static Size Size { get { return new Size(Constants.ComponentWidth, Constants.ComponentHeight); } }

        /// <summary>
        /// Rebuilds a Class from the fields on each read; indexes 2 to 9 must follow the statistic
        /// order in GetPropertyDefinitions.
        /// </summary>
        public Class Class
        {
            get
            {
                // A fresh collection on each read means the Class returned to OnSaveAction is not
                // changed by later edits in the form.
                var statistics = new Bradario.Fentedex.Model.StatisticCollection();
                statistics["STR"].Value = Properties[2].Value;
                statistics["AGI"].Value = Properties[3].Value;
                statistics["DEX"].Value = Properties[4].Value;
                statistics["INT"].Value = Properties[5].Value;
                statistics["WIS"].Value = Properties[6].Value;
                statistics["CON"].Value = Properties[7].Value;
                statistics["CHA"].Value = Properties[8].Value;
                statistics["LUC"].Value = Properties[9].Value;

                // A null field text is stored as an empty string, so a saved class never has a
                // null Name or Description.
                return new Class()
                {
                    Name = Properties[0].Text ?? string.Empty,
                    Description = Properties[1].Text ?? string.Empty,
                    Statistics = statistics
                };
            }
        }
        public Action<Bradario.Fentedex.Model.Class> OnSaveAction { get; set; }

        /// <summary>
        /// Field order here defines the Properties indexes used by Class: 0 Name, 1 Description,
        /// then STR through LUC.
        /// </summary>
        private static List<PropertyDefinition> GetPropertyDefinitions(Bradario.Fentedex.Model.Class characterClass)
        {
            // Name and Description start from the class text, with null turned into an empty
            // string, and each statistic field starts from the current value with 0 and 99 passed
            // alongside it.
            return new List<PropertyDefinition>(){
                            new PropertyDefinition("Name", (characterClass.Name ?? string.Empty)),
                            new PropertyDefinition("Description", (characterClass.Description ?? string.Empty)),
                            new PropertyDefinition("STR", characterClass.Statistics ["STR"].Value, 0, 99),
                            new PropertyDefinition("AGI", characterClass.Statistics ["AGI"].Value, 0, 99),
                            new PropertyDefinition("DEX", characterClass.Statistics ["DEX"].Value, 0, 99),
                            new PropertyDefinition("INT", characterClass.Statistics ["INT"].Value, 0, 99),
                            new PropertyDefinition("WIS", characterClass.Statistics ["WIS"].Value, 0, 99),
                            new PropertyDefinition("CON", characterClass.Statistics ["CON"].Value, 0, 99),
                            new PropertyDefinition("CHA", characterClass.Statistics ["CHA"].Value, 0, 99),
                            new PropertyDefinition("LUC", characterClass.Statistics ["LUC"].Value, 0, 99)};
        }

        /// <summary>
        /// Without a save action nothing happens and the editor stays open.
        /// </summary>
        void OnSave()
        {
            if (OnSaveAction != null)
            {
                // Saves before deactivating so the caller can rebuild its menu from the new data.
                OnSaveAction(Class);
                this.Deactivate();
            }
        }

        void OnCancel()
        {
            // OnSaveAction is not called here, so any field edits are dropped and the caller's
            // data stays as it was.
            this.Deactivate();
        }
    }
}
