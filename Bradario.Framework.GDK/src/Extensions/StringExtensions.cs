using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Extensions;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Extensions
{
    /// <summary>
    /// Text splitting by measured pixel width for a given SpriteFont.
    /// </summary>
    public static class StringExtensions
    {
        #region Methods

        /// <summary>
        /// Given a string and a maximum value in pixels, return a list
        /// of strings that do not contain substrings that span past the maximum value.
        /// </summary>
        /// <param name="input">The string to break up.</param>
        /// <param name="font">The font used to establish the length of the string.</param>
        /// <param name="width">The size in pixels that can take up any one section of the split string.</param>
        /// <returns>A list of strings that have been broken by <paramref name="width"/> pixels.</returns>
        public static IList<string> CutToFitSpace(this string input, SpriteFont font, int width)
        {
            IList<string> splitStrings = new List<string>();

            // Text that already fits is returned as one entry without measuring single characters.
            if (font.MeasureString(input).X > width)
            {
                var currentString = input;

                do
                {
                    int charIndex = 0;
                    int pixelWidth;

                    // Grows a prefix one character at a time until it no longer fits or the whole
                    // string has been measured.
                    do
                    {
                        charIndex++;
                        // Remove with a count of Length minus charIndex keeps the first charIndex
                        // characters.
                        pixelWidth = (int)font.MeasureString(currentString.Remove(charIndex, currentString.Length - charIndex)).X;
                    }
                    while (charIndex < currentString.Length && pixelWidth <= width - 31);

                    // Did we stop because we found a character that put us over?
                    if (charIndex < currentString.Length)
                    {
                        // Since we found one, snip off the last character and continue
                        splitStrings.Add(currentString.Remove(charIndex));
                        // Now remove the string we snipped into the splitStrings list from the front so we can continue processing
                        currentString = currentString.Remove(0, charIndex);
                    }

                    // If we completed the whole string without a single character over,
                    // we are done so just populate our output with the full string and clear our handling variable
                    else
                    {
                        splitStrings.Add(currentString);
                        currentString = "";
                    }

                    // This is an artificial bailout in case we return a charIndex of zero
                    // to avoid infinite loops.
                    if (charIndex == 0)
                    {
                        break;
                    }
                }
                while (!string.IsNullOrEmpty(currentString));
            }
            else
            {
                splitStrings.Add(input);
            }

            return splitStrings;
        }

        /// <summary>
        /// Given a bounding box size, return a list of strings that have been split up to fit inside the bounding box.
        /// </summary>
        /// <param name="text">The string to break up.</param>
        /// <param name="font">The font used to determine size.</param>
        /// <param name="bounds">A bounding box that the list of strings can fit inside of.</param>
        /// <returns>A list of strings that have been broken up to fit the bounding box.</returns>
        public static List<string> FitToSpace(this string text, SpriteFont font, Rectangle bounds, string ellipsis)
        {
            var output = new List<string>();

            // Empty text gives an empty list.
            if (text.Length > 0)
            {
                var height = font.MeasureString(text).Y;

                // If even the whole text on one line is taller than bounds, nothing is returned.
                if (height <= bounds.Height)
                {
                    var remainingText = text;
                    var tmpLine = string.Empty;
                    var totalHeight = 0;

                    if (font.MeasureString(text).X > bounds.Width)
                    {
                        do
                        {
                            int index = 0;
                            int charWidth = 0;

                            // Stops on the first prefix wider than bounds, so index then counts
                            // one character too many.
                            while (index < remainingText.Length && charWidth <= bounds.Width)
                            {
                                index++;
                                var currentLine = remainingText.Remove(index, remainingText.Length - index);
                                charWidth = (int)font.MeasureString(currentLine).X;
                            }

                            // We made it all the way to the end, so let's take the rest of the string.
                            tmpLine = string.Empty;
                            if (index == remainingText.Length && charWidth <= bounds.Width)
                            {
                                tmpLine = remainingText;
                            }
                            else
                            {
                                tmpLine = remainingText.Remove(index, remainingText.Length - index);

                                // We ran out of space, be sure to account for wrapping across the space bar;
                                // find the last space we can grab off the end, to preserve whole words.
                                var lastSpaceIndex = tmpLine.LastIndexOf(' ');
                                if (lastSpaceIndex > -1)
                                {
                                    // If we actually found one, go to the next character after it.
                                    index = lastSpaceIndex + 1;
                                    // The space itself is left out of the line, and index skips
                                    // past it so the next line does not start with it.
                                    tmpLine = remainingText.Remove(lastSpaceIndex);
                                }
                                else
                                {
                                    // No space found, we still went over so let's cut off the rest of the word;
                                    // a character wider than the bounds still takes a line of its own.
                                    index = Math.Max(index - 1, 1);
                                    tmpLine = remainingText.Remove(index);
                                }
                            }

                            // Each line's height is measured on its own and added to the total.
                            totalHeight += (int)font.MeasureString(tmpLine).Y;

                            if (totalHeight <= bounds.Height)
                            {
                                output.Add(tmpLine);
                                remainingText = remainingText.Remove(0, index);
                            }
                            else
                            {
                                // The first line always fits, since the whole text's height was
                                // checked, so output holds at least one line when this is reached.
                                if (!string.IsNullOrWhiteSpace(ellipsis))
                                {
                                    var lastValueInOutput = output[output.Count - 1];
                                    var finalString = string.Empty;
                                    // Removes one more character from the end on each pass until
                                    // the shortened line plus ellipsis fits the width.
                                    for (int i = 0; i < lastValueInOutput.Length - 1; i++)
                                    {
                                        finalString = lastValueInOutput.Remove(lastValueInOutput.Length - (i + 1)).Append(ellipsis);
                                        if (font.MeasureString(finalString).X <= bounds.Width)
                                        {
                                            break;
                                        }
                                    }

                                    // If nothing fits, the last try is kept: only the first
                                    // character plus ellipsis.
                                    output[output.Count - 1] = finalString;
                                }

                                // Text past the height limit is dropped.
                                remainingText = string.Empty;
                            }
                        } while (remainingText.Length > 0);
                    }
                    else
                    {
                        output.Add(text);
                    }
                }
            }

            return output;
        }

        #endregion
    }
}
