/*
 * Describes one spreadsheet cell as drawn. It gives the cell's row and column indices, center
 * point, width and height, its value text block and gradient fill canvas, and checks for the
 * selected and active states.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

    using System.Drawing;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface IVisualCell : IControl
	{
        /// <summary>
        /// These indices match the row and column passed to IRadSpreadsheetEditor.GetVisualCell.
        /// </summary>
        int RowIndex { get; }
        int ColumnIndex { get; }
        System.Drawing.Point CellCenter { get; }

        int Width { get; }
        int Height { get; }

        ITextBlock GetValueTextBlock();
        IFrameworkElement GetGradientFillRadCanvas();
        bool IsSelected();
        bool IsActive();
    }
}
