using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps the live card view for automation. The item and group lists are searched again after
    /// a refresh on every read, and the part lookups search again on every call.
    /// </summary>
    public class RadCardView : Control
    {
        #region Fields

        private static AutomationProperty selectedItemProperty = new AutomationProperty("SelectedItem", typeof(object));

        private IList<RadCardViewItem> visibleCardViewItems;
        private IList<RadCardViewGroupItem> groupItems;
        private RadDropDownButton dataFieldDescriptorsButton;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RadCardView()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the current <see cref="RadCardViewItem"/>. Use this property to programmatically 
        /// select an item in the RadCardView.
        /// </summary>
        public object SelectedItem
        {
            get { return GetProperty(RadCardView.selectedItemProperty); }
            set { SetProperty(RadCardView.selectedItemProperty, value); }
        }

        /// <summary>
        /// Gets the button used to control the visifility of the data field descriptor.
        /// </summary>
        public RadDropDownButton DataFieldDescriptorsButton
        {
            get
            {
                // The drop-down button is looked up once and then reused for the lifetime of this
                // wrapper. If the template is reapplied, the cached button may point to an element
                // that no longer exists.
                if(this.dataFieldDescriptorsButton == null)
                {
                    this.dataFieldDescriptorsButton = this.Find.ByName<RadDropDownButton>("PART_DataFieldDescriptorsButton");
                }

                return this.dataFieldDescriptorsButton;
            }
        }

        /// <summary>
        /// Gets the UI element representing the group panel of the CardView.
        /// </summary>
        public Grid GroupPanel
        {
            get { return Find.ByName<Grid>("GroupPanel"); }
        }

        /// <summary>
        /// Gets the UI element representing the group panel items container.
        /// </summary>
        public CardViewGroupPanel GroupPanelItemsContainer
        {
            get { return Find.ByName<CardViewGroupPanel>("PART_GroupPanel"); }
        }

        /// <summary>
        /// Gets the UI element representing the vertical scrollbar of the CardView.
        /// </summary>
        public ScrollBar VerticalScrollBar
        {
            // This relies on tree order: the first ScrollBar found is taken as the vertical one.
            // When the view has no scroll bars this returns null, and when it has only one, both
            // properties return that same bar.
            get { return this.Find.AllByType<ScrollBar>().FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the UI element representing the horizontal scrollbar of the CardView.
        /// </summary>
        public ScrollBar HorizontalScrollBar
        {
            // The last ScrollBar found is taken as the horizontal one, which mirrors the vertical
            // lookup above.
            get { return this.Find.AllByType<ScrollBar>().LastOrDefault(); }
        }

        /// <summary>
        /// Gets all available card items in the current view port.
        /// </summary>
        public IList<RadCardViewItem> VisibleCardViewItems
        {
            get
            {
                // The list is built again on every read, so cards that come into view after
                // scrolling are picked up and those scrolled out are dropped. Refresh must run
                // before the search so that the tree reflects the cards currently realized in the
                // view port.
                Refresh();
                this.visibleCardViewItems = this.Find.AllByType<RadCardViewItem>();

                return this.visibleCardViewItems;
            }
        }

        /// <summary>
        /// Gets all grouping headers available in the current view port.
        /// </summary>
        public IList<RadCardViewGroupItem> GroupItems
        {
            get
            {
                // Refresh runs on every read, and the list is searched again in the refreshed tree.
                Refresh();
                this.groupItems = this.Find.AllByType<RadCardViewGroupItem>();

                return this.groupItems;
            }
        }
        #endregion // Properties
    }
}
