using System;

using System.Text;
using System.Drawing;
using System.Globalization;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents style definition.
    /// </summary>
    public class HtmlStyle
    {
        /// <summary>
        /// Name and value are trimmed once at construction and never change, which lets the parsed
        /// results below be cached.
        /// </summary>
        string _name;
        string _value;

        /// <summary>
        /// int.MaxValue marks "not yet parsed"; ToInt never produces it, since it falls back to -1.
        /// </summary>
        int _cachedIntValue = int.MaxValue;
        /// <summary>
        /// Empty marks "not yet parsed". A value that fails to parse is cached as Empty too, so it
        /// is re-parsed on every call.
        /// </summary>
        Color _cachedColor = Color.Empty;

        /// <summary>
        /// A null name or value throws at Trim.
        /// </summary>
        public HtmlStyle(string name, string value)
        {
            _name = name.Trim();
            _value = value.Trim();
        }

        /// <summary>
        /// The name of the style.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The Style value
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Converts the style to a Color object. If the value of this style do not
        /// represent a color, then Color.Empty is returned.
        /// </summary>
        /// <returns></returns>
        public Color ToColor()
        {
            if (_cachedColor != Color.Empty)
            {
                return _cachedColor;
            }

            if (string.IsNullOrEmpty(_value))
                return Color.Empty;

            Color color;

            try
            {
                string sValue = _value.ToLower(CultureInfo.InvariantCulture);

                // Values are lowercased first; ColorTranslator handles the hex forms shown and
                // colour names.
                if (sValue[0].Equals('#')) // This is 'html' value of the form #A656E2 #EE2 etc
                {
                    color = System.Drawing.ColorTranslator.FromHtml(sValue);
                }
                else if (sValue.StartsWith("rgb"))
                {
                    // Substring(4) skips "rgb(". An "rgba(" value leaves "(" on the red part,
                    // which fails to convert and gives Empty. A missing part throws and also gives
                    // Empty.
                    string[] val = sValue.Substring(4).TrimEnd(')').Split(',');
                    int r = Convert.ToInt32(val[0].Trim());
                    int g = Convert.ToInt32(val[1].Trim());
                    int b = Convert.ToInt32(val[2].Trim());

                    // A part above 255 makes FromArgb throw, which also ends as Empty.
                    color = System.Drawing.Color.FromArgb(r, g, b);
                }
                else // Named color like "red" "blue":
                {
                    color = System.Drawing.ColorTranslator.FromHtml(sValue);
                }
            }
            catch
            {
                color = Color.Empty;
            }

            _cachedColor = color;
            return color;
        }

        /// <summary>
        /// Converts the style to a number. If the value of the style is a number like
        /// 5px or 27%, the returned value will be 5 or 27. Returns -1 if the understand
        /// value could not be determined, or no value exists.
        /// </summary>
        /// <returns></returns>
        public int ToInt()
        {
            if (_cachedIntValue != int.MaxValue)
            {
                return _cachedIntValue;
            }

            int size = -1;

            StringBuilder builder = new StringBuilder();
            // Keeps only digit characters and drops the rest, so "5px" gives 5, "-5px" gives 5,
            // "1.5em" gives 15, and "10px 20px" gives 1020.
            for (int i = 0; i < _value.Length; i++)
            {
                if (Char.IsNumber(_value, i))
                {
                    builder.Append(_value[i]);
                }
            }

            string s = builder.ToString();
            int number;
            // A digit string too long for int fails TryParse and leaves -1.
            if (!string.IsNullOrEmpty(s) && int.TryParse(s, out number))
            {
                size = number;
            }

            _cachedIntValue = size;
            return size;
        }

        /// <summary>
        /// Determiens if the current style can be thought of as a color value.
        /// </summary>
        /// <returns></returns>
        public bool IsColor()
        {
            // A parsed named colour is not equal to Color.Empty even where the RGB values match,
            // so only a failed parse returns false.
            return this.ToColor() != Color.Empty;
        }

        /// <summary>
        /// Determines if the current style value represents a number.
        /// </summary>
        /// <returns></returns>
        public bool IsInt()
        {
            return this.ToInt() != -1;
        }

        /// <summary>
        /// Determines of 2 color instances have equal R,G, and B values.
        /// </summary>
        /// <param name="colorA"></param>
        /// <param name="colorB"></param>
        /// <returns></returns>
        public static bool IsSameColor(Color colorA, Color colorB)
        {
            // Alpha is ignored, so a transparent colour matches an opaque one with the same RGB.
            return
                colorA.R.Equals(colorB.R) &&
                colorA.B.Equals(colorB.B) &&
                colorA.G.Equals(colorB.G);
        }

        /// <summary>
        /// Converts a color RGB to an Html hex value (#FFFFFF)
        /// </summary>
        public static string ToHtmlColor(Color color)
        {
            // Always six uppercase hex digits, with alpha dropped; R=255, G=10, B=0 gives
            // "#FF0A00".
            return "#" + color.R.ToString("X2") +
                color.G.ToString("X2") +
                color.B.ToString("X2");
        }
    }
}
