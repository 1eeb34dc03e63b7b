/*
 * Shows text inside a bordered window one page at a time, optionally revealing it character by
 * character. DisplayText wraps the text into lines that fit the window width and sizes a page to
 * the lines that fit its height. Update and Draw share CurrentStartLine and
 * DisplayedCharacterCount to decide which page is shown and how much of it. Select first completes
 * a partly revealed page, then advances. Moving past the last line, or Back when CloseOnBack is
 * set, deactivates the view, which raises Close, and then runs CloseAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Constants;
using Bradario.Common.Resources;

namespace Bradario.Framework.GDK.Controls.Views
{
    public class WindowedTextView
        : WindowView
    {
        #region CONTRUCTORS

        /// <summary>
        /// Starts with no lines and zero lines per page, so Draw shows nothing.
        /// </summary>
        public WindowedTextView()
        {
            this.CurrentStartLine = 0;
            this.TextLines = new List<string>();
        }

        public WindowedTextView(SpriteFont font, Rectangle bounds, Color borderColor, Color backgroundColor, Color textColor)
            : this(font, bounds, borderColor, backgroundColor, textColor, null, string.Empty)
        {
        }

        public WindowedTextView(SpriteFont font, Rectangle bounds, Color borderColor, Color backgroundColor, Color textColor, string text)
            : this(font, bounds, borderColor, backgroundColor, textColor, null, text)
        {
        }

        public WindowedTextView(SpriteFont font, Rectangle bounds, Color borderColor, Color backgroundColor, Color textColor, Action closeAction)
            : this(font, bounds, borderColor, backgroundColor, textColor, closeAction, string.Empty)
        {
        }

        public WindowedTextView(SpriteFont font, Rectangle bounds, Color borderColor, Color backgroundColor, Color textColor, Action closeAction, string text)
            : base(bounds, borderColor, backgroundColor)
        {
            this.CharacterDelay = 0;
            this.NextCharacterDelay = 0;
            this.DisplayedCharacterCount = 0;
            this.Font = font;
            this.TextColor = textColor;
            this.CloseAction = closeAction;
            this.LetterVolume = 1.0f;
            this.PageVolume = 1.0f;

            // Null or empty text skips wrapping; DisplayText can supply text later.
            if (!string.IsNullOrEmpty(text))
            {
                this.DisplayText(text);
            }
        }

        #endregion

        #region PROPERTIES

        public event EventHandler Close;
        /// <summary>
        /// Raised on each reveal step once the count reaches the page total, so it repeats every
        /// CharacterDelay updates while a page stays complete; it is never raised when
        /// CharacterDelay is zero.
        /// </summary>
        public event EventHandler PageComplete;

        private IList<string> TextLines { get; set; }

        private int CurrentStartLine { get; set; }
        private int LinesPerWindow { get; set; }
        private Action CloseAction { get; set; }

        /// <summary>
        /// Counts Update calls left before the next character appears, not elapsed time.
        /// </summary>
        private int NextCharacterDelay { get; set; }
        /// <summary>
        /// Characters revealed on the current page, counted across its lines; int.MaxValue means
        /// the whole page is shown.
        /// </summary>
        private int DisplayedCharacterCount { get; set; }

        public SpriteFont Font { get; private set; }
        public Color TextColor { get; set; }
        public string Text { get; private set; }

        /// <summary>
        /// Updates between revealed characters: 3 reveals one every third update, and zero or less
        /// shows each page at once.
        /// </summary>
        public int CharacterDelay { get; set; }

        public SoundEffect LetterSound { get; set; }
        public float LetterVolume { get; set; }

        public SoundEffect PageSound { get; set; }
        public float PageVolume { get; set; }

        public bool HasPageCompleteEvent
        {
            get
            {
                return this.PageComplete != null;
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Splits input into lines no wider than Bounds.Width minus 23 pixels. It measures ever
        /// longer prefixes until one overflows, then breaks at the last space in that prefix, or
        /// cuts the word if there is no space. Newlines force a break.
        /// </summary>
        private IList<string> wrapText(string input)
        {
            IList<string> textLines = new List<string>();

            if (!string.IsNullOrEmpty(input))
            {
                do
                {
                    const int buttonStateIconWidth = 23;
                    var charIndex = 0;
                    int visualizedWidth;

                    do
                    {
                        if (input[charIndex] == '\n')
                        {
                            var substring = input.Remove(charIndex);
                            // An empty segment is stored as a single space, so blank lines still
                            // take a row.
                            textLines.Add(string.IsNullOrEmpty(substring) ? " " : substring);
                            // Removes the line and its newline, so an empty line still advances
                            // the input.
                            input = input.Remove(0, charIndex + 1);
                            charIndex = 0;
                            visualizedWidth = 0;
                        }
                        else
                        {
                            charIndex++;
                            visualizedWidth = (int)this.Font.MeasureString(input.Remove(charIndex, (input.Length - charIndex))).X;
                        }
                    } while ((charIndex < input.Length) && (visualizedWidth <= this.Bounds.Width - buttonStateIconWidth));

                    // True when the loop stopped on an overflow rather than at the end of the
                    // input.
                    if ((charIndex < input.Length) || (visualizedWidth > this.Bounds.Width - buttonStateIconWidth))
                    {
                        // The prefix includes the overflowing character: if "hello worl"
                        // overflows, the last space is at index 5, so "hello" is added and
                        // "world..." remains, with the space dropped.
                        var lastWhitespace = input.Substring(0, charIndex).LastIndexOf(' ');

                        if (lastWhitespace >= 0)
                        {
                            textLines.Add(input.Remove(lastWhitespace));
                            input = input.Remove(0, lastWhitespace + 1);
                        }
                        else
                        {
                            // No space to break at, so the line is cut before the character that
                            // overflowed (keeping at least one) and the word continues on the next
                            // line.
                            charIndex = Math.Max(charIndex - 1, 1);
                            textLines.Add(input.Remove(charIndex));
                            input = input.Remove(0, charIndex);
                        }
                    }
                    else
                    {
                        // The rest fits on one line; after a trailing newline this adds an empty
                        // line.
                        textLines.Add(input);
                        input = "";
                    }
                } while (!string.IsNullOrEmpty(input));
            }

            return textLines;
        }

        private void PlayPageSound()
        {
            if (this.PageSound != null)
            {
                this.PageSound.Play(this.PageVolume, 0.0f, 0.0f);
            }
        }

        private void PlayLetterSound()
        {
            if (this.LetterSound != null)
            {
                this.LetterSound.Play(this.LetterVolume, 0.0f, 0.0f);
            }
        }
        #endregion

        public override void Activate()
        {
            base.Activate();
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
            // Characters on the current page, taken from the LinesPerWindow lines starting at
            // CurrentStartLine; near the end there are fewer lines or none.
            int totalCharsOnCurrentPage = this.TextLines
                .Skip(this.CurrentStartLine)
                .Take(this.LinesPerWindow)
                .Sum(l => l.Length);

            if (this.CharacterDelay > 0)
            {
                // NextCharacterDelay starts at 0, so the first character appears after one update
                // and then one every CharacterDelay updates; a delay of 2 reveals characters at
                // updates 1, 3 and 5.
                this.NextCharacterDelay -= 1;

                if (this.NextCharacterDelay <= 0)
                {
                    this.NextCharacterDelay = this.CharacterDelay;
                    this.DisplayedCharacterCount += 1;

                    // The letter sound plays only while characters remain; reaching the total
                    // raises PageComplete instead.
                    if (this.DisplayedCharacterCount < totalCharsOnCurrentPage)
                    {
                        this.PlayLetterSound();
                    }
                    else
                    {
                        if (this.PageComplete != null)
                        {
                            this.PageComplete(this, new EventArgs());
                        }
                    }
                }
            }
            else
            {
                // With no delay the whole page counts as shown, so Draw prints all of it and one
                // Select advances.
                this.DisplayedCharacterCount = int.MaxValue;
            }

            // Update keeps going after closing here, so a Select in the same key list is still
            // handled.
            if (pressedKeys.Contains(KeyType.Back) && this.CloseOnBack)
            {
                this.Deactivate();

                if (this.CloseAction != null)
                {
                    this.CloseAction();
                }
            }

            if (pressedKeys.Contains(KeyType.Select))
            {
                // A complete page advances, while a partial one is only completed. With 7 lines at
                // 3 per page, pages start at 0, 3 and 6; the next advance reaches 9 and closes.
                if (this.DisplayedCharacterCount >= totalCharsOnCurrentPage)
                {
                    this.CurrentStartLine += this.LinesPerWindow;
                    this.DisplayedCharacterCount = 0;
                    this.PlayPageSound();

                    if (this.CurrentStartLine >= this.TextLines.Count)
                    {
                        this.Deactivate();

                        if (this.CloseAction != null)
                        {
                            this.CloseAction();
                        }
                    }
                }
                else
                {
                    this.DisplayedCharacterCount = totalCharsOnCurrentPage;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            var cursorPosition = new Vector2(this.Bounds.X + 12, this.Bounds.Y + 10);
            int lineNumber = 0;

            // charNum hands out the revealed characters to lines in order: a count of 7 over
            // "hello" and "world" draws "hello" and then "wo". The loop stops at the last line,
            // after LinesPerWindow rows, or when charNum runs out.
            for (int charNum = this.DisplayedCharacterCount, lineNum = this.CurrentStartLine;
                lineNum < this.TextLines.Count && lineNumber < this.LinesPerWindow && charNum > 0;
                lineNum++, lineNumber++)
            {
                var line = this.TextLines[lineNum];
                var charsToDisplayForLine = (line.Length <= charNum) ? line.Length : charNum;
                var displayString = line.Substring(0, charsToDisplayForLine);
                charNum -= charsToDisplayForLine;
                var position = cursorPosition + new Vector2(0.0f, lineNumber * this.Font.LineSpacing);
                spriteBatch.DrawString(this.Font, displayString, position, this.TextColor);
            }
        }

        public override void Deactivate()
        {
            // The base clears IsActive and disposes the border textures before Close is raised; in
            // Update's close paths, Close handlers run before CloseAction.
            base.Deactivate();

            if (this.Close != null)
            {
                this.Close(this, EventArgs.Empty);
            }
        }

        public void DisplayText(string text)
        {
            this.Text = text;
            this.TextLines = wrapText(text);
            this.CurrentStartLine = 0;
            this.DisplayedCharacterCount = 0;
            // The height minus 20 is divided by the line spacing using integer division: a height
            // of 120 with spacing 24 gives 100/24 = 4 lines per page.
            this.LinesPerWindow = (this.Bounds.Height - 20) / this.Font.LineSpacing;
        }

        public void UnhookPageCompleteEvents()
        {
            // Assigning null inside the class drops every subscriber at once, so
            // HasPageCompleteEvent becomes false.
            this.PageComplete = null;
        }
    }
}
