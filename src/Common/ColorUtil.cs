/*
 * Colour maths on System.Drawing colours: a weighted root-mean-square brightness and a linear
 * blend between two colours chosen by a 0–255 level.
 */
using System.Drawing;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace BlitzenPreview.Common
{
    public static class ColorUtil
    {
        /// <summary>
        /// Get the perceived brightness of the color.
        /// Green is 0.587, Red is 0.299, and blue is 0.114
        /// System.Math is used to extend the 2.0 power of ther R G B values
        /// Perceived brightness corrects for the brighting processing done by human eyes
        /// </summary>
        /// <param name="c">The color</param>
        /// <returns>The brightness 0-255</returns>
        public static int PerceivedBrightness(Color c)
        {
            // The weights sum to one, so greys map to about their own value; pure red (255,0,0)
            // gives sqrt(19442.475), about 139.4, truncated to 139.
            return (int)System.Math.Sqrt(
                c.R * c.R * .299 +
                c.G * c.G * .587 +
                c.B * c.B * .114);
        }

        /// <summary>
        /// get the color in a gradient between the startColor and endColor
        /// The level maps to a point in between the range of startColor and endColor
        /// </summary>
        /// <param name="startColor"></param>
        /// <param name="endColor"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static Color GetGradientColor(Color startColor, Color endColor, int level)
        {
            // Level 0 gives startColor and 255 gives endColor; a level outside 0–255 can push a
            // channel outside 0–255, which Color.FromArgb rejects with ArgumentException.
            float remapedValue = level / 255f;

            // Each channel is truncated, so black to (200,100,0) at level 128 uses a fraction of
            // about 0.502 and gives (100,50,0); the three-argument FromArgb sets alpha to 255, so
            // input alpha is dropped.
            return Color.FromArgb(
                (int)((endColor.R - startColor.R) * remapedValue + startColor.R),
                (int)((endColor.G - startColor.G) * remapedValue + startColor.G),
                (int)((endColor.B - startColor.B) * remapedValue + startColor.B));
        }
    }
}
