/*
 * An on-screen keyboard for controller input. Activate splits the normal and shifted character
 * strings into four rows, lays out a text box above them and a control row of SHIFT, LOCK, SPACE,
 * DEL and OK below, and measures how much text fits in the box. Update moves a highlight over the
 * keys, types or deletes at a cursor, toggles shift and caps lock, and on OK passes the text to
 * the return callback and deactivates. The text scrolls sideways: DisplayStartIndex and
 * DisplayLength pick the visible slice, CursorPosition counts from DisplayStartIndex, and
 * ScrollTextToFitCursor keeps the three consistent after each edit or cursor move so Draw can cut
 * the slice.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Model;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Extensions;
using System;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Controls.Views
{
    public class KeyboardView : View
    {
        /// <summary>
        /// Number of Update calls between repeated cursor steps while Button4 or Button5 is held;
        /// the first repeat waits 10 calls instead, set when the button goes down.
        /// </summary>
        private const int CursorTicks = 2;

        /// <summary>
        /// Character rows in each key map; the control row is a fifth row drawn under them, which
        /// is why Activate divides the height by six.
        /// </summary>
        private const int RowsOfKeys = 4;
        private KeyboardView()
        {
        }

        /// <summary>
        /// Takes font and bounds from options; options must not be null in any overload because its
        /// members are read directly.
        /// </summary>
        public KeyboardView(string placeholder, string initialValue, KeyboardViewOptions options, Action<string> returnCallback) : this(options.Font, options.Bounds, placeholder, initialValue, options, returnCallback)
        {
        }

        public KeyboardView(Rectangle bounds, string placeholder, string initialValue, KeyboardViewOptions options, Action<string> returnCallback) : this(options.Font, bounds, placeholder, initialValue, options, returnCallback)
        {
        }

        /// <summary>
        /// Stores the settings, turning null strings into empty ones and null colors into the
        /// Defaults values, and creates four empty rows per key map. No layout happens here:
        /// KeysPerRow, KeySize and DisplayLength stay zero and the rows stay empty until Activate
        /// runs. The cursor starts after the last character of initialValue with the window at the
        /// start, and Activate's call to ScrollTextToFitCursor scrolls it into view.
        /// </summary>
        public KeyboardView(SpriteFont font, Rectangle bounds, string placeholder, string initialValue, KeyboardViewOptions options, Action<string> returnCallback)
        {
            this.TextFont = font;
            this.Bounds = bounds;
            this.ReturnCallback = returnCallback;
            this.NormalCharacters = options.NormalCharacters ?? "";
            this.ShiftCharacters = options.ShiftCharacters ?? "";
            this.Placeholder = placeholder ?? "";
            this.PlaceholderColor = options.PlaceholderColor ?? Defaults.PlaceholderColor;
            this.TextColor = options.TextColor ?? Defaults.TextColor;
            this.KeyBorderColor = options.KeyBorderColor ?? Defaults.KeyBorderColor;
            this.KeyBackgroundColor = options.KeyBackgroundColor ?? Defaults.KeyBackgroundColor;
            this.KeyTextColor = options.KeyTextColor ?? Defaults.KeyTextColor;

            this.NormalCharacterMap = new List<List<string>>();
            this.NormalCharacterMap.Add(new List<string>());
            this.NormalCharacterMap.Add(new List<string>());
            this.NormalCharacterMap.Add(new List<string>());
            this.NormalCharacterMap.Add(new List<string>());

            this.ShiftCharacterMap = new List<List<string>>();
            this.ShiftCharacterMap.Add(new List<string>());
            this.ShiftCharacterMap.Add(new List<string>());
            this.ShiftCharacterMap.Add(new List<string>());
            this.ShiftCharacterMap.Add(new List<string>());

            this.SelectedX = 0;
            this.SelectedY = 0;
            // -1 means no control key; it only matters once SelectedY becomes -1.
            this.SelectedControlKeyIndex = -1;

            this.TextValue = initialValue ?? string.Empty;
            this.CursorPosition = this.TextValue.Length;
            this.DisplayStartIndex = 0;

            // Button5 moves the cursor right and Button6 jumps it five places left in Update, so
            // these two numpad keys act as cursor keys.
            this.ControlScheme[Key.NumPad7] = KeyType.Button5;
            this.ControlScheme[Key.NumPad8] = KeyType.Button6;
        }

        private Rectangle Bounds { get; set; }

        public string TextValue { get; private set; }

        private SpriteFont TextFont { get; set; }

        private Action<string> ReturnCallback { get; set; }

        private string Title { get; set; }

        private string NormalCharacters { get; set; }

        private string ShiftCharacters { get; set; }

        private string Placeholder { get; set; }

        private Color PlaceholderColor { get; set; }

        private Color TextColor { get; set; }

        private Color KeyBorderColor { get; set; }

        private Color KeyBackgroundColor { get; set; }

        private Color KeyTextColor { get; set; }

        private List<List<string>> NormalCharacterMap { get; set; }

        private List<List<string>> ShiftCharacterMap { get; set; }

        private Size KeySize { get; set; }

        private int TextAreaHeight { get; set; }

        /// <summary>
        /// One-shot shift: typing a character, DEL or OK resets it to IsCapsLock.
        /// </summary>
        private bool IsShiftMode { get; set; }

        private bool IsCapsLock { get; set; }

        /// <summary>
        /// Column of the highlighted character key, kept in 0 to KeysPerRow - 1 by the wrap in
        /// Update.
        /// </summary>
        private int SelectedX { get; set; }

        /// <summary>
        /// Row of the highlighted key: 0 to 3 for character rows, -1 for the control row.
        /// </summary>
        private int SelectedY { get; set; }

        private int KeysPerRow { get; set; }

        private Size TextOffset { get; set; }

        private int ControlKeyWidth { get; set; }

        private int SpaceKeyWidth { get; set; }

        /// <summary>
        /// Control key used when SelectedY is -1: 0 SHIFT, 1 LOCK, 2 SPACE, 3 DEL, 4 OK.
        /// </summary>
        private int SelectedControlKeyIndex { get; set; }

        /// <summary>
        /// Offset from DisplayStartIndex, not from the start of TextValue; the insert point is
        /// DisplayStartIndex + CursorPosition, and ScrollTextToFitCursor clamps this to
        /// 0..DisplayLength.
        /// </summary>
        private int CursorPosition { get; set; }

        private int CharacterDisplayWidth { get; set; }

        private int DisplayStartIndex { get; set; }

        /// <summary>
        /// Count of characters from DisplayStartIndex that fit in CharacterDisplayWidth; Draw shows
        /// exactly this many.
        /// </summary>
        private int DisplayLength { get; set; }

        /// <summary>
        /// Countdown in Update calls until the next repeated cursor step.
        /// </summary>
        private int CursorTicksLeft { get; set; }

        /// <summary>
        /// Set by a Button4 press and cleared on its release or a Button5 press; drives repeated
        /// left moves.
        /// </summary>
        private bool IsPressingL { get; set; }

        /// <summary>
        /// Same for Button5 and right moves.
        /// </summary>
        private bool IsPressingR { get; set; }

        /// <summary>
        /// Returns how many displayable characters fit inside a given length. This is done by using a binary search to
        /// shrink the full length down to the length in pixels as close as possible and working the number of affected
        /// characters from there.
        /// </summary>
        private int CalculateDisplayLengthInCharacters(string inputString)
        {
            // calculatedLength is the prefix length under test, lowerBound the longest prefix
            // known to fit, and size the shortest known to overflow, starting at the whole string.
            var calculatedLength = inputString.Length;
            var lowerBound = 0;
            var size = inputString.Length;
            var compare = this.CompareStringToLength(inputString.Substring(0, calculatedLength), this.CharacterDisplayWidth);
            var increment = 1;

            if (compare == 0)
            {
                return calculatedLength; // Edge case for when the current string fits exactly with no room to spare
            }

            // Example with ten 10-pixel characters and a width of 45: 10 overflows, try 5;
            // overflows, try 2; fits, try 4; fits, try 5; overflows, try 4; fits, and the step of
            // 1 repeats, so the loop stops at 4.
            do
            {
                if (compare > 0)
                {
                    size = calculatedLength;

                    // An overflow makes this length the new upper bound and steps back by half the
                    // gap to lowerBound, rounded up so at least one character goes.
                    increment = (int)Math.Ceiling((double)(size - lowerBound) / 2F);
                    calculatedLength = calculatedLength - increment;
                }
                else if (compare < 0)
                {
                    lowerBound = calculatedLength;

                    var previousIncrement = increment;
                    // A fit raises the lower bound. A step of 0 means lowerBound reached size, as
                    // with an empty string or one that fits whole; a repeated step means the
                    // search has stopped narrowing.
                    increment = (int)Math.Ceiling((double)(size - lowerBound) / 2F);

                    if (increment == 0 || increment == previousIncrement)
                    {
                        break;
                    }

                    calculatedLength = calculatedLength + increment;
                }

                compare = this.CompareStringToLength(inputString.Substring(0, calculatedLength), this.CharacterDisplayWidth);
            }
            while (compare != 0);

            // The loop leaves only on an exact pixel match or through the break, which happens on
            // a fitting length, so the result is a prefix that fits.
            return calculatedLength;
        }

        /// <summary>
        /// Returns 1, -1 or 0 as the rendered width of inputString, rounded up to whole pixels, is
        /// wider than, narrower than or equal to length.
        /// </summary>
        private int CompareStringToLength(string inputString, int length)
        {
            int compare = 0;
            int inputStringLength = (int)Math.Ceiling(this.TextFont.MeasureString(inputString).X);

            if (inputStringLength > length)
            {
                compare = 1;
            }
            else if (inputStringLength < length)
            {
                compare = -1;
            }
            else
            {
                compare = 0;
            }

            return compare;
        }

        /// <summary>
        /// Applies a cursor change and scrolls the window so the cursor stays visible.
        /// characterCountAdded is 1 after an insert, -1 after a delete and 0 for a plain move or on
        /// activation; it is added to CursorPosition only while the cursor lies inside the text. On
        /// return DisplayLength matches the text from DisplayStartIndex and CursorPosition lies in
        /// 0..DisplayLength, which Draw's Substring calls depend on.
        /// </summary>
        private void ScrollTextToFitCursor(int characterCountAdded)
        {
            this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue.Substring(this.DisplayStartIndex));

            // If the change would leave the cursor at or before the start, both cursor and window
            // reset to the start.
            if (this.CursorPosition + this.DisplayStartIndex + characterCountAdded > 0)
            {
                // Cursor before the end of the text; after an insert this holds, since the new
                // character sits at the old cursor index.
                if (this.CursorPosition + this.DisplayStartIndex < this.TextValue.Length)
                {
                    var rightMove = characterCountAdded >= 0;
                    // cursorIndex is the character the window must show: the one at the cursor
                    // when moving right, the one before it when moving left. Example: start 2,
                    // cursor 3, delete: cursorIndex is 4, the cursor moves to 2, and cursorIndex
                    // becomes 3.
                    int cursorIndex = this.DisplayStartIndex + this.CursorPosition - (rightMove ? 0 : 1);
                    if (cursorIndex < this.TextValue.Length)
                    {
                        this.CursorPosition += characterCountAdded;
                        cursorIndex = this.DisplayStartIndex + this.CursorPosition - (rightMove ? 0 : 1);
                    }

                    this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue.Substring(this.DisplayStartIndex));

                    // Scrolls right one character at a time, lowering CursorPosition so the cursor
                    // keeps its place in the text; DisplayLength is measured again each step
                    // because characters differ in width.
                    while (this.DisplayStartIndex + this.DisplayLength < cursorIndex)
                    {
                        this.DisplayStartIndex++;
                        this.CursorPosition--;
                        cursorIndex = this.DisplayStartIndex + this.CursorPosition - (rightMove ? 0 : 1);

                        this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue.Substring(this.DisplayStartIndex));
                    }

                    // Scrolls left the same way when cursorIndex fell before the window.
                    while (cursorIndex < this.DisplayStartIndex)
                    {
                        this.DisplayStartIndex--;
                        this.CursorPosition++;
                        cursorIndex = this.DisplayStartIndex + this.CursorPosition - (rightMove ? 0 : 1);

                        this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue.Substring(this.DisplayStartIndex));
                    }
                }
                else
                {
                    // Cursor at or past the end of the text, as after deleting the last character:
                    // if it lies beyond the visible count, the window is aligned to end at the end
                    // of the text.
                    if (this.CursorPosition > this.DisplayLength)
                    {
                        this.DisplayStartIndex = this.TextValue.Length - this.DisplayLength;
                    }
                }
            }
            else
            {
                this.CursorPosition = 0;
                this.DisplayStartIndex = 0;
            }

            // if cursor is at zero and not at start, increment cursor
            if (this.CursorPosition == 0 && this.DisplayStartIndex > 0)
            {
                // Keeps one character visible left of the cursor while earlier text is hidden.
                this.CursorPosition++;
                this.DisplayStartIndex--;
            }

            // if the beginning of the string becomes the end, move the cursor back to end
            if (this.DisplayStartIndex == this.TextValue.Length && this.DisplayStartIndex > 0)
            {
                this.DisplayStartIndex--;
                this.CursorPosition = 1;
            }

            // DisplayStartIndex may have moved above, so the visible count is measured again
            // before clamping.
            this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue.Substring(this.DisplayStartIndex));
            this.CursorPosition = MathHelper.Clamp(this.CursorPosition, 0, this.DisplayLength);
        }

        /// <summary>
        /// Inserts at the cursor's absolute index, then advances the cursor by one and scrolls if
        /// the insert pushed it past the window.
        /// </summary>
        private void AddCharacterAtCursor(string character)
        {
            this.TextValue = this.TextValue.Insert(this.DisplayStartIndex + this.CursorPosition, character);
            this.ScrollTextToFitCursor(1);
        }

        private void RemoveCharacterAtCursor()
        {
            // Deletes the character left of the cursor; with CursorPosition 0, empty text or a
            // cursor index past the end nothing changes.
            if (this.CursorPosition > 0 && !string.IsNullOrEmpty(this.TextValue) && this.CursorPosition + this.DisplayStartIndex <= this.TextValue.Length)
            {
                this.TextValue = this.TextValue.Remove(this.DisplayStartIndex + this.CursorPosition - 1, 1);
                this.ScrollTextToFitCursor(-1);
            }
        }

        /// <summary>
        /// Scales a column to seven equal units matching the control row: SHIFT and LOCK one unit
        /// each, SPACE three, DEL and OK one each. With 10 keys per row, column 9 gives
        /// Math.Round(6.3) = 6, OK; column 3 gives 2.1, SPACE. Math.Round sends halves to the even
        /// neighbor, so 3.5 gives 4 and 2.5 gives 2. A unit the switch doesn't list leaves 0.
        /// </summary>
        private int ConvertToControlKeyIndex(int selectedX)
        {
            int selectedControlKeyIndex = 0;

            // index math
            int controlKeyIndex = (int)Math.Round((float)selectedX / this.KeysPerRow * 7F);
            switch (controlKeyIndex)
            {
                case 0: // SHIFT
                case 1: // LOCK
                case 2: // SPACE
                    selectedControlKeyIndex = controlKeyIndex;
                    break;

                case 3: // SPACE
                case 4: // SPACE
                    selectedControlKeyIndex = 2;
                    break;

                case 5: // DEL
                case 6: // OK
                    selectedControlKeyIndex = controlKeyIndex - 2;
                    break;
            }

            return selectedControlKeyIndex;
        }

        /// <summary>
        /// Inverse mapping: DEL and OK move to units 5 and 6 past the three-unit space bar, SPACE
        /// maps to its left edge at unit 2, and the unit is scaled back to a column. With 10 keys
        /// per row, DEL gives Math.Round(5 / 7 * 10) = 7.
        /// </summary>
        private int ConvertToSelectedKeyIndex(int selectedControlKeyIndex)
        {
            int index = selectedControlKeyIndex > 2 ? selectedControlKeyIndex + 2 : selectedControlKeyIndex; // +2 to skip space bar since that's adjacent in those direction

            return (int)Math.Round(index / 7F * this.KeysPerRow);
        }

        /// <summary>
        /// Computes the layout from Bounds and the character strings, fills the key maps, then fits
        /// the initial text into the box. Each row holds KeysPerRow characters, the count divided
        /// by four and rounded up: 26 characters give rows of 7, 7, 7 and 5, and Update and Draw
        /// skip the missing slots. Characters beyond four full rows are dropped; both maps use the
        /// row width of NormalCharacters.
        /// </summary>
        public override void Activate()
        {
            // The five key rows get Height / 6 each and the text area gets the rest, rounding
            // remainder included: a height of 200 gives 33-pixel keys and a 35-pixel text area.
            int textHeight = this.Bounds.Height / 6;
            this.TextAreaHeight = (this.Bounds.Height - (textHeight * 5));
            this.KeysPerRow = (int)Math.Ceiling((double)this.NormalCharacters.Length / RowsOfKeys);
            // Truncated, so up to KeysPerRow - 1 pixels at the right edge stay outside the
            // character keys.
            int keyWidth = (int)(this.Bounds.Width / (float)this.KeysPerRow);

            int keyIndex = 0;
            int rowIndex = 0;
            var currentRow = this.NormalCharacterMap[rowIndex];
            foreach (var character in this.NormalCharacters)
            {
                currentRow.Add(character.ToString());
                keyIndex++;
                if (keyIndex >= this.KeysPerRow)
                {
                    keyIndex = 0;
                    rowIndex++;
                    if (rowIndex >= RowsOfKeys)
                    {
                        break;
                    }
                    currentRow = this.NormalCharacterMap[rowIndex];
                }
            }

            keyIndex = 0;
            rowIndex = 0;
            currentRow = this.ShiftCharacterMap[rowIndex];
            foreach (var character in this.ShiftCharacters)
            {
                currentRow.Add(character.ToString());
                keyIndex++;

                if (keyIndex >= this.KeysPerRow)
                {
                    keyIndex = 0;
                    rowIndex++;
                    if (rowIndex >= RowsOfKeys)
                    {
                        break;
                    }
                    currentRow = this.ShiftCharacterMap[rowIndex];
                }
            }

            this.KeySize = new Size(keyWidth, textHeight);
            // Height centers one line vertically in the text area, measured with "Ij" to cover a
            // capital and a descender; Width is one space, used as padding on each side.
            this.TextOffset = new Size
            {
                Height = (int)((this.TextAreaHeight - this.TextFont.MeasureString("Ij").Y) / 2f),
                Width = (int)this.TextFont.MeasureString(" ").X
            };
            // Seven units across: SHIFT, LOCK, DEL and OK get one each and SPACE takes what is
            // left, so rounding leaves no gap. A width of 700 gives 100-pixel control keys and a
            // 300-pixel space bar.
            this.ControlKeyWidth = (int)(this.Bounds.Width / 7F);
            this.SpaceKeyWidth = this.Bounds.Width - (this.ControlKeyWidth * 4);

            // width - inset width - label offset * 2
            this.CharacterDisplayWidth = this.Bounds.Width - 6 - (this.TextOffset.Width * 2);
            // ScrollTextToFitCursor then measures again from DisplayStartIndex, scrolls so the
            // cursor at the end of the initial text is visible, and clamps the cursor.
            this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue);
            this.ScrollTextToFitCursor(0);
            this.IsActive = true;
        }

        /// <summary>
        /// Runs the checks in order, so several keys in one call all act; Back deactivates without
        /// calling ReturnCallback yet the later checks still run. The repeat logic treats
        /// pressedKeys as keys that went down this call and releasedKeys as keys that came up.
        /// </summary>
        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            if (pressedKeys.Contains(KeyType.Back))
            {
                this.Deactivate();
            }

            if (pressedKeys.Contains(KeyType.Select))
            {
                // The first Select only moves the highlight to OK; a second Select while OK is
                // highlighted commits, as OK does under Button0.
                if (this.SelectedY != -1 || this.SelectedControlKeyIndex != 4)
                {
                    this.SelectedY = -1;
                    this.SelectedControlKeyIndex = 4; // ENTER
                }
                else
                {
                    this.IsShiftMode = this.IsCapsLock;
                    if (this.ReturnCallback != null)
                    {
                        this.ReturnCallback(this.TextValue ?? string.Empty);
                    }
                    this.Deactivate();
                }
            }

            if (pressedKeys.Contains(KeyType.Up))
            {
                // Up from the top row lands on the control key under the current column; up from
                // the control row wraps to the bottom character row.
                if (this.SelectedY == 0)
                {
                    this.SelectedY = -1;
                    this.SelectedControlKeyIndex = this.ConvertToControlKeyIndex(this.SelectedX);
                }
                else if (this.SelectedY < 0)
                {
                    this.SelectedY = 3;
                    this.SelectedX = this.ConvertToSelectedKeyIndex(this.SelectedControlKeyIndex);
                }
                else
                {
                    this.SelectedY--;
                }
            }

            if (pressedKeys.Contains(KeyType.Down))
            {
                // Down mirrors Up: bottom row to control row, control row to top row.
                if (this.SelectedY == 3)
                {
                    this.SelectedY = -1;
                    this.SelectedControlKeyIndex = this.ConvertToControlKeyIndex(this.SelectedX);
                }
                else if (this.SelectedY == -1)
                {
                    this.SelectedY = 0;
                    this.SelectedX = this.ConvertToSelectedKeyIndex(this.SelectedControlKeyIndex);
                }
                else
                {
                    this.SelectedY++;
                }
            }

            if (pressedKeys.Contains(KeyType.Left))
            {
                // Left and Right act on the character column or the control key, depending on
                // which row is highlighted.
                if (this.SelectedY > -1)
                {
                    this.SelectedX--;
                }
                else
                {
                    this.SelectedControlKeyIndex--;
                }
            }

            if (pressedKeys.Contains(KeyType.Right))
            {
                if (this.SelectedY > -1)
                {
                    this.SelectedX++;
                }
                else
                {
                    this.SelectedControlKeyIndex++;
                }
            }

            // Both indexes wrap: past the left end to the last column or OK, past the right end to
            // column 0 or SHIFT. SelectedX wraps even while it is unused on the control row.
            if (this.SelectedX < 0)
            {
                this.SelectedX = this.KeysPerRow - 1;
            }
            else if (this.SelectedX >= this.KeysPerRow)
            {
                this.SelectedX = 0;
            }

            if (this.SelectedControlKeyIndex < 0)
            {
                this.SelectedControlKeyIndex = 4;
            }
            else if (this.SelectedControlKeyIndex > 4)
            {
                this.SelectedControlKeyIndex = 0;
            }

            // Toggles caps lock from any highlight position; shift follows it.
            if (pressedKeys.Contains(KeyType.Button8))
            {
                this.IsCapsLock = !this.IsCapsLock;
                this.IsShiftMode = this.IsCapsLock;
            }

            if (pressedKeys.Contains(KeyType.Button0))
            {
                // Button0 presses the highlighted key.
                if (this.SelectedY == -1)
                {
                    switch (this.SelectedControlKeyIndex)
                    {
                        case 0:
                            // Shift pressed alone is one-shot and turns caps lock off.
                            this.IsShiftMode = !this.IsShiftMode;
                            this.IsCapsLock = false;
                            break;
                        case 1:
                            this.IsCapsLock = !this.IsCapsLock;
                            this.IsShiftMode = this.IsCapsLock;
                            break;
                        case 2:
                            this.AddCharacterAtCursor(" ");
                            break;
                        case 3:
                            this.RemoveCharacterAtCursor();
                            this.IsShiftMode = this.IsCapsLock;
                            break;
                        case 4:
                            this.IsShiftMode = this.IsCapsLock;
                            if (this.ReturnCallback != null)
                            {
                                this.ReturnCallback(this.TextValue ?? string.Empty);
                            }
                            this.Deactivate();
                            break;
                        default: break;
                    }
                }
                else
                {
                    // A row may hold fewer than KeysPerRow entries when the characters run out, and
                    // selecting an empty slot past its end types nothing.
                    var row = (this.IsShiftMode ? this.ShiftCharacterMap : this.NormalCharacterMap)[this.SelectedY];
                    if (this.SelectedX < row.Count)
                    {
                        this.AddCharacterAtCursor(row[this.SelectedX]);
                        // Typing ends a one-shot shift but keeps caps lock.
                        this.IsShiftMode = this.IsCapsLock;
                    }
                }
            }

            // Button1, Button3 and Button2 act as DEL, SHIFT and SPACE wherever the highlight is.
            if (pressedKeys.Contains(KeyType.Button1))
            {
                this.RemoveCharacterAtCursor();
            }

            if (pressedKeys.Contains(KeyType.Button3))
            {
                this.IsShiftMode = !this.IsShiftMode;
                this.IsCapsLock = false;
            }

            if (pressedKeys.Contains(KeyType.Button2))
            {
                this.AddCharacterAtCursor(" ");
            }

            // While a direction is held, each call counts down and at zero moves the cursor and
            // restarts at CursorTicks. These checks come before the press checks, so the pressing
            // call itself doesn't count down.
            if (this.IsPressingL)
            {
                this.CursorTicksLeft--;
                if (this.CursorTicksLeft <= 0)
                {
                    this.CursorTicksLeft = CursorTicks;
                    this.MoveCursorLeft();
                }
            }

            if (this.IsPressingR)
            {
                this.CursorTicksLeft--;
                if (this.CursorTicksLeft <= 0)
                {
                    this.CursorTicksLeft = CursorTicks;
                    this.MoveCursorRight();
                }
            }

            // Moves once at once and arms the repeat after a 10-call delay; with CursorTicks at 2
            // the cursor then moves every second call until release. Pressing one direction
            // cancels the other's repeat.
            if (pressedKeys.Contains(KeyType.Button4))
            {
                this.MoveCursorLeft();
                this.IsPressingL = true;
                this.IsPressingR = false;
                this.CursorTicksLeft = 10;
            }

            if (releasedKeys.Contains(KeyType.Button4))
            {
                this.IsPressingL = false;
            }

            if (pressedKeys.Contains(KeyType.Button5))
            {
                this.MoveCursorRight();
                this.IsPressingL = false;
                this.IsPressingR = true;
                this.CursorTicksLeft = 10;
            }

            if (releasedKeys.Contains(KeyType.Button5))
            {
                this.IsPressingR = false;
            }

            if (pressedKeys.Contains(KeyType.Button6))
            {
                // Five single steps rather than one jump, so each step can scroll the window.
                for (int i = 0; i < 5; i++)
                {
                    this.MoveCursorLeft();
                }
            }

            if (pressedKeys.Contains(KeyType.Button7))
            {
                for (int i = 0; i < 5; i++)
                {
                    this.MoveCursorRight();
                }
            }
        }

        /// <summary>
        /// Moves one character left. With the cursor at 1 or less and text hidden on the left, the
        /// window scrolls instead, so the cursor moves one place back in the text while a character
        /// stays visible before it; the cursor reaches 0 only with the window at the start.
        /// </summary>
        private void MoveCursorLeft()
        {
            if (this.CursorPosition <= 1 && this.DisplayStartIndex > 0)
            {
                this.DisplayStartIndex--;
                this.DisplayLength = this.CalculateDisplayLengthInCharacters(this.TextValue.Substring(this.DisplayStartIndex));
            }
            else if (this.CursorPosition > 1)
            {
                this.CursorPosition--;
            }
            else
            {
                if (this.DisplayStartIndex == 0)
                {
                    this.CursorPosition = 0;
                }
            }
        }

        /// <summary>
        /// ScrollTextToFitCursor scrolls the window when the cursor passes its right end and clamps
        /// it to the visible count.
        /// </summary>
        private void MoveCursorRight()
        {
            this.CursorPosition++;
            this.ScrollTextToFitCursor(0);
        }

        /// <summary>
        /// Draws the text box, cursor, four character rows and control row from the layout Activate
        /// computed, changing no state. The visible text is DisplayLength characters from
        /// DisplayStartIndex, so both must match the current TextValue, which ScrollTextToFitCursor
        /// and MoveCursorLeft keep true.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The 3 added to the text and cursor X below, and the 6 Activate subtracts for
            // CharacterDisplayWidth, match this 3 on each side of the box.
            spriteBatch.DrawRectangle(this.Bounds, 3, Color.White, Color.Black);

            var keyMapToUse = (this.IsShiftMode ? this.ShiftCharacterMap : this.NormalCharacterMap);
            var textToDisplay = string.Empty;

            // Empty text shows the Placeholder in PlaceholderColor, with the cursor at the left
            // edge.
            if (!string.IsNullOrEmpty(this.TextValue))
            {
                textToDisplay = this.TextValue.Substring(this.DisplayStartIndex, this.DisplayLength);
            }
            else
            {
                textToDisplay = this.Placeholder;
            }

            spriteBatch.DrawString(
                this.TextFont,
                textToDisplay,
                new Vector2(this.Bounds.X + 3 + this.TextOffset.Width, this.Bounds.Y + 1 + this.TextOffset.Height),
                (!string.IsNullOrEmpty(this.TextValue) ? this.TextColor : this.PlaceholderColor));

            int cursorX = 0;
            int cursorInset = 7;
            if (!string.IsNullOrEmpty(this.TextValue))
            {
                // Cursor X is the pixel width of the visible text before the cursor.
                cursorX = (int)this.TextFont.MeasureString(textToDisplay.Substring(0, this.CursorPosition)).X;
            }

            // A 1-pixel-wide bar inset 7 pixels from the top and bottom of the text area.
            spriteBatch.DrawRectangle(
                new Rectangle(
                    this.Bounds.X + this.TextOffset.Width + cursorX + 3,
                    this.Bounds.Y + cursorInset + 1,
                    1,
                    this.TextAreaHeight - (2 * cursorInset)),
                1,
                this.TextColor);

            int offsetY = this.Bounds.Y + this.TextAreaHeight;
            // A row may hold fewer keys than KeysPerRow when the characters run out.
            for (var rowIndex = 0; rowIndex < RowsOfKeys; rowIndex++)
            {
                var posY = offsetY + (this.KeySize.Height * rowIndex);
                var row = keyMapToUse[rowIndex];

                for (var colIndex = 0; colIndex < row.Count; colIndex++)
                {
                    var key = row[colIndex];
                    var keySize = this.TextFont.MeasureString(key);
                    var posX = colIndex * this.KeySize.Width + this.Bounds.X;
                    var background = this.KeyBackgroundColor;
                    var border = this.KeyBorderColor;

                    // The highlighted key has its background, border and label colors inverted.
                    if (this.SelectedX == colIndex && this.SelectedY == rowIndex)
                    {
                        background = background.Invert();
                        border = border.Invert();
                    }
                    var textColor = this.SelectedX == colIndex && this.SelectedY == rowIndex
                        ? this.KeyTextColor.Invert()
                        : this.KeyTextColor;

                    spriteBatch.DrawRectangle(new Rectangle(posX, posY, this.KeySize.Width, this.KeySize.Height), 1, border, background);
                    spriteBatch.DrawString(this.TextFont, key, new Vector2(posX + (this.KeySize.Width - keySize.X) / 2F, posY + (this.KeySize.Height - keySize.Y) / 2F), textColor);
                }
            }

            offsetY = offsetY + (this.KeySize.Height * RowsOfKeys);

            // Control row under the character rows: SHIFT is faded while shift mode is on, LOCK
            // while caps lock is on, and the highlighted control key is inverted on top of that.
            var keyBackground = this.IsShiftMode ? this.KeyBackgroundColor.GetFadedColor() : this.KeyBackgroundColor;
            var keyTextColor = this.IsShiftMode ? this.KeyTextColor.GetFadedColor() : this.KeyTextColor;

            if (this.SelectedControlKeyIndex == 0 && this.SelectedY == -1)
            {
                keyBackground = keyBackground.Invert();
                keyTextColor = keyTextColor.Invert();
            }

            // Shift
            spriteBatch.DrawRectangle(
                new Rectangle(
                    this.Bounds.X,
                    offsetY,
                    this.ControlKeyWidth,
                    this.KeySize.Height),
                1,
                this.KeyBorderColor,
                keyBackground);

            var keyLabel = "aA";
            var tempSize = this.TextFont.MeasureString(keyLabel);
            var offset = new Vector2(
                (this.ControlKeyWidth - tempSize.X) / 2F,
                (this.KeySize.Height - tempSize.Y) / 2F);

            spriteBatch.DrawString(this.TextFont, keyLabel, new Vector2(offset.X + this.Bounds.X, offsetY + offset.Y), keyTextColor);

            // Caps Lock
            keyBackground = this.IsCapsLock ? this.KeyBackgroundColor.GetFadedColor() : this.KeyBackgroundColor;
            keyTextColor = this.IsCapsLock ? this.KeyTextColor.GetFadedColor() : this.KeyTextColor;

            if (this.SelectedControlKeyIndex == 1 && this.SelectedY == -1)
            {
                keyBackground = keyBackground.Invert();
                keyTextColor = keyTextColor.Invert();
            }

            var keyX = this.ControlKeyWidth;
            spriteBatch.DrawRectangle(
                new Rectangle(
                    keyX + this.Bounds.X,
                    offsetY,
                    this.ControlKeyWidth,
                    this.KeySize.Height),
                1,
                this.KeyBorderColor,
                keyBackground);

            keyLabel = "LOCK";
            tempSize = this.TextFont.MeasureString(keyLabel);
            offset = new Vector2(
                (this.ControlKeyWidth - tempSize.X) / 2F,
                (this.KeySize.Height - tempSize.Y) / 2F);

            spriteBatch.DrawString(
                this.TextFont,
                keyLabel,
                new Vector2(keyX + offset.X + this.Bounds.X, offsetY + offset.Y),
                keyTextColor);

            // Space
            keyBackground = this.KeyBackgroundColor;
            keyTextColor = this.KeyTextColor;

            if (this.SelectedControlKeyIndex == 2 && this.SelectedY == -1)
            {
                keyBackground = keyBackground.Invert();
                keyTextColor = keyTextColor.Invert();
            }

            keyX = this.ControlKeyWidth * 2;
            spriteBatch.DrawRectangle(
                new Rectangle(
                    keyX + this.Bounds.X,
                    offsetY,
                    this.SpaceKeyWidth,
                    this.KeySize.Height),
                1,
                this.KeyBorderColor,
                keyBackground);

            keyLabel = "SPACE";
            tempSize = this.TextFont.MeasureString(keyLabel);
            offset = new Vector2(
                (this.SpaceKeyWidth - tempSize.X) / 2F,
                (this.KeySize.Height - tempSize.Y) / 2F);

            spriteBatch.DrawString(
                this.TextFont,
                keyLabel,
                new Vector2(keyX + offset.X + this.Bounds.X, offsetY + offset.Y),
                keyTextColor);

            // Backspace
            keyBackground = this.KeyBackgroundColor;
            keyTextColor = this.KeyTextColor;

            if (this.SelectedControlKeyIndex == 3 && this.SelectedY == -1)
            {
                keyBackground = keyBackground.Invert();
                keyTextColor = keyTextColor.Invert();
            }

            keyX = this.ControlKeyWidth * 2 + this.SpaceKeyWidth;
            spriteBatch.DrawRectangle(
                new Rectangle(
                    keyX + this.Bounds.X,
                    offsetY,
                    this.ControlKeyWidth,
                    this.KeySize.Height),
                1,
                this.KeyBorderColor,
                keyBackground);

            keyLabel = "DEL";
            tempSize = this.TextFont.MeasureString(keyLabel);
            offset = new Vector2(
                (this.ControlKeyWidth - tempSize.X) / 2F,
                (this.KeySize.Height - tempSize.Y) / 2F);

            spriteBatch.DrawString(
                this.TextFont,
                keyLabel,
                new Vector2(keyX + offset.X + this.Bounds.X, offsetY + offset.Y),
                keyTextColor);

            // Enter
            keyBackground = this.KeyBackgroundColor;
            keyTextColor = this.KeyTextColor;

            if (this.SelectedControlKeyIndex == 4 && this.SelectedY == -1)
            {
                keyBackground = keyBackground.Invert();
                keyTextColor = keyTextColor.Invert();
            }

            // OK ends at the right edge of Bounds because SpaceKeyWidth is the width minus four
            // control keys.
            keyX = this.ControlKeyWidth * 3 + this.SpaceKeyWidth;
            spriteBatch.DrawRectangle(
                new Rectangle(
                    keyX + this.Bounds.X,
                    offsetY,
                    this.ControlKeyWidth,
                    this.KeySize.Height),
                1,
                this.KeyBorderColor,
                keyBackground);

            keyLabel = "OK";
            tempSize = this.TextFont.MeasureString(keyLabel);
            offset = new Vector2(
                (this.ControlKeyWidth - tempSize.X) / 2F,
                (this.KeySize.Height - tempSize.Y) / 2F);

            spriteBatch.DrawString(
                this.TextFont,
                keyLabel,
                new Vector2(keyX + offset.X + this.Bounds.X, offsetY + offset.Y),
                keyTextColor);
        }

        /// <summary>
        /// Only clears IsActive; text, cursor and key maps are kept.
        /// </summary>
        public override void Deactivate()
        {
            this.IsActive = false;
        }

        /// <summary>
        /// Fallback colors for options left null in the constructor.
        /// </summary>
        private sealed class Defaults
        {
            public const string NormalCharacters = "";

            public const string ShiftCharacters = "";

            public const string Placeholder = "";

            public static Color PlaceholderColor = Color.Gray;

            public static Color TextColor = Color.Black;

            public static Color KeyBorderColor = Color.Black;

            public static Color KeyBackgroundColor = Color.White;

            public static Color KeyTextColor = Color.Black;
        }
    }
}
