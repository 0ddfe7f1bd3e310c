/*
 * Supplies brushes: a transparent SolidColorBrush created on first use and shared by every caller,
 * and FromKnownColor, which looks up a public property of Colors by name through reflection and
 * wraps its value in a new brush.
 */
using System.Windows.Media;
using System.Reflection;

namespace Telerik.Windows.Media
{
    static class Brushes
    {
        #region Static Fields

        private static Color defaultColor = System.Windows.Media.Colors.Black;
        private static SolidColorBrush transparentBrush;

        #endregion Static Fields

        #region Public Properties

        public static SolidColorBrush Transparent
        {
            get
            {
                // Built on first access and reused afterwards, so callers share one instance.
                if (transparentBrush == null)
                {
                    transparentBrush = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                }
                return transparentBrush;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public static SolidColorBrush FromKnownColor(string colorName)
        {
            PropertyInfo pi = typeof(System.Windows.Media.Colors).GetProperty(colorName);

            // An unknown name, including one with the wrong casing, falls back to a black brush,
            // because GetProperty matches names case-sensitively by default.
            if (pi == null)
            {
                return new SolidColorBrush(defaultColor);
            }

            Color c = (Color)pi.GetValue(pi, null);

            return new SolidColorBrush(c);
        }

        #endregion Public Methods
    }
}
