/*
 * Base for vertical table border pieces: gives typed access to the associated
 * VerticalBorderGridItem and stacks the element at VerticalBorderZIndex, beneath horizontal and
 * cross borders.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders
{
    public class VerticalTableBorderUIElement : TableBorderUIElement
    {
        internal VerticalBorderGridItem AssociatedVerticalBorderGridItem
        {
            get
            {
                return (VerticalBorderGridItem)this.AssociatedBorderGridItem;
            }
        }

        public VerticalTableBorderUIElement()
        {
            Panel.SetZIndex(this, VerticalBorderZIndex);
        }
    }
}
