using System.Globalization;
using System.Windows.Input;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// What the hyperlink navigation mode of a document means for a click on a link, and the tooltip of a link.
    /// </summary>
    internal static class HyperlinkNavigationModeHelper
    {
        /// <summary>
        /// With CtrlClick a click follows the link only while Ctrl is held down.
        /// </summary>
        public static bool ShouldFireHyperlinkClick(HyperlinkNavigationMode mode)
        {
            if (mode == HyperlinkNavigationMode.CtrlClick)
            {
                return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            }

            return true;
        }

        /// <summary>
        /// The link's tooltip: the document's format string with the link's address in place of {0}.
        /// </summary>
        public static string GetHyperlinkUrl(Inline hyperlinkInline, string format)
        {
            return string.Format(CultureInfo.CurrentCulture, format, hyperlinkInline.HyperlinkURL);
        }
    }
}
