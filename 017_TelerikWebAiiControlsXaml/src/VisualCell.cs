/*
 * Represents one spreadsheet cell by its row and column index and its place on the editor canvas.
 * It answers questions about the cell by comparing that place with elements in the editor's
 * layers: value text blocks, pattern and gradient fills, and the selection path and border. Create
 * reads the horizontal scale of the cell values layer and asks PositionOnCanvas to place the cell
 * from the left and top margin panels. It returns null when no position results. Bounds checks use
 * a tolerance of 5 for text, 2 for fills and 3 for selection.
 */
using System.Drawing;
using Point = System.Drawing.Point;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class VisualCell : ArtOfTest.WebAii.Silverlight.UI.Control, IVisualCell
    {
        #region Fields
        readonly int rowIndex;
        readonly int columnIndex;
        /// <summary>
        /// The position is fixed at creation, so scrolling or zooming afterwards does not move it.
        /// </summary>
        readonly PositionOnCanvas positionOnCanvas;
        readonly RadSpreadsheetEditor radSpreadsheetEditor;
        #endregion

        #region Properties
        public int RowIndex
        {
            get { return rowIndex; }
        }

        public int ColumnIndex
        {
            get { return columnIndex; }
        }

        public Point CellCenter
        {
            get { return positionOnCanvas.Center; }
        }

        public int Width
        {
            // The int cast drops any fraction of the canvas width; for example, 64.8 gives 64.
            get { return (int) positionOnCanvas.Width; }
        }

        public int Height
        {
            get { return (int)positionOnCanvas.Height; }
        }
        #endregion

        #region Ctor and factory method

        /// <summary>
        /// The constructor is private, so cells come only from Create, which can return null
        /// instead of a cell that has no position.
        /// </summary>
        VisualCell(int rowIndex, int columnIndex, RadSpreadsheetEditor radSpreadsheetEditor, PositionOnCanvas positionOnCanvas)
        {
            this.rowIndex = rowIndex;
            this.columnIndex = columnIndex;
            this.radSpreadsheetEditor = radSpreadsheetEditor;
            this.positionOnCanvas = positionOnCanvas;
        }

        public static VisualCell Create(int rowIndex, int columnIndex, RadSpreadsheetEditor radSpreadsheetEditor)
        {
            VisualCell visualCell = null;

            // The cast requires the values layer's RenderTransform to be a ScaleTransform. Only
            // the horizontal factor ScaleX is read and passed on.
            var scaleFactor = ((ScaleTransform)radSpreadsheetEditor.CellValuesLayer.RenderTransform).ScaleX;

            var positionOnCanvas = PositionOnCanvas.Create(rowIndex, columnIndex, radSpreadsheetEditor.LeftMarginsPanel,
                radSpreadsheetEditor.TopMarginsPanel, scaleFactor);

            // When PositionOnCanvas.Create yields null, no cell is built and Create returns null.
            if (positionOnCanvas != null)
                visualCell = new VisualCell(rowIndex, columnIndex, radSpreadsheetEditor, positionOnCanvas);
            return visualCell;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the editor, then scans every RadTextBlock in the cell values layer. Each
        /// block's canvas left, top, width and height are scaled by ScaleX, and the first block
        /// whose scaled bounds pass Contains with tolerance 5 is returned; otherwise the result is
        /// null. Example: at ScaleX 2, a block at canvas (10, 20) of size 30 by 8 is tested as
        /// 20,40 to 80,56.
        /// </summary>
        public ITextBlock GetValueTextBlock()
        {
            radSpreadsheetEditor.Refresh();
            // The scale is read again after the refresh rather than reused from Create.
            var scaleFactor = ((ScaleTransform)radSpreadsheetEditor.CellValuesLayer.RenderTransform).ScaleX;

            var textBlocksInCanvas = radSpreadsheetEditor.CellValuesLayer.Find.AllByType("RadTextBlock");
            foreach (FrameworkElement child in textBlocksInCanvas)
            {
                var spreadSheetTextBlock = child.CastAs<SpreadsheetTextBlock>();

                if (positionOnCanvas.Contains(spreadSheetTextBlock.CanvasLeft * scaleFactor, 
                    spreadSheetTextBlock.CanvasTop * scaleFactor, 
                    spreadSheetTextBlock.CanvasLeft * scaleFactor + spreadSheetTextBlock.ActualWidth * scaleFactor,
                    spreadSheetTextBlock.CanvasTop * scaleFactor + spreadSheetTextBlock.ActualHeight * scaleFactor, 5))
                    return spreadSheetTextBlock.TextBlock;
            }
            return null;
        }

        /// <summary>
        /// Casts each PatternFillControl's first child to a Canvas and reads its Clip as a
        /// GeometryGroup. The canvas is returned when any clip geometry's bounds pass Contains with
        /// tolerance 2. Unlike GetValueTextBlock, these bounds are compared without scaling.
        /// </summary>
        public IFrameworkElement GetPatternFillRadCanvas()
        {
            var patternFillControls = radSpreadsheetEditor.CellFillLayer.Find.AllByType("PatternFillControl");

            foreach (FrameworkElement patternFill in patternFillControls)
            {
                var patternFillContainer = patternFill.Children[0].CastAs<Canvas>();

                var canvasGeomentry = (patternFillContainer.Clip as GeometryGroup);
                foreach (var geometry in canvasGeomentry.Children)
                {
                    if (positionOnCanvas.Contains(geometry.Bounds.Left, geometry.Bounds.Top, geometry.Bounds.Right,
                       geometry.Bounds.Bottom, 2))
                        return patternFillContainer;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes each GradientFillControl's margin left and top plus its actual width and height as
        /// its bounds. When those bounds pass Contains with tolerance 2, the control's first child
        /// is returned as a SpreadsheetCanvas; otherwise the result is null.
        /// </summary>
        public IFrameworkElement GetGradientFillRadCanvas()
        {
            var gradientFillControls = radSpreadsheetEditor.CellFillLayer.Find.AllByType("GradientFillControl");

            foreach (FrameworkElement gradientFill in gradientFillControls)
            {
                var gradientFillContainer = gradientFill.Children[0].CastAs<SpreadsheetCanvas>();

                if (positionOnCanvas.Contains(gradientFill.Margin.Left, gradientFill.Margin.Top,
                    gradientFill.Margin.Left + gradientFill.ActualWidth, gradientFill.Margin.Top + gradientFill.ActualHeight, 2))
                {
                   return gradientFillContainer;
                 }
             }
            return null;
         }

        /// <summary>
        /// A cell counts as selected when it lies on the selection path or inside the selection
        /// border.
        /// </summary>
        public bool IsSelected()
        {
            return IsCellSelectedAndNotActive() || IsCellInSelectionBorder();
        }

        /// <summary>
        /// Active means inside the selection border but not on the selection path. Example: path
        /// and border both hit gives selected but not active; border only gives selected and
        /// active; neither gives neither.
        /// </summary>
        public bool IsActive()
        {
            return !IsCellSelectedAndNotActive() && IsCellInSelectionBorder();
        }

        /// <summary>
        /// Walks every figure and segment of the selection layer's Path geometry, casting each
        /// segment to PolyLineSegment. Points 0 and 2 are passed as the corner pairs of a
        /// rectangle. The result is true as soon as IsInElement accepts one of them with tolerance
        /// 3.
        /// </summary>
        bool IsCellSelectedAndNotActive()
        {
            var selectionPath = radSpreadsheetEditor.SelectionLayer.Find.ByType<Path>();
            var data = selectionPath.Data as PathGeometry;
            foreach (var path in data.Figures)
            {
                foreach (var segment in path.Segments)
                {
                    var polyLineSegment = ((PolyLineSegment)segment);
                    if (positionOnCanvas.IsInElement(polyLineSegment.Points[0].X, polyLineSegment.Points[0].Y,
                        polyLineSegment.Points[2].X, polyLineSegment.Points[2].Y, 3))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The single Border in the selection layer supplies the rectangle: its canvas left and top
        /// plus its actual width and height, checked with IsInElement at tolerance 3.
        /// </summary>
        bool IsCellInSelectionBorder()
        {
            var border = radSpreadsheetEditor.SelectionLayer.Find.ByType<Border>().CastAs<SpreadsheetBorder>();
            if (positionOnCanvas.IsInElement(border.CanvasLeft, border.CanvasTop,
                border.CanvasLeft + border.ActualWidth, border.CanvasTop + border.ActualHeight, 3))
                return true;

            return false;
        }

        #endregion
    }
}
