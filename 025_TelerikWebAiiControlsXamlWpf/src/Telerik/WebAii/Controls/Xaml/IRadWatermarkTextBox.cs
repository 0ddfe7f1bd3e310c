/*
 * Extends the text box contract with read-only access to a watermark string and whether it shows.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadWatermarkTextBox : ArtOfTest.WebAii.Controls.Xaml.ITextBox
	{
		#region [ Properties ]

			    string WaterMark{get;}
			    bool IsWatermarkVisible{get;}
		#endregion 

	}
}
