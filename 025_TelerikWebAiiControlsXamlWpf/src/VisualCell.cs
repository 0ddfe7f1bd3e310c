/*
 * Represents one spreadsheet cell by its row and column index and its computed position on the
 * editor canvas. It finds the editor's visual parts that fall on that position. Create reads the
 * current zoom from the scale button's caption, asks PositionOnCanvas for the cell's bounds, and
 * returns null when none can be computed. The lookup methods scan the editor's value, fill and
 * selection layers and test each element's canvas bounds against the stored position. That
 * position is fixed at creation, so a later scroll or zoom change needs a new VisualCell.
 */
using System;
using System.Drawing;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Button = ArtOfTest.WebAii.Controls.Xaml.Wpf.Button;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Point = System.Drawing.Point;
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class VisualCell : Control, IVisualCell
    {       
        private readonly int rowIndex;
        private readonly int columnIndex;
        /// <summary>
        /// Bounds are computed once in Create with the zoom at that moment, and every hit test
        /// compares against them.
        /// </summary>
        private readonly PositionOnCanvas positionOnCanvas;
        private readonly RadSpreadsheetEditor radSpreadsheetEditor;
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
            get { return positionOnCanvas.Center;}
        } 

        public int Width
        {
            // The cast truncates, so a width of 64.8 becomes 64.
            get { return (int)positionOnCanvas.Width; }
        }

        public int Height
        {
            get { return (int)positionOnCanvas.Height; }
        }

        /// <summary>
        /// Private, so instances come only from Create, which can decline to build one.
        /// </summary>
        private VisualCell(int rowIndex, int columnIndex,RadSpreadsheetEditor radSpreadsheetEditor,PositionOnCanvas positionOnCanvas) 
        {
           this.rowIndex = rowIndex;
           this.columnIndex = columnIndex;
           this.radSpreadsheetEditor = radSpreadsheetEditor;
           this.positionOnCanvas = positionOnCanvas;
        }

        public static VisualCell Create(int rowIndex, int columnIndex,RadSpreadsheetEditor radSpreadsheetEditor)
        {
            VisualCell visualCell = null;
            
            double scale;
            try
            {
                // The zoom is taken from the scale button's text: "150%" gives 150 × 0.01 = 1.5.
                // Any failure, such as a missing element or text that Int32.Parse rejects like
                // "87.5", falls back to 1.
                scale = Int32.Parse(radSpreadsheetEditor.Application.Find.ByName("PART_ShowCustomScaleDialogButton").Find.ByType<TextBlock>().Text.Replace("%", "")) * 0.01;
              

            }
            catch
            {
                scale = 1d;
            }


            var position = PositionOnCanvas.Create(rowIndex, columnIndex, radSpreadsheetEditor.LeftMarginsPanel,
                radSpreadsheetEditor.TopMarginsPanel, scale);

            // PositionOnCanvas.Create can yield null, in which case no cell is built and null is
            // returned.
            if (position!=null)
            {
                 visualCell = new VisualCell(rowIndex,columnIndex,radSpreadsheetEditor, position);
            }

            return visualCell;
        }

        public ITextBlock GetValueTextBlock()
        {
            // Text block canvas coordinates are multiplied by the current zoom, so the editor is
            // refreshed and the zoom is read again instead of being reused from Create.
            radSpreadsheetEditor.Refresh();
            double scale;
            try
            {
                scale = Int32.Parse(radSpreadsheetEditor.Application.Find.ByName("PART_ShowCustomScaleDialogButton").Find.ByType<TextBlock>().Text.Replace("%", "")) * 0.01;
            }
            catch
            {
                scale = 1d;
            }
            foreach (FrameworkElement frameworkElement in radSpreadsheetEditor.CellValuesLayer.Find.AllByType("RadTextBlock"))
            {
            
                SpreadsheetTextBlock txtBlock = frameworkElement.CastAs<SpreadsheetTextBlock>();
                // Scales each text block's edges; for example, CanvasLeft 40 and ActualWidth 20 at
                // zoom 1.5 span 60 to 90. Returns the first block that Contains accepts with 5 as
                // its last argument.
                if (positionOnCanvas.Contains(txtBlock.CanvasLeft * scale, txtBlock.CanvasTop * scale,
                    txtBlock.CanvasLeft * scale + txtBlock.ActualWidth * scale,
                    txtBlock.CanvasTop * scale + txtBlock.ActualHeight * scale,
                    5))
                {
                    return txtBlock.TextBlock;
                }
            }

            return null;
        }

        public IFrameworkElement GetPatternFillRadCanvas()
        {
            return null;
        }

        public IFrameworkElement GetGradientFillRadCanvas()
        {
            // Gradient fills use their Margin offsets and actual size unscaled, with 2 as the
            // Contains argument. The first match returns the control's first child as a
            // SpreadsheetCanvas.
            foreach (FrameworkElement frameworkElement in radSpreadsheetEditor.CellFillLayer.Find.AllByType("GradientFillControl"))
            {
                SpreadsheetCanvas spreadsheetCanvas = frameworkElement.Children[0].CastAs<SpreadsheetCanvas>();
                if (positionOnCanvas.Contains(frameworkElement.Margin.Left, frameworkElement.Margin.Top,
                    frameworkElement.Margin.Left + frameworkElement.ActualWidth,
                    frameworkElement.Margin.Top + frameworkElement.ActualHeight, 2))
                {
                    return spreadsheetCanvas;
                }
            }

            return null;

        }

        public bool IsSelected()
        {
            // True when either check holds; IsActive needs the border check to be true and the
            // other check false.
            return (IsCellSelectedAndNotActive() || IsCellInSelectionBorder());
        }

        public bool IsActive()
        {
            return (!IsCellSelectedAndNotActive() && IsCellInSelectionBorder());
        }

        private bool IsCellSelectedAndNotActive()
        {
            return false;
        }

        private bool IsCellInSelectionBorder()
        {
            // Uses the first Border in the selection layer and asks the stored position whether it
            // lies within that border's canvas rectangle, passing 3 as the last argument.
            FrameworkElement selectionFrameworkElement = radSpreadsheetEditor.SelectionLayer.Find.ByType<Border>();
            SpreadsheetBorder spreadsheetBorder = selectionFrameworkElement.CastAs<SpreadsheetBorder>();
            if(positionOnCanvas.IsInElement(spreadsheetBorder.CanvasLeft, spreadsheetBorder.CanvasTop, spreadsheetBorder.CanvasLeft + spreadsheetBorder.ActualWidth, spreadsheetBorder.CanvasTop + spreadsheetBorder.ActualHeight, 3))
            {
                return true;
            }
            return false;
        }
         
    }
}
