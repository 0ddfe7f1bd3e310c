/*
 * A row header in the field list tree, with a checkbox and expand and collapse icons.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotFieldListHeader : ContentControl,IRadPivotFieldListHeader
	{
		public RadPivotFieldListHeader()
    {
    }
    
		public override string XamlTag 
		{
			get 
			{
				return "treegridrowheader";      
			}
		}

		public string Value
		{
			get
			{
				// Reads the text content of the header treated as a TextBlock.
				return CastAs<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().TextBlockContent;
			} 
		}

		public void Toggle()
		{
			// Does nothing when the header has no CheckBox; otherwise it toggles the first one
			// found.
			if(Find.AllByType("CheckBox").Count != 0)
			Find.ByType("CheckBox").As<CheckBox>().Toggle();
		}

		public void Expand()
		{
			// Clicks only while a visible ExpandIcon exists, so calling this on a header that is
			// already expanded does nothing.
			if((Find.AllByName("ExpandIcon").Count != 0) && (Find.ByName("ExpandIcon").As<ArtOfTest.WebAii.Silverlight.UI.Path>().IsVisible))
				Find.ByName("PART_ExpandIcon").As<Grid>().User.Click();
		}

		public void Collapse()
		{
			// Clicks the same PART_ExpandIcon grid as Expand; the only difference is that a
			// visible CollapseIcon must exist first.
			if((Find.AllByName("CollapseIcon").Count != 0) && (Find.ByName("CollapseIcon").As<ArtOfTest.WebAii.Silverlight.UI.Path>().IsVisible))
				Find.ByName("PART_ExpandIcon").As<Grid>().User.Click();
		}
	}
}
