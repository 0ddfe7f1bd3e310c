using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a xaml treegrid control (or composite control) enapsulating multiple collection of RadPivotFieldListHeaders and RadPivotFieldListGroupHeaders.
    /// Used for finding headers of a PivotFields.
    /// </summary>
    public class RadPivotFieldListTree : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadPivotFieldListTree
    {
        /// <summary>
        /// Both lists are filled on first read and kept for the life of this wrapper. Headers added
        /// later by expanding are not picked up.
        /// </summary>
        private IList<IRadPivotFieldListHeader> Headers;
        private IList<IRadPivotFieldListGroupHeader> GroupHeaders;

        public RadPivotFieldListTree() { }

        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            // The tree's own tag. The header tags it searches for are fixed strings in the getters
            // below.
            get { return "treegrid"; }
        }

        /// <summary>
        /// Gets a IRadPivotFieldListHeader list based on XamlTag.
        /// </summary>
        public IList<IRadPivotFieldListHeader> FieldListHeaders
        {
            get
            {
                if (Headers == null)
                {
                    Headers = new List<IRadPivotFieldListHeader>();
                    // The search expression and the tag check below use the same literal, and it
                    // must equal RadPivotFieldListHeader.XamlTag.
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression expression = new ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTag=treegridrowheader");
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement pivot in this.Find.AllByExpression(expression))
                    {
                        // Re-checks the tag on each hit, so only exact matches are wrapped.
                        if (pivot.XamlTag == "treegridrowheader")
                        {
                            Headers.Add(pivot.CastAs<RadPivotFieldListHeader>());
                        }
                    }
                }
                return Headers;
            }
        }

        /// <summary>
        /// Gets the IRadPivotFieldListGroupHeader list based on XamlTag
        /// </summary>
        public IList<IRadPivotFieldListGroupHeader> FieldListGroupHeaders
        {
            get
            {
                if (GroupHeaders == null)
                {
                    // Assigned before the search, so if nothing matches the result is an empty
                    // list, never null, and the search is not repeated.
                    GroupHeaders = new List<IRadPivotFieldListGroupHeader>();
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression expression = new ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTag=treegridrowgroupheader");
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement pivot in this.Find.AllByExpression(expression))
                    {
                        if (pivot.XamlTag == "treegridrowgroupheader")
                        {
                            // Each match is re-wrapped as the group header type so that Expand,
                            // Collapse and Toggle are available.
                            GroupHeaders.Add(pivot.CastAs<RadPivotFieldListGroupHeader>());
                        }
                    }
                }
                return GroupHeaders;
            }
        }

        /// <summary>
        /// Un-Check all the checkboxes
        /// </summary>
        public void UncheckAll()
        {
            // Searches all descendant checkboxes, not only those under known headers.
            foreach (ArtOfTest.WebAii.Controls.Xaml.Wpf.CheckBox checkBox in this.Find.AllByType<CheckBox>())
            {
                // Only checked boxes are unchecked, so boxes that are already clear are not
                // clicked again.
                if (checkBox.IsChecked == true)
                    checkBox.UnCheck();
            }

        }
    }
}
