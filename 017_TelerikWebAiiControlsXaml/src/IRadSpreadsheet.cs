/*
 * Exposes a spreadsheet only through its editor.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadSpreadsheet : IControl, IFrameworkElement, ITargetElement
	{
		IRadSpreadsheetEditor SpreadsheetEditor { get; }
	}
}
