/*
 * Wraps the spreadsheet control for automation: its editor is found by searching descendants for
 * the type RadWorksheetEditor and cast to the editor interface, and its XAML tag is reported as
 * radspreadsheet.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadSpreadsheet Control.
    /// </summary>
    public class RadSpreadsheet : Control, IRadSpreadsheet
    {
        /// <summary>
        /// Gets the RadSpreadsheetEditor component.
        /// </summary>
        public IRadSpreadsheetEditor SpreadsheetEditor
        {
            get
            {
                return this.Find.ByType("RadWorksheetEditor").CastAs<IRadSpreadsheetEditor>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radspreadsheet";
            }
        }
    }
}
