/*
 * Base for horizontal table border pieces: gives typed access to the associated
 * HorizontalBorderGridItem and stacks the element at HorizontalBorderZIndex, above vertical
 * borders and below crosses.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders
{
    public class HorizontalTableBorderUIElement : TableBorderUIElement
    {
        internal HorizontalBorderGridItem AssociatedHorizontalBorderGridItem
        {
            get
            {
                // Throws InvalidCastException if some other item type is associated.
                return (HorizontalBorderGridItem)this.AssociatedBorderGridItem;
            }
        }

        public HorizontalTableBorderUIElement()
        {
            Panel.SetZIndex(this, HorizontalBorderZIndex);
        }
    }
}
