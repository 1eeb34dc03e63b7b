/*
 * Translates keys between MonoGame's Keys enum and the engine's Key enum, and then through a
 * ControlScheme into KeyType actions. A MonoGame key goes through ToKey to become an engine Key,
 * ToKeyType looks that Key up in the scheme, and ToKeyTypeList does the same over a list while
 * keeping each action only once. ToKeys runs the keyboard mapping the other way, but not
 * losslessly: sided modifiers collapse on the way in and come back as the left-hand key, and some
 * engine keys have no MonoGame counterpart. Every member is static and no state is kept between
 * calls.
 */
using System.Collections.Generic;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls;
using Microsoft.Xna.Framework.Input;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Bradario.Framework.GDK.Adapters
{
    public sealed class KeyAdapter
    {
        /// <summary>
        /// Converts a MonoGame key to an engine key. Any key without a case, such as the
        /// function keys or punctuation, comes back as Key.None, so callers must treat None as "not
        /// mapped" rather than as a real key.
        /// </summary>
        public static Key ToKey(Keys key)
        {
            // Unlisted keys end up with this None because the switch has no default branch; to
            // support a new key, add a case here and, for the reverse direction, a matching case
            // in ToKeys.
            var convertedKey = Key.None;
            switch (key)
            {
                case Keys.None:
                    convertedKey = Key.None;
                    break;
                case Keys.Up:
                    convertedKey = Key.Up;
                    break;
                case Keys.Down:
                    convertedKey = Key.Down;
                    break;
                case Keys.Left:
                    convertedKey = Key.Left;
                    break;
                case Keys.Right:
                    convertedKey = Key.Right;
                    break;
                case Keys.Enter:
                    convertedKey = Key.Enter;
                    break;
                // MonoGame names the backspace key Back, and it becomes Key.Backspace. That is a
                // physical key, separate from the KeyType.Back and KeyType.Backspace actions, and
                // only a control scheme binding links it to either of them.
                case Keys.Back:
                    convertedKey = Key.Backspace;
                    break;
                case Keys.A:
                    convertedKey = Key.A;
                    break;
                case Keys.B:
                    convertedKey = Key.B;
                    break;
                case Keys.C:
                    convertedKey = Key.C;
                    break;
                case Keys.D:
                    convertedKey = Key.D;
                    break;
                case Keys.E:
                    convertedKey = Key.E;
                    break;
                case Keys.F:
                    convertedKey = Key.F;
                    break;
                case Keys.G:
                    convertedKey = Key.G;
                    break;
                case Keys.H:
                    convertedKey = Key.H;
                    break;
                case Keys.I:
                    convertedKey = Key.I;
                    break;
                case Keys.J:
                    convertedKey = Key.J;
                    break;
                case Keys.K:
                    convertedKey = Key.K;
                    break;
                case Keys.L:
                    convertedKey = Key.L;
                    break;
                case Keys.M:
                    convertedKey = Key.M;
                    break;
                case Keys.N:
                    convertedKey = Key.N;
                    break;
                case Keys.O:
                    convertedKey = Key.O;
                    break;
                case Keys.P:
                    convertedKey = Key.P;
                    break;
                case Keys.Q:
                    convertedKey = Key.Q;
                    break;
                case Keys.R:
                    convertedKey = Key.R;
                    break;
                case Keys.S:
                    convertedKey = Key.S;
                    break;
                case Keys.T:
                    convertedKey = Key.T;
                    break;
                case Keys.U:
                    convertedKey = Key.U;
                    break;
                case Keys.V:
                    convertedKey = Key.V;
                    break;
                case Keys.W:
                    convertedKey = Key.W;
                    break;
                case Keys.X:
                    convertedKey = Key.X;
                    break;
                case Keys.Y:
                    convertedKey = Key.Y;
                    break;
                case Keys.Z:
                    convertedKey = Key.Z;
                    break;
                // The top-row digits D1 to D9 and D0 become the word-named keys One to Nine and
                // Zero. The keypad digits further down stay separate NumPad keys, so a scheme must
                // bind both if, for example, the two 5 keys should act alike.
                case Keys.D1:
                    convertedKey = Key.One;
                    break;
                case Keys.D2:
                    convertedKey = Key.Two;
                    break;
                case Keys.D3:
                    convertedKey = Key.Three;
                    break;
                case Keys.D4:
                    convertedKey = Key.Four;
                    break;
                case Keys.D5:
                    convertedKey = Key.Five;
                    break;
                case Keys.D6:
                    convertedKey = Key.Six;
                    break;
                case Keys.D7:
                    convertedKey = Key.Seven;
                    break;
                case Keys.D8:
                    convertedKey = Key.Eight;
                    break;
                case Keys.D9:
                    convertedKey = Key.Nine;
                    break;
                case Keys.D0:
                    convertedKey = Key.Zero;
                    break;
                case Keys.Tab:
                    convertedKey = Key.Tab;
                    break;
                case Keys.CapsLock:
                    convertedKey = Key.CapsLock;
                    break;
                // Left and right variants share one engine key, so which side was pressed is lost
                // here, and ToKeys cannot recover it.
                case Keys.LeftShift:
                case Keys.RightShift:
                    convertedKey = Key.Shift;
                    break;
                case Keys.LeftControl:
                case Keys.RightControl:
                    convertedKey = Key.Control;
                    break;
                // Both Alt keys become Key.Alt, which ToKeys has no case for, so Keys.RightAlt
                // converted here and back gives Keys.None.
                case Keys.LeftAlt:
                case Keys.RightAlt:
                    convertedKey = Key.Alt;
                    break;
                case Keys.Space:
                    convertedKey = Key.Space;
                    break;
                case Keys.Escape:
                    convertedKey = Key.Escape;
                    break;
                // OemTilde is MonoGame's name for the tilde key; it becomes Key.Tilde, which
                // ToKeys also does not convert back.
                case Keys.OemTilde:
                    convertedKey = Key.Tilde;
                    break;
                // Keypad digits map one-to-one by name and convert back the same way in ToKeys.
                case Keys.NumPad0:
                    convertedKey = Key.NumPad0;
                    break;
                case Keys.NumPad1:
                    convertedKey = Key.NumPad1;
                    break;
                case Keys.NumPad2:
                    convertedKey = Key.NumPad2;
                    break;
                case Keys.NumPad3:
                    convertedKey = Key.NumPad3;
                    break;
                case Keys.NumPad4:
                    convertedKey = Key.NumPad4;
                    break;
                case Keys.NumPad5:
                    convertedKey = Key.NumPad5;
                    break;
                case Keys.NumPad6:
                    convertedKey = Key.NumPad6;
                    break;
                case Keys.NumPad7:
                    convertedKey = Key.NumPad7;
                    break;
                case Keys.NumPad8:
                    convertedKey = Key.NumPad8;
                    break;
                case Keys.NumPad9:
                    convertedKey = Key.NumPad9;
                    break;
            }
            return convertedKey;
        }

        /// <summary>
        /// Converts an engine key back to a MonoGame key, for keyboard keys only. Key.None, Alt,
        /// Tilde and every gamepad key from DPadUp to ButtonRightTrigger have no case and come back
        /// as Keys.None, so check for Keys.None before using the result. Round trips through ToKey
        /// and back are exact for letters, top-row and keypad digits, arrows, Tab, CapsLock, Space,
        /// Enter, Backspace and Escape.
        /// </summary>
        public static Keys ToKeys(Key key)
        {
            // This is the result for every unlisted engine key, since this switch has no default
            // branch either.
            var convertedKey = Keys.None;
            switch (key)
            {
                case Key.A:
                    convertedKey = Keys.A;
                    break;
                case Key.B:
                    convertedKey = Keys.B;
                    break;
                case Key.C:
                    convertedKey = Keys.C;
                    break;
                case Key.D:
                    convertedKey = Keys.D;
                    break;
                case Key.E:
                    convertedKey = Keys.E;
                    break;
                case Key.F:
                    convertedKey = Keys.F;
                    break;
                case Key.G:
                    convertedKey = Keys.G;
                    break;
                case Key.H:
                    convertedKey = Keys.H;
                    break;
                case Key.I:
                    convertedKey = Keys.I;
                    break;
                case Key.J:
                    convertedKey = Keys.J;
                    break;
                case Key.K:
                    convertedKey = Keys.K;
                    break;
                case Key.L:
                    convertedKey = Keys.L;
                    break;
                case Key.M:
                    convertedKey = Keys.M;
                    break;
                case Key.N:
                    convertedKey = Keys.N;
                    break;
                case Key.O:
                    convertedKey = Keys.O;
                    break;
                case Key.P:
                    convertedKey = Keys.P;
                    break;
                case Key.Q:
                    convertedKey = Keys.Q;
                    break;
                case Key.R:
                    convertedKey = Keys.R;
                    break;
                case Key.S:
                    convertedKey = Keys.S;
                    break;
                case Key.T:
                    convertedKey = Keys.T;
                    break;
                case Key.U:
                    convertedKey = Keys.U;
                    break;
                case Key.V:
                    convertedKey = Keys.V;
                    break;
                case Key.W:
                    convertedKey = Keys.W;
                    break;
                case Key.X:
                    convertedKey = Keys.X;
                    break;
                case Key.Y:
                    convertedKey = Keys.Y;
                    break;
                case Key.Z:
                    convertedKey = Keys.Z;
                    break;
                case Key.One:
                    convertedKey = Keys.D1;
                    break;
                case Key.Two:
                    convertedKey = Keys.D2;
                    break;
                case Key.Three:
                    convertedKey = Keys.D3;
                    break;
                case Key.Four:
                    convertedKey = Keys.D4;
                    break;
                case Key.Five:
                    convertedKey = Keys.D5;
                    break;
                case Key.Six:
                    convertedKey = Keys.D6;
                    break;
                case Key.Seven:
                    convertedKey = Keys.D7;
                    break;
                case Key.Eight:
                    convertedKey = Keys.D8;
                    break;
                case Key.Nine:
                    convertedKey = Keys.D9;
                    break;
                case Key.Zero:
                    convertedKey = Keys.D0;
                    break;
                case Key.Tab:
                    convertedKey = Keys.Tab;
                    break;
                case Key.CapsLock:
                    convertedKey = Keys.CapsLock;
                    break;
                // Shift resolves to the left-hand key only; for example,
                // ToKeys(ToKey(Keys.RightShift)) yields Keys.LeftShift.
                case Key.Shift:
                    convertedKey = Keys.LeftShift;
                    break;
                // Control likewise resolves to LeftControl only.
                case Key.Control:
                    convertedKey = Keys.LeftControl;
                    break;
                case Key.Space:
                    convertedKey = Keys.Space;
                    break;
                case Key.Enter:
                    convertedKey = Keys.Enter;
                    break;
                case Key.Backspace:
                    convertedKey = Keys.Back;
                    break;
                case Key.Up:
                    convertedKey = Keys.Up;
                    break;
                case Key.Down:
                    convertedKey = Keys.Down;
                    break;
                case Key.Left:
                    convertedKey = Keys.Left;
                    break;
                case Key.Right:
                    convertedKey = Keys.Right;
                    break;
                case Key.Escape:
                    convertedKey = Keys.Escape;
                    break;
                case Key.NumPad0:
                    convertedKey = Keys.NumPad0;
                    break;
                case Key.NumPad1:
                    convertedKey = Keys.NumPad1;
                    break;
                case Key.NumPad2:
                    convertedKey = Keys.NumPad2;
                    break;
                case Key.NumPad3:
                    convertedKey = Keys.NumPad3;
                    break;
                case Key.NumPad4:
                    convertedKey = Keys.NumPad4;
                    break;
                case Key.NumPad5:
                    convertedKey = Keys.NumPad5;
                    break;
                case Key.NumPad6:
                    convertedKey = Keys.NumPad6;
                    break;
                case Key.NumPad7:
                    convertedKey = Keys.NumPad7;
                    break;
                case Key.NumPad8:
                    convertedKey = Keys.NumPad8;
                    break;
                case Key.NumPad9:
                    convertedKey = Keys.NumPad9;
                    break;
            }

            return convertedKey;
        }

        /// <summary>
        /// Returns the scheme's indexer result unchanged. What comes back for a key with no binding
        /// is decided by ControlScheme's indexer, and ToKeyTypeList treats KeyType.None as nothing
        /// bound.
        /// </summary>
        public static KeyType ToKeyType(ControlScheme controlScheme, Key key)
        {
            return controlScheme[key];
        }

        /// <summary>
        /// Maps a list of engine keys to the distinct actions they are bound to, in order of first
        /// appearance. For example, with Key.A bound to KeyType.Confirm, Key.Space bound to
        /// KeyType.Select and Key.Left bound to KeyType.Left, the keys [A, Left, Space] give
        /// [Select, Left], because Confirm has the same value as Select and so counts as the same
        /// action. An empty list gives an empty list, and a null list throws when the foreach
        /// starts.
        /// </summary>
        public static IList<KeyType> ToKeyTypeList(ControlScheme controlScheme, IList<Key> keyList)
        {
            // A new list is built on each call, so callers own the result, and changing it leaves
            // the scheme untouched.
            IList<KeyType> items = new List<KeyType>();
            foreach (var key in keyList)
            {
                var keyType = ToKeyType(controlScheme, key);
                // Drops keys whose binding is None as well as actions that are already in the
                // list. Contains is a linear scan, but the list can never grow past the number of
                // distinct KeyType values.
                if (keyType != KeyType.None && !items.Contains(keyType))
                {
                    items.Add(keyType);
                }
            }

            return items;
        }
    }
}
