using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for RadTreeMap (the Silverlight side; the WPF wrapper is part 025's
    /// Telerik.WebAii.Controls.Xaml.Wpf.RadTreeMap): its items and its kind.
    /// </summary>
    public class RadTreeMap : Control
    {
        private IList<RadTreeMapItem> cacheRadTreeMapItemList;

        /// <summary>
        /// The items: the children of the first TreeMapPanel, read once (null while there is no panel).
        /// </summary>
        public IList<RadTreeMapItem> RadTreeMapItemList
        {
            get
            {
                if (this.cacheRadTreeMapItemList == null)
                {
                    IList<FrameworkElement> panels = this.Find.AllByType("TreeMapPanel");
                    if (panels.Count == 0)
                    {
                        return null;
                    }

                    List<RadTreeMapItem> items = new List<RadTreeMapItem>();
                    foreach (FrameworkElement child in panels[0].Children)
                    {
                        items.Add(child.CastAs<RadTreeMapItem>());
                    }
                    this.cacheRadTreeMapItemList = items;
                }
                return this.cacheRadTreeMapItemList;
            }
        }

        /// <summary>
        /// The kind of the control, from its XAML tag.
        /// </summary>
        public RadTreeMapAndPivotMapTypes RadTreeMapAndPivotMapTypes
        {
            get { return (RadTreeMapAndPivotMapTypes)System.Enum.Parse(typeof(RadTreeMapAndPivotMapTypes), this.XamlTag); }
        }

        public override string XamlTag
        {
            get { return "radtreemap"; }
        }
    }
}
