/*
 * Maps each key to a key type, treating absent keys as KeyType.None, and can produce an
 * independent copy whose entries can change without touching the source.
 */
using Bradario.Framework.GDK.Constants;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Controls
{
    public class ControlScheme : Dictionary<Key, KeyType>, IControlScheme
    {
        #region IControlScheme Implementation

        public ControlScheme Clone()
        {
            var output = new ControlScheme();
            foreach (var entry in this)
            {
                output.Add(entry.Key, entry.Value);
            }

            return output;
        }

        /// <summary>
        /// Hides the dictionary indexer only when accessed through a ControlScheme reference: there
        /// a missing key reads as KeyType.None instead of throwing, and assignment adds or
        /// overwrites.
        /// </summary>
        public new KeyType this[Key key]
        {
            get
            {
                var output = KeyType.None;
                if (ContainsKey(key))
                {
                    output = base[key];
                }

                return output;
            }
            set
            {
                if (ContainsKey(key))
                {
                    base[key] = value;
                }
                else
                {
                    Add(key, value);
                }
            }
        }

        #endregion
    }
}
