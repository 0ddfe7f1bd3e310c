using System;
using System.Windows.Media;

namespace Telerik.Windows.Documents
{
    /// <summary>
    /// Colour mixing for the decorations: a colour halfway to white, a lighter colour of the same hue, the mean of two
    /// colours.
    /// </summary>
    internal static class ColorExtensions
    {
        /// <summary>
        /// The colour halfway between this one and white.
        /// </summary>
        public static Color Lighter(this Color color)
        {
            return Color.FromArgb(color.A, (byte)((color.R + 255) / 2), (byte)((color.G + 255) / 2), (byte)((color.B + 255) / 2));
        }

        /// <summary>
        /// The same hue and saturation at a lightness of 85%, light enough to lie behind text.
        /// </summary>
        public static Color LighterUsingHsl(this Color color)
        {
            double r = color.R / 255.0, g = color.G / 255.0, b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
            double lightness = (max + min) / 2;
            double hue = 0, saturation = 0;
            if (max != min)
            {
                double delta = max - min;
                saturation = lightness > 0.5 ? delta / (2 - max - min) : delta / (max + min);
                if (max == r)
                {
                    hue = ((g - b) / delta) + (g < b ? 6 : 0);
                }
                else if (max == g)
                {
                    hue = ((b - r) / delta) + 2;
                }
                else
                {
                    hue = ((r - g) / delta) + 4;
                }

                hue /= 6;
            }

            return FromHsl(color.A, hue, saturation, 0.85);
        }

        /// <summary>
        /// The mean of the two colours, channel by channel.
        /// </summary>
        public static Color BlendWith(this Color color, Color other)
        {
            return Color.FromArgb((byte)((color.A + other.A) / 2), (byte)((color.R + other.R) / 2), (byte)((color.G + other.G) / 2), (byte)((color.B + other.B) / 2));
        }

        private static Color FromHsl(byte alpha, double hue, double saturation, double lightness)
        {
            if (saturation == 0)
            {
                byte gray = (byte)Math.Round(lightness * 255);
                return Color.FromArgb(alpha, gray, gray, gray);
            }

            double q = lightness < 0.5 ? lightness * (1 + saturation) : lightness + saturation - (lightness * saturation);
            double p = (2 * lightness) - q;
            return Color.FromArgb(alpha, ToByte(p, q, hue + (1.0 / 3)), ToByte(p, q, hue), ToByte(p, q, hue - (1.0 / 3)));
        }

        private static byte ToByte(double p, double q, double t)
        {
            if (t < 0)
            {
                t += 1;
            }

            if (t > 1)
            {
                t -= 1;
            }

            double value;
            if (t < 1.0 / 6)
            {
                value = p + ((q - p) * 6 * t);
            }
            else if (t < 0.5)
            {
                value = q;
            }
            else if (t < 2.0 / 3)
            {
                value = p + ((q - p) * ((2.0 / 3) - t) * 6);
            }
            else
            {
                value = p;
            }

            return (byte)Math.Round(value * 255);
        }
    }
}
