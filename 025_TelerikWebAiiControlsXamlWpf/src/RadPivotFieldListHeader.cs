using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents RadPivotFieldListHeader control. An aggregated control (or composite control) that hosts a Toggle button and Specialized XAML controls.
    /// </summary>
    public class RadPivotFieldListHeader : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadPivotFieldListHeader
    {
        /// <summary>
        /// The Xaml tag returned below must match the string the tree searches for and compares
        /// against.
        /// </summary>
        public RadPivotFieldListHeader() { }
        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            get { return "treegridrowheader"; }
        }

        /// <summary>
        /// Gets the content of the Header control
        /// </summary>
        public string Value
        {
            get
            {
                // Reads the text through a TextBlock view of this element itself.
                return this.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().TextBlockContent;
            }
        }

        /// <summary>
        /// Toggle the checkboxes of the PivotField.
        /// </summary>
        public void Toggle()
        {
            // Does nothing when the header has no checkbox.
            if (this.Find.AllByType("CheckBox").Count > 0)
            {
                this.Find.ByType("CheckBox").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.CheckBox>().Toggle();
            }
        }

        /// <summary>
        /// Expand's the Header.
        /// </summary>
        public void Expand()
        {
            // Clicks only while the ExpandIcon path is present and visible, so Expand is
            // idempotent.
            if (this.Find.AllByName("ExpandIcon").Count > 0 && this.Find.ByName("ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().IsVisible)
            {
                this.Find.ByName("PART_ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>().User.Click();
            }
        }

        /// <summary>
        /// Collapse's the Header.
        /// </summary>
        public void Collapse()
        {
            // Uses the same PART_ExpandIcon grid as Expand. The visible CollapseIcon is what makes
            // this click a collapse.
            if (this.Find.AllByName("CollapseIcon").Count > 0 && this.Find.ByName("CollapseIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().IsVisible)
            {
                this.Find.ByName("PART_ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>().User.Click();
            }
        }
    }
}
