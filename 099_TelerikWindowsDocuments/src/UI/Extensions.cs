using System;
using System.Windows;
using System.Windows.Media;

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

        /// <summary>
        /// The transform from the element to another visual; the identity when they share no visual tree (WPF
        /// throws then), e.g. while a page is not yet shown.
        /// </summary>
        internal static GeneralTransform TransformToVisualSafe(this Visual element, Visual visual)
        {
            try
            {
                return element.TransformToVisual(visual);
            }
            catch (InvalidOperationException)
            {
                return Transform.Identity;
            }
        }
    }
}
