using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.Scopes;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Static helpers for the hit-testable attached property and for mapping mouse positions to
    /// screen coordinates.
    /// </summary>
    public static class WindowHost
    {
        /// <summary>
        /// This dependency property is the same as <see cref="UIElement.IsHitTestVisibleProperty"/> except that it doesn't prevent
        /// focus from going to the element.
        /// </summary>
        public static readonly DependencyProperty HitTestableProperty =
            DependencyProperty.RegisterAttached("HitTestable", typeof(bool), typeof(WindowHost),
                new PropertyMetadata(false));

        /// <summary>
        /// Any ButtonBase always reports true whatever the attached value holds, so setting false
        /// on a button has no effect on this getter.
        /// </summary>
        public static bool GetHitTestable(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            return element is ButtonBase || (bool)element.GetValue(HitTestableProperty);
        }

        public static void SetHitTestable(DependencyObject element, bool hitTestVisible)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            element.SetValue(HitTestableProperty, hitTestVisible);
        }

        /// <summary>
        /// Gets the relative screen coordinates from a <see cref="Input.MouseEventArgs"/>.
        /// </summary>
        /// <param name="target">The visual that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        /// <returns>The relative screen coordinates.</returns>
        public static Point GetGlobalMousePosition(this UIElement target, MouseEventArgs e)
        {
            // With full trust, PointToScreen gives true screen coordinates; otherwise the point is
            // mapped through the transform to the screen root instead.
            if (ApplicationHelper.IsFullTrust)
            {
                return target.PointToScreen(e.GetPosition(target));
            }

            return target.TransformToScreenRoot().Transform(e.GetPosition(target));
        }
    }
}
