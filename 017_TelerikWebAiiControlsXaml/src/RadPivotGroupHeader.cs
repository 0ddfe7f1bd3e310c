/*
 * A pivot group header with a text value and expand and collapse actions.
 */
using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotGroupHeader : Control,IRadPivotGroupHeader
	{

		public RadPivotGroupHeader()
		{
		}

		public override string XamlTag
		{
			get
			{
				return "pivotgroupheader";
			}
		}


		public string Value 
		{
			get
			{

				// Returns the element's own Text.
				return this.Text;
			}
		}

		public void Expand()
		{
			// Clicks only when a visible ExpandIcon is present.
			if((Find.AllByName("ExpandIcon").Count != 0) && (Find.ByName("ExpandIcon").As<ArtOfTest.WebAii.Silverlight.UI.Path>().IsVisible))
				Find.ByName("PART_ExpandIcon").As<Grid>().User.Click();
		}

		public void Collapse()
		{
			// Clicks the PART_ExpandIcon grid, but only while a visible CollapseIcon is present.
			if((Find.AllByName("CollapseIcon").Count != 0) && (Find.ByName("CollapseIcon").As<ArtOfTest.WebAii.Silverlight.UI.Path>().IsVisible))
				Find.ByName("PART_ExpandIcon").As<Grid>().User.Click();
		}
	}
}
