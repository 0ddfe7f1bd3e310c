using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// What the wrappers of RadTreeMap and RadPivotMap share: the items and the kind (from the XAML tag that each
    /// wrapper gives).
    /// </summary>
    public abstract class TreeMapControlBase : Control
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
    }
}
