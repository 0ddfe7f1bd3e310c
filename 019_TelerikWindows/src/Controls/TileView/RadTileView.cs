using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A panel of tiles, each a RadTileViewItem with a header and content, laid out side by side.
    /// </summary>
    public class RadTileView : ItemsControl
    {
        private static readonly ItemsPanelTemplate DefaultItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(UniformGrid)));

        static RadTileView()
        {
            ItemsPanelProperty.OverrideMetadata(typeof(RadTileView), new FrameworkPropertyMetadata(DefaultItemsPanel));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTileViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTileViewItem;
        }
    }

    /// <summary>
    /// A tile: a header above its content; it also stands on its own in a layout.
    /// </summary>
    public class RadTileViewItem : HeaderedContentControl
    {
    }
}
