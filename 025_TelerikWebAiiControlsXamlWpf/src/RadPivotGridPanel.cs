using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a RadPivotGridPanel control. (An aggregated control (or composite control) that hosts a collection of RadPivotGroupHeaders and PivotHeaders).
    /// </summary>
    public class RadPivotGridPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadPivotGridPanel
    {
        /// <summary>
        /// Lazily filled from Children on first read. Only direct children are examined, not deeper
        /// descendants.
        /// </summary>
        private IList<IRadPivotHeader> headers = null;
        private IList<IRadPivotGroupHeader> groupheaders = null;
        private IList<IRadPivotHeader> allHeaders = null;
        private IList<IRadPivotGroupHeader> allGroupHeaders = null;
        public RadPivotGridPanel() { }
        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            get { return "pivotgridpanel"; }
        }

        /// <summary>
        /// Gets the collection of IRadPivotHeaders.
        /// </summary>
        public IList<IRadPivotHeader> Headers
        {
            get
            {
                if (this.headers == null)
                {
                    this.headers = new List<IRadPivotHeader>();
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement header in this.Children)
                    {
                        //Checking visibility property for each TextBlock, due to template using
                        if (header.XamlTag == "pivotheader" && header.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().IsVisible)
                        {
                            headers.Add(header.CastAs<RadPivotHeader>());
                        }
                    }
                }
                return this.headers;
            }
        }

        /// <summary>
        /// Gets all the IRadPivotHeaders include IsCollapsed state.
        /// </summary>
        public IList<IRadPivotHeader> AllHeaders
        {
            get
            {
                if (this.allHeaders == null)
                {
                    this.allHeaders = new List<IRadPivotHeader>();
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement header in this.Children)
                    {
                        // No visibility check, so this also includes headers under collapsed
                        // groups.
                        if (header.XamlTag == "pivotheader")
                        {
                            allHeaders.Add(header.CastAs<RadPivotHeader>());
                        }
                    }
                }
                return this.allHeaders;
            }
        }

        /// <summary>
        /// Gets the collection of IRadPivotGroupHeaders.
        /// </summary>
        public IList<IRadPivotGroupHeader> GroupHeaders
        {
            get
            {
                if (this.groupheaders == null)
                {
                    this.groupheaders = new List<IRadPivotGroupHeader>();
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement header in this.Children)
                    {
                        // Keeps only group headers that are both tagged pivotgroupheader and
                        // visible.
                        if (header.XamlTag == "pivotgroupheader" && header.CastAs<RadPivotGroupHeader>().IsVisible)
                        {
                            groupheaders.Add(header.CastAs<RadPivotGroupHeader>());
                        }
                    }
                }
                return this.groupheaders;
            }
        }

        /// <summary>
        /// Gets all the IRadPivotGroupHeaders includes IsCollapsed state.
        /// </summary>
        public IList<IRadPivotGroupHeader> AllGroupHeaders
        {
            get
            {
                if (this.allGroupHeaders == null)
                {
                    this.allGroupHeaders = new List<IRadPivotGroupHeader>();
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement header in this.Children)
                    {
                        // Matches on the tag alone, so collapsed or hidden group headers are
                        // included.
                        if (header.XamlTag == "pivotgroupheader")
                        {
                            allGroupHeaders.Add(header.CastAs<RadPivotGroupHeader>());
                        }
                    }
                }
                return this.allGroupHeaders;
            }
        }
    }
}
