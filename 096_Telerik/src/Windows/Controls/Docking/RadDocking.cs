using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The docking area of a window (declared nowhere, written from the IDE's callers): it holds the window's panes.
    /// </summary>
    public class RadDocking : ItemsControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadPane;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadPane();
        }
    }

    /// <summary>
    /// A pane of the docking area: a header and its content; a pane that is not pinned hides at the window's edge
    /// until it is brought into view.
    /// </summary>
    public class RadPane : HeaderedContentControl
    {
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.Register("IsPinned", typeof(bool), typeof(RadPane), new PropertyMetadata(true));

        public bool IsPinned
        {
            get { return (bool)GetValue(IsPinnedProperty); }
            set { SetValue(IsPinnedProperty, value); }
        }
    }
}
