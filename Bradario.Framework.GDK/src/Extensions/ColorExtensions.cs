/*
 * Derives colors from a color's RGB channels; results are opaque because the three-channel
 * constructor sets full alpha.
 */
using Microsoft.Xna.Framework;
using System;

namespace Bradario.Framework.GDK.Extensions
{
    public static class ColorExtensions
    {
        #region Static Methods

        public static Color GetFadedColor(this Color input)
        {
            float brightenMultiplier = 0f;

            // Darker colors are brightened by half and the rest halved: (100, 50, 50) sums to 200,
            // below the threshold, giving about (150, 75, 75), while (200, 200, 200) gives about
            // (100, 100, 100). Channels over 255 are clamped.
            if(input.R + input.G + input.B < Constants.DarknessThreshold)
            {
                brightenMultiplier = 1.5f;
            }
            else
            {
                brightenMultiplier = .5f;
            }

            var r = input.R / 255f * brightenMultiplier;
            var g = input.G / 255f * brightenMultiplier;
            var b = input.B / 255f * brightenMultiplier;
            var result = new Color(r, g, b);

            return result;
        }

        public static Color Invert(this Color input)
        {
            // Equals 255 minus each channel, so (10, 200, 255) becomes (245, 55, 0).
            var r = Math.Abs(input.R - 255);
            var g = Math.Abs(input.G - 255);
            var b = Math.Abs(input.B - 255);
            var result = new Color(r, g, b);

            return result;
        }

        #endregion

        #region Inner Classes

        private static class Constants
        {
            public const int DarknessThreshold = 382;
        }

        #endregion
    }
}
