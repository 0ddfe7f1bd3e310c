using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents RadPivotFieldListGroupHeader control. An aggregated control (or composite control) that hosts a Toggle button and Specialized XAML controls.
    /// </summary>
    public class RadPivotFieldListGroupHeader : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadPivotFieldListGroupHeader
    {
        /// <summary>
        /// The Xaml tag returned below is what the tree uses to pick this wrapper out of its
        /// descendants. Keep the two in step.
        /// </summary>
        public RadPivotFieldListGroupHeader() { }
        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            get { return "treegridrowgroupheader"; }
        }

        /// <summary>
        /// Gets the content of the Groupheader control
        /// </summary>
        public string Value
        {
            get
            {
                // Reads the text through a TextBlock view of this same element, not through a
                // located child.
                return this.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().TextBlockContent;
            }
        }

        /// <summary>
        /// Toggle the checkboxes of the PivotField.
        /// </summary>
        public void Toggle()
        {
            // Checking the count first turns a missing checkbox into a no-op. A single ByType
            // lookup with no match would not be guarded.
            if (this.Find.AllByType("CheckBox").Count > 0)
            {
                // Toggle flips the current state, so calling it twice returns the checkbox to
                // where it started.
                this.Find.ByType("CheckBox").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.CheckBox>().Toggle();
            }
        }

        /// <summary>
        /// Expand's the GroupHeader.
        /// </summary>
        public void Expand()
        {
            // The click only happens when the ExpandIcon path exists and is visible. Otherwise an
            // already expanded header would be collapsed again.
            if (this.Find.AllByName("ExpandIcon").Count > 0 && this.Find.ByName("ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().IsVisible)
            {
                // Expand and Collapse click the same PART_ExpandIcon grid. Only the icon check
                // above decides which way the click goes.
                this.Find.ByName("PART_ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>().User.Click();
            }
        }

        /// <summary>
        /// Collapse's the GroupHeader.
        /// </summary>
        public void Collapse()
        {
            // Guarded by the CollapseIcon path, which mirrors Expand, so calling Collapse on a
            // collapsed header does nothing.
            if (this.Find.AllByName("CollapseIcon").Count > 0 && this.Find.ByName("CollapseIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().IsVisible)
            {
                this.Find.ByName("PART_ExpandIcon").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>().User.Click();
            }
        }
    }
}
