/*
 * Lets the user edit a race's name and its eight statistics, and hands the result back through a
 * callback. The constructor turns the race into nine property definitions and passes them to the
 * base editor. From then on, edits live in the base view's Properties list rather than in the race
 * object. The Race property rebuilds a race from Properties by position, so that order must match
 * the order in GetPropertyDefinitions. SAVE sends the rebuilt race to OnSaveAction and then closes
 * the view. CANCEL only closes it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Model;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Framework.GDK.Model;
using System;
using System.Collections.Generic;

namespace Bradario.Fentedex.Editor
{
    public class RaceObjectEditor : EditorView
    {
        #region Constructors

        /// <summary>
        /// Convenience overload that uses the Defaults colors and font. The race must not be null,
        /// because the chained constructor reads race.Name for the title.
        /// </summary>
        public RaceObjectEditor(Rectangle bounds, Race race, Action<Race> onSaveAction) :
                this(bounds, race, Defaults.BorderColor, Defaults.BackgroundColor, Defaults.TextFont, Defaults.TextColor, Defaults.SelectedTextColor, onSaveAction)
        {
        }

        /// <summary>
        /// A null race.Name gives an empty slot in the title, because string.Format writes null
        /// arguments as empty text.
        /// </summary>
        public RaceObjectEditor(Rectangle bounds, Race race, Color borderColor, Color backgroundColor, SpriteFont font, Color textColor, Color selectedTextColor, Action<Race> onSaveAction) :
            base(bounds,
                borderColor,
                backgroundColor,
                font,
                textColor,
                selectedTextColor,
                string.Format(Constants.TitleFormat, race.Name),
                GetPropertyDefinitions(race))
        {
            // The handlers read OnSaveAction only when they are invoked, so assigning it after the
            // actions are added is fine.
            Actions.Add(new EditorViewAction("SAVE", OnSave));
            Actions.Add(new EditorViewAction("CANCEL", OnCancel));
            OnSaveAction = onSaveAction;
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// The title fills the race name into TitleFormat, so a race named "ELF" gives "EDIT ELF
        /// RACE".
        /// </summary>
        private sealed class Constants
        {
            public const int ComponentWidth = 400;
            public const int ComponentHeight = 300;
            public const string TitleFormat = "EDIT {0} RACE";
        }

        /// <summary>
        /// These are static readonly fields, so the MenuFont lookup runs once, when the class is
        /// first used, and not on every draw.
        /// </summary>
        private sealed class Defaults
        {
            public static readonly Color BorderColor = Color.White;
            public static readonly Color BackgroundColor = Color.Black;
            public static readonly Color TextColor = Color.White;
            public static readonly Color SelectedTextColor = new Color(75, 0, 150);
            public static readonly SpriteFont TextFont = GlobalObjects.Fonts["MenuFont"];
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Builds a new 400x300 size on each read, for callers that need the editor's footprint
        /// before they create it.
        /// </summary>
        public static Bradario.Common.Model.Size Size { get => new(Constants.ComponentWidth, Constants.ComponentHeight); }

        #endregion

        #region Private Properties

        private Race WorkingRace { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Rebuilds a new Race on each read from the current edited values, not from the race
        /// passed in. Index 0 holds the name and indexes 1 to 8 hold STR through LUC, matching the
        /// list built by GetPropertyDefinitions.
        /// </summary>
        public Race Race
        {
            get
            {
                // Each nested initializer reads the entry through the indexer and sets its Value.
                // This relies on a new StatisticCollection already returning a usable entry for
                // each of these eight keys.
                StatisticCollection stats = new()
                {
                    ["STR"] = { Value = Properties[1].Value },
                    ["AGI"] = { Value = Properties[2].Value },
                    ["DEX"] = { Value = Properties[3].Value },
                    ["INT"] = { Value = Properties[4].Value },
                    ["WIS"] = { Value = Properties[5].Value },
                    ["CON"] = { Value = Properties[6].Value },
                    ["CHA"] = { Value = Properties[7].Value },
                    ["LUC"] = { Value = Properties[8].Value }
                };

                return new Race()
                {
                    Name = Properties[0].Text ?? string.Empty,
                    Statistics = stats
                };
            }
        }

        /// <summary>
        /// Public and settable, so the callback can be replaced after construction. It is read at
        /// the moment SAVE fires.
        /// </summary>
        public Action<Race> OnSaveAction { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Static because it runs inside the base constructor call, before the instance exists.
        /// Each statistic is passed together with 0 and 99 next to its current value.
        /// </summary>
        private static List<PropertyDefinition> GetPropertyDefinitions(Race race)
        {
            return new List<PropertyDefinition>
            {
                new PropertyDefinition("Name", race.Name ?? string.Empty),
                new PropertyDefinition("STR", race.Statistics["STR"].Value, 0, 99),
                new PropertyDefinition("AGI", race.Statistics["AGI"].Value, 0, 99),
                new PropertyDefinition("DEX", race.Statistics["DEX"].Value, 0, 99),
                new PropertyDefinition("INT", race.Statistics["INT"].Value, 0, 99),
                new PropertyDefinition("WIS", race.Statistics["WIS"].Value, 0, 99),
                new PropertyDefinition("CON", race.Statistics["CON"].Value, 0, 99),
                new PropertyDefinition("CHA", race.Statistics["CHA"].Value, 0, 99),
                new PropertyDefinition("LUC", race.Statistics["LUC"].Value, 0, 99),
            };
        }

        /// <summary>
        /// With no callback set, SAVE does nothing and the editor stays open. Otherwise the
        /// callback receives a freshly built Race before the view deactivates.
        /// </summary>
        private void OnSave()
        {
            if (OnSaveAction != null)
            {
                OnSaveAction.Invoke(Race);
                Deactivate();
            }
        }

        /// <summary>
        /// Closing leaves the original race untouched, because edits were only ever held in
        /// Properties.
        /// </summary>
        private void OnCancel()
        {
            Deactivate();
        }

        #endregion
    }
}
