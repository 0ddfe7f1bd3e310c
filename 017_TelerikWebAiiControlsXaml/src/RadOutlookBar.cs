using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadOutlookBar control.
    /// </summary>
    public class RadOutlookBar : RadTabControl, IRadOutlookBar
    {
        /// <summary>
        /// Holds a collection of RadOutlookBarItem
        /// </summary>
        private IList<RadOutlookBarItem> items;

        private IList<IRadOutlookBarItem> itemElements;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadOutlookBar" /> class.
        /// </summary>
        public RadOutlookBar()
        {
        }
        
        /// <summary>
        /// Gets the HeaderText element.
        /// </summary>
        public string HeaderText
        {
            get
            {
                ContentControl element = HeaderContentControl;
                if (element == null)
                {
                    // Returns an empty string rather than null when the title element is missing.
                    return string.Empty;
                }

                return element.Text;
            }
        }

        /// <summary>
        /// Gets the IRadOutlookBarItem elements collection.
        /// </summary>
        public IList<IRadOutlookBarItem> ItemElements
        {
            get
            {
                // Built once and cached until AssignReference clears it.
                if (itemElements == null)
                {
                    itemElements = new List<IRadOutlookBarItem>();

                    FrameworkElement outlookBarItemsPanel = OutlookBarItemsPanel;
                    if (outlookBarItemsPanel != null && outlookBarItemsPanel.Children.Count > 0)
                    {
                        foreach (FrameworkElement item in outlookBarItemsPanel.Children)
                        {
                            // Only children tagged "radoutlookbaritem" are kept; any other panel
                            // children are skipped.
                            if ("radoutlookbaritem".Equals(item.XamlTag))
                            {
                                itemElements.Add(item.CastAs<IRadOutlookBarItem>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets a collection of RadOutlookBarItem.
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public IList<RadOutlookBarItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<RadOutlookBarItem>();

                    FrameworkElement outlookBarItemsPanel = OutlookBarItemsPanel;
                    if (outlookBarItemsPanel != null && outlookBarItemsPanel.Children.Count > 0)
                    {
                        foreach (FrameworkElement item in outlookBarItemsPanel.Children)
                        {
                            if ("radoutlookbaritem".Equals(item.XamlTag))
                            {
                                items.Add(item.CastAs<RadOutlookBarItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Gets the minimized area element as an instance of the
        /// attached specilized <see cref="MinimizedOutlookBarArea">MinimizedOutlookBarArea</see> class.
        /// </summary>
        public MinimizedOutlookBarArea MinimizedOutlookBarArea
        {
            get
            {
                return Find.ByName<MinimizedOutlookBarArea>("MinimizedAreaControl");
            }
        }

        /// <summary>
        /// Gets the Outlook bar items panel element
        /// </summary>
        private FrameworkElement OutlookBarItemsPanel
        {
            get
            {
                // Takes the first child of the presenter; this throws if the presenter has no
                // children, before the null check in the callers can help.
                return Find.ByName<ItemsPresenter>("ItemsPresenterElement").Children[0];
            }
        }

        /// <summary>
        /// Gets the HeaderContentControl element
        /// </summary>
        private ContentControl HeaderContentControl
        {
            get
            {
                return Find.ByName<ContentControl>("TitleElement");
            }
        }

        /// <summary>
        /// Gets the HorizontalSplitter thumb element
        /// </summary>
        private Thumb HorizontalSplitterThumb
        {
            get
            {
                return Find.ByName<Thumb>("HorizontalSplitter");
            }
        }

        /// <summary>
        /// Assigning of the reference of the components of the control and all of his sub components if they are exists.
        /// </summary>
        /// <param name="reference">The current reference of the object.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            items = null;
            itemElements = null;
        }

        /// <summary>
        /// Performs dragging operation on the HorizontalSplitter thumb.
        /// </summary>
        /// <param name="verticalOffset">The vertical difference to drag</param>
        public void DragHorizontalSplitter(int verticalOffset)
        {
            // Drags straight up or down; a negative offset moves the splitter upward.
            HorizontalSplitterThumb.User.DragTo(0, verticalOffset);
            // Refreshes so later searches see the layout after the drag.
            this.Refresh();
        }
    }
}
