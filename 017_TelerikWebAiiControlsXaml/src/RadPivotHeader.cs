/*
 * A plain pivot header whose value is the element's own Text.
 */
using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotHeader : Control,IRadPivotHeader
	{

		public RadPivotHeader()
		{
		}

		public override string XamlTag
		{
			get
			{
				return "pivotheader";
			}
		}

		public string Value 
		{
			get
			{

				return this.Text;
			}
		}
	}
}
