using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.TimeBar
{
    /// <summary>
    /// The panel of a time bar's content area (declared nowhere, written from the profiler's step time bar, which
    /// finds it above its own panel): its children lie over one another, each given the whole area.
    /// </summary>
    public class TimeBarContentPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            double width = 0, height = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);
                width = Math.Max(width, child.DesiredSize.Width);
                height = Math.Max(height, child.DesiredSize.Height);
            }
            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }
    }

    /// <summary>
    /// The panel of a time bar's period rows (declared nowhere, written from the profiler's step time bar, which
    /// finds it beside the content panel): its children stacked top to bottom, each as wide as the panel.
    /// </summary>
    public class TimeBarStackPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            double width = 0, height = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(availableSize.Width, double.PositiveInfinity));
                width = Math.Max(width, child.DesiredSize.Width);
                height += child.DesiredSize.Height;
            }
            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double top = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(new Rect(0, top, finalSize.Width, child.DesiredSize.Height));
                top += child.DesiredSize.Height;
            }
            return finalSize;
        }
    }
}
