/*
 * Sets a visual's Canvas Left and Top attached values to x and y, placing its top-left corner.
 */
namespace Telerik.Windows.Controls.HeatMap
{
    using System.Windows;
    using System.Windows.Controls;

    internal static class VisualsRendererHelper
    {
        internal static void UpdateLayouSlot(UIElement visual, double x, double y)
        {
            Canvas.SetLeft(visual, x);
            Canvas.SetTop(visual, y);
        }
    }
}
