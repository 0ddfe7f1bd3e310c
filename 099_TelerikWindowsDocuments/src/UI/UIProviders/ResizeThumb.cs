using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// The drag handle on a table's column or row border (TableColumnBordersResizeUIProvider,
    /// TableRowBordersResizeUIProvider): an invisible thumb, hit-testable over its whole area, carrying what a drag
    /// needs: the cell it belongs to, which border of it, the position the drag started from and has reached, the
    /// movement so far, the bounds it may move within, and the widths of the columns on its two sides. Thumbs come
    /// from the layer's object pool, so the providers set every value when they take one.
    /// </summary>
    public class ResizeThumb : Thumb
    {
        private static readonly ControlTemplate TransparentTemplate = CreateTransparentTemplate();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeThumb"/> class.
        /// </summary>
        public ResizeThumb()
        {
            this.Template = TransparentTemplate;
            this.Focusable = false;
            this.IsTabStop = false;
        }

        /// <summary>
        /// The cell whose border the thumb is on (a row's thumb keeps the row's first cell).
        /// </summary>
        public TableCellLayoutBox CellBox { get; set; }

        /// <summary>
        /// Whether the thumb is on the left border of its cell (only the first cell of a row has one); otherwise on
        /// its right (or, for a row, bottom) border.
        /// </summary>
        public bool IsLeftBorder { get; set; }

        /// <summary>
        /// The cursor over the thumb (SizeWE on a column border, SizeNS on a row border, Arrow when released).
        /// </summary>
        public Cursor CursorType
        {
            get
            {
                return this.Cursor;
            }

            set
            {
                this.Cursor = value;
            }
        }

        /// <summary>
        /// The canvas position (left for a column border, top for a row border) the drag started from.
        /// </summary>
        public double StartDragValue { get; set; }

        /// <summary>
        /// The canvas position the drag has reached.
        /// </summary>
        public double ResizeThumbDrag { get; set; }

        /// <summary>
        /// The movement of the drag so far.
        /// </summary>
        public double AccumulatedDelta { get; set; }

        /// <summary>
        /// The lowest canvas left a column border may be dragged to.
        /// </summary>
        public double MinCanvasLeft { get; set; }

        /// <summary>
        /// The highest canvas left a column border may be dragged to.
        /// </summary>
        public double MaxCanvasLeft { get; set; }

        /// <summary>
        /// The lowest canvas top a row border may be dragged to (the row's top).
        /// </summary>
        public double MinCanvasTop { get; set; }

        /// <summary>
        /// The grid index of the column left of the border.
        /// </summary>
        public int LeftColumnIndex { get; set; }

        /// <summary>
        /// The width of the column left of the border when the drag started.
        /// </summary>
        public float LeftColumnWidth { get; set; }

        /// <summary>
        /// The width of the column right of the border when the drag started (0 when there is none).
        /// </summary>
        public float RightColumnWidth { get; set; }

        private static ControlTemplate CreateTransparentTemplate()
        {
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);

            ControlTemplate template = new ControlTemplate(typeof(ResizeThumb));
            template.VisualTree = border;
            template.Seal();

            return template;
        }
    }
}
