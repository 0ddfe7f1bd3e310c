/*
 * Wraps the spreadsheet control for automation. The editor property searches the control's tree
 * for the worksheet editor element on every read and casts it to the editor interface. XamlTag
 * returns the lowercase tag for this wrapper.
 */
#region Using Directives

using System.Windows.Forms;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

#endregion // Using Directives

namespace Telerik.WebAii.Controls.Xaml
{
	#region IRadSpreadsheet

	public interface IRadSpreadsheet : ArtOfTest.WebAii.Controls.Xaml.IControl
	{
		#region Properties

        IRadSpreadsheetEditor SpreadsheetEditor { get; }

		#endregion // Properties
	}

	#endregion // IRadSpreadsheet

	public class RadSpreadsheet : ArtOfTest.WebAii.Silverlight.UI.Control, IRadSpreadsheet
	{
        #region Properties

        public IRadSpreadsheetEditor SpreadsheetEditor
        {
            get { return this.Find.ByType("RadWorksheetEditor").CastAs<IRadSpreadsheetEditor>(); }
        }

        public override string XamlTag
		{
			get { return "radspreadsheet"; }
		}

		#endregion // Properties
	}
}
