/*
 * Wraps the layout control's toolbox view. It finds the inner LayoutControlTabGroup and treats its
 * first two tabs as Items and Structure. It then reaches the expanders, list boxes and tree inside
 * the content element named PART_ContentElement. TrackDeletedItems, read from the live control,
 * decides whether a second expander for deleted items is expected.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlToolBoxView : Control
    {
        private static AutomationProperty trackDeletedItemsProperty =
          new AutomationProperty("TrackDeletedItems", typeof(bool));

        #region Properties

        public bool TrackDeletedItems
        {
            get
            {
                return (bool)this.GetProperty(trackDeletedItemsProperty);
            }

            set
            {
                this.SetProperty(trackDeletedItemsProperty, value);
            }
        }

        public LayoutControlTabGroup ToolBoxTabControl
        {
            get
            {
                return Find.ByType<LayoutControlTabGroup>();
            }
        }

        public LayoutControlTabGroupItem ItemsTab
        {
            get
            {
                // Indices 0 and 1 rely on the order of TabItems, and both tabs must be present.
                return this.ToolBoxTabControl.TabItems[0];
            }
        }

        public LayoutControlTabGroupItem StructureTab
        {
            get
            {
                return this.ToolBoxTabControl.TabItems[1];
            }
        }

        public ContentControl TabContent
        {
            get
            {
                return Find.ByName<ContentControl>("PART_ContentElement");
            }
        }

        public RadExpander ItemsExpander
        {
            get
            {
                // When tracking is off, the first RadExpander found is used. When it is on, all
                // expanders are listed and index 0 is taken, which leaves index 1 for
                // DeletedItemsExpander.
                if (TrackDeletedItems == false)
                    return TabContent.Find.ByType<RadExpander>();
                else
                    return TabContent.Find.AllByType<RadExpander>()[0];
            }
        }

        public RadListBox ItemsListBox
        {
            get
            {
                return this.ItemsExpander.Find.ByType<RadListBox>();
            }
        }

        /// <summary>
        /// Expects at least two RadExpanders under TabContent, which the code above assumes only
        /// when TrackDeletedItems is true.
        /// </summary>
        public RadExpander DeletedItemsExpander
        {
            get
            {
                return TabContent.Find.AllByType<RadExpander>()[1];
            }
        }

        public RadListBox DeletedItemsListBox
        {
            get
            {
                return this.DeletedItemsExpander.Find.ByType<RadListBox>();
            }
        }

        /// <summary>
        /// Searches the same content element as the expanders, so it finds a tree only when that
        /// content currently holds one.
        /// </summary>
        public RadTreeView StructureTree
        {
            get
            {
                return TabContent.Find.ByType<RadTreeView>();
            }
        }

        #endregion Properties
    }
}
