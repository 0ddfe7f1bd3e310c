/*
 * Wraps a pivot field list group header row, tagged treegridrowgroupheader. It reads the row's
 * text and drives its checkbox and its expand toggle. Each action first counts the matching child
 * element and does nothing when that element is absent.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// XAML server side control representing a ArtOfTest.WebAii.Silverlight.UI.TreeGridRowGroupHeader
    /// </summary>
    public class RadPivotFieldListGroupHeader : ContentControl, IRadPivotFieldListGroupHeader
    {
        public override string XamlTag
        {
            get { return "treegridrowgroupheader"; }
        }

        public string Value
        {
            get
            {
                // The whole header is cast as a TextBlock, and that TextBlock's content is
                // returned.
                return CastAs<TextBlock>().TextBlockContent;
            }
        }

        public void Toggle()
        {
            if (Find.AllByType("CheckBox").Count != 0)
            {
                Find.ByType("CheckBox").As<CheckBox>().Toggle();
            }
        }

        public void Expand()
        {
            if(Find.AllByName("ExpandIcon").Count != 0)
            {
                if (Find.ByName("ExpandIcon").As<Path>().IsVisible)
                {
                    // Clicked only when the ExpandIcon path is visible, so nothing is clicked
                    // while that icon is hidden.
                    Find.ByName("PART_ExpandIcon").As<Grid>().User.Click();
                }
            } 
        }

        public void Collapse()
        {
            if (Find.AllByName("CollapseIcon").Count != 0)
            {
                if (Find.ByName("CollapseIcon").As<Path>().IsVisible)
                {
                    // Collapse clicks the same PART_ExpandIcon grid as Expand. Which of the two
                    // methods acts depends only on whether CollapseIcon or ExpandIcon is visible.
                    Find.ByName("PART_ExpandIcon").As<Grid>().User.Click();
                }
            } 
        }
    }
}
