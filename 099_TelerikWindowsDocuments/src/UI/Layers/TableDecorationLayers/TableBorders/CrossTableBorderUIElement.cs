/*
 * Table border piece drawn where borders cross, stacked above vertical and horizontal borders
 * through CrossBorderZIndex. It exposes the associated grid item as a CrossBorderGridItem, plus
 * two flags that tell subclasses whether the element sits on the first or the last row box and
 * trigger a redraw when they change.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders
{
    public class CrossTableBorderUIElement : TableBorderUIElement
    {
        bool isOnFirstRowBox;
        bool isOnLastRowBox;

        internal CrossBorderGridItem AssociatedCrossBorderGridItem
        {
            get
            {
                // Throws InvalidCastException if the associated item is some other
                // BorderGridItemBase type.
                return (CrossBorderGridItem)this.AssociatedBorderGridItem;
            }
        }

        internal bool IsOnFirstRowBox
        {
            get
            {
                return this.isOnFirstRowBox;
            }
            set
            {
                // Assigning the current value again does nothing, so the redraw runs only on a
                // real change.
                if(value != this.isOnFirstRowBox)
                {
                    this.isOnFirstRowBox = value;
                    this.UpdateUIOverride();
                }
            }
        }

        internal bool IsOnLastRowBox
        {
            get
            {
                return this.isOnLastRowBox;
            }
            set
            {
                if(value != this.isOnLastRowBox)
                {
                    this.isOnLastRowBox = value;
                    this.UpdateUIOverride();
                }
            }
        }

        public CrossTableBorderUIElement()
        {
            Panel.SetZIndex(this, CrossBorderZIndex);
        }
    }
}
