/*
 * Wraps a pivot value cell and exposes its display value.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotCell : Control,IRadPivotCell
	{

		public RadPivotCell()
		{
		}

		public string Value
		{
			get
			{
				string retVal = "";
				// Prefers a non-empty Name. For example, Name "Total" yields "Total"; an empty
				// Name falls back to the TextBlock text.
				if(Name.Length >= 1)
				{
					retVal = Name;
				}
				else
					retVal = CastAs<TextBlock>().Text;
				return retVal;
			}
		}
	}
}
