using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The scrolling settings that the schedule view shares (through AddOwner): deferred
    /// scrolling, scroll bar visibilities, the drag scroll step and the area near the edges where
    /// dragging scrolls.
    /// </summary>
    public abstract class ScrollingSettingsBase : DependencyObject
    {
        public static readonly DependencyProperty IsDeferredScrollingEnabledProperty = DependencyProperty.Register("IsDeferredScrollingEnabled", typeof(bool), typeof(ScrollingSettingsBase), new PropertyMetadata(false));

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollingSettingsBase), new PropertyMetadata(ScrollBarVisibility.Auto));

        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollingSettingsBase), new PropertyMetadata(ScrollBarVisibility.Auto));

        public static readonly DependencyProperty ScrollStepProperty = DependencyProperty.Register("ScrollStep", typeof(double), typeof(ScrollingSettingsBase), new PropertyMetadata(0d));

        public static readonly DependencyProperty ScrollAreaPaddingProperty = DependencyProperty.Register("ScrollAreaPadding", typeof(Thickness), typeof(ScrollingSettingsBase), new PropertyMetadata(default(Thickness)));
    }
}
