/*
 * Positions label visuals on a Canvas through the attached Left and Top properties. The
 * ContentPresenter overload also sizes the presenter to the layout slot's width and height.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{    
    internal static class VisualsRendererHelper
    {
        internal static void UpdateLayouSlot(UIElement visual, double x, double y)
        {
            Canvas.SetLeft(visual, x);
            Canvas.SetTop(visual, y);
        }

        internal static void UpdateLayouSlot(ContentPresenter visual, RadRect layouSlot)
        {
            UpdateLayouSlot(visual, layouSlot.X, layouSlot.Y);

            visual.Width = layouSlot.Width;
            visual.Height = layouSlot.Height;
        }
    }
}
