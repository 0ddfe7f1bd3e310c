using System.Windows;

namespace Telerik.Windows.Documents.UI
{
    static class Extensions
    {
        /// <summary>
        /// Wraps the property as a method, so callers can use a method call instead.
        /// </summary>
        internal static bool IsKeyboardFocusWithin(this UIElement element)
        {
            return element.IsKeyboardFocusWithin;
        }
    }
}
