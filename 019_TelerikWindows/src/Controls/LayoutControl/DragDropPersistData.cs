/*
 * Holds an item together with the alignment and size recorded for it during a drag-and-drop in the
 * layout control. Each field is set once by a constructor and exposed only through read-only
 * properties. Each constructor takes these values from a different source: the drop target, the
 * dragged element adjusted for the dock side, or explicit alignments with no size.
 */
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    internal class DragDropPersistData
    {
        private object item;
        private HorizontalAlignment horizontalAlignment;
        private VerticalAlignment verticalAlignment;
        private double width;
        private double height;

        /// <summary>
        /// Copies both alignments and the drop target's explicit Width and Height, which are NaN
        /// when the target has no fixed size.
        /// </summary>
        internal DragDropPersistData(object item, FrameworkElement dropLayoutElementTarget)
        {
            this.item = item;
            this.width = dropLayoutElementTarget.Width;
            this.height = dropLayoutElementTarget.Height;
            this.horizontalAlignment = dropLayoutElementTarget.HorizontalAlignment;
            this.verticalAlignment = dropLayoutElementTarget.VerticalAlignment;
        }

        /// <summary>
        /// Size comes from the dragged element, and alignments come from the drop target; only the
        /// alignment along the dock axis can be changed.
        /// </summary>
        internal DragDropPersistData(object item, LayoutControlDock dock, FrameworkElement draggedLayoutElement, FrameworkElement dropLayoutElementTarget)
        {
            this.item = item;
            this.width = draggedLayoutElement.Width;
            this.height = draggedLayoutElement.Height;

            if (dock == LayoutControlDock.Top || dock == LayoutControlDock.Bottom)
            {
                this.horizontalAlignment = dropLayoutElementTarget.HorizontalAlignment;
                // For Top or Bottom docking, a Stretch vertical alignment becomes Center when the
                // dragged element has a fixed height. For example, target Stretch with Height 40
                // gives Center, while Height NaN keeps Stretch.
                bool stretchedAndFixedSize = dropLayoutElementTarget.VerticalAlignment == System.Windows.VerticalAlignment.Stretch && !double.IsNaN(this.height);
                this.verticalAlignment = stretchedAndFixedSize ? VerticalAlignment.Center : dropLayoutElementTarget.VerticalAlignment;
            }
            else
            {
                // Any dock value other than Top or Bottom copies the vertical alignment and
                // applies the same Stretch-to-Center rule to the horizontal alignment, using the
                // width.
                this.verticalAlignment = dropLayoutElementTarget.VerticalAlignment;

                bool stretchedAndFixedSize = dropLayoutElementTarget.HorizontalAlignment == HorizontalAlignment.Stretch && !double.IsNaN(this.width);
                this.horizontalAlignment = stretchedAndFixedSize ? HorizontalAlignment.Center : dropLayoutElementTarget.HorizontalAlignment;
            }
        }

        internal DragDropPersistData(object item, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            this.item = item;
            // NaN is WPF's value for an unset Width or Height, so this constructor carries
            // alignments without any size.
            this.width = double.NaN;
            this.height = double.NaN;
            
            this.horizontalAlignment = horizontalAlignment;
            this.verticalAlignment = verticalAlignment;
        }

        public object Item
        {
            get
            {
                return this.item;
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
        }

        public double Width
        {
            get
            {
                return this.width;
            }
        }

        public double Height
        {
            get
            {
                return this.height;
            }
        }
    }
}
