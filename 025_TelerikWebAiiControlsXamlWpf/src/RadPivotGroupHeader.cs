using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadPivotGroupHeader control. An aggregated control (or composite control) that hosts a Specialized XAML controls.
    /// </summary>
    public class RadPivotGroupHeader : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadPivotGroupHeader
    {
        public RadPivotGroupHeader() { }

        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            // This tag matches the pivotgroupheader string that the panel filters on.
            get { return "pivotgroupheader"; }
        }

        /// <summary>
        /// Gets the content of the Groupheader control
        /// </summary>
        public string Value
        {
            get
            {
                return this.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().TextBlockContent;
            }
        }

        /// <summary>
        /// Expand's the GroupHeader.
        /// </summary>
        public void Expand()
        {
            // Acts only while the ExpandIcon path is visible, which makes Expand a no-op when the
            // header is already expanded.
            if (this.Find.AllByName("ExpandIcon").Count > 0 && this.Find.ByName("ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().IsVisible)
            {
                this.Find.ByName("PART_ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>().User.Click();
            }
        }

        /// <summary>
        /// Collapse's the GroupHeader.
        /// </summary>
        public void Collapse()
        {
            if (this.Find.AllByName("CollapseIcon").Count > 0 && this.Find.ByName("CollapseIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().IsVisible)
            {
                // Clicks the same PART_ExpandIcon grid that Expand uses.
                this.Find.ByName("PART_ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>().User.Click();
            }
        }
    }
}
