/*
 * Base user control for the pieces of a table border. Assigning a different grid item to
 * AssociatedBorderGridItem calls UpdateUIOverride, which subclasses override to redraw. UpdateSize
 * writes Width and Height directly, and subclasses enlarge the values before calling it.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders
{
    public class TableBorderUIElement : UserControl
    {
        /// <summary>
        /// Higher Z-index values draw on top, so crosses (2000) cover horizontal borders (1000),
        /// which cover vertical borders (0).
        /// </summary>
        public static readonly int VerticalBorderZIndex = 0;
        public static readonly int HorizontalBorderZIndex = 1000;
        public static readonly int CrossBorderZIndex = 2000;

        BorderGridItemBase associatedBorderGridItem;

        internal BorderGridItemBase AssociatedBorderGridItem
        {
            get
            {
                return this.associatedBorderGridItem;
            }
            set
            {
                // Reassigning the same item skips the redraw.
                if (value != this.associatedBorderGridItem)
                {
                    this.associatedBorderGridItem = value;
                    this.UpdateUIOverride();
                }
            }
        }

        public bool IsValid
        {
            get;
            set;
        }

        protected virtual void UpdateUIOverride()
        {
        }

        public virtual void UpdateSize(float width, float height)
        {
            this.Width = width;
            this.Height = height;
        }
    }
}
