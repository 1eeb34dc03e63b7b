/*
 * Describes one editable property as a number range, an index into a list of selections, or free
 * text, with the kind set by the constructor used. Clone yields a copy with its own selection
 * list.
 */
using Bradario.Framework.GDK.Constants;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Model
{
    public class PropertyDefinition
    {
        #region Properties

        public string Label { get; set; }

        public PropertyDefinitionType Type { get; private set; }

        /// <summary>
        /// The currently selected value to use.
        /// </summary>
        public int Value { get; internal set; }

        public int DefaultValue { get; set; }
        public int Maximum { get; private set; }
        public int Minimum { get; private set; }

        /// <summary>
        /// Descriptions for the selections the user can pick from.
        /// Only valid for use with PropertyDefinitionType.Selection.
        /// </summary>
        public List<string> Selections { get; private set; }

        public string Text { get; set; }

        #endregion

        #region Constructor

        private PropertyDefinition() { }

        public PropertyDefinition(string label, int defaultValue, int minimum, int maximum)
        {
            Type = PropertyDefinitionType.Number;
            Label = label;
            // An out-of-range default falls back to minimum rather than the nearest bound, so
            // default 15 with range 0 to 10 gives 0. Value starts at the default.
            DefaultValue = defaultValue >= minimum && defaultValue <= maximum ? defaultValue : minimum;
            Value = DefaultValue;
            Minimum = minimum;
            Maximum = maximum;
        }

        public PropertyDefinition(string label, int defaultValue, List<string> selections)
        {
            Type = PropertyDefinitionType.Selection;
            Label = label;
            Selections = selections;
            // Defaults outside 1 to Count - 1 become 0: with three selections, default 5 gives 0
            // and Maximum is 2. An empty list gives Maximum -1, and a null list throws when Count
            // is read.
            DefaultValue = defaultValue > 0 && defaultValue < selections.Count ? defaultValue : 0;
            Value = DefaultValue;
            Minimum = 0;
            Maximum = selections.Count - 1;
        }

        /// <summary>
        /// Text definitions leave the numeric members at 0 and Selections null.
        /// </summary>
        public PropertyDefinition(string label, string defaultText)
        {
            Type = PropertyDefinitionType.Text;
            Label = label;
            Text = defaultText;
        }

        #endregion

        #region Methods

        public PropertyDefinition Clone()
        {
            // Uses the private constructor so the private setters can be copied; a null Selections
            // becomes an empty list in the copy.
            return new PropertyDefinition
            {
                Label = Label,
                Type = Type,
                Value = Value,
                DefaultValue = DefaultValue,
                Maximum = Maximum,
                Minimum = Minimum,
                Selections = Selections != null ? new List<string>(Selections) : [],
                Text = Text,
            };
        }

        #endregion
    }
}
