using Telerik.WebAii.Controls.Xaml.Wpf;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// WPF RadOutlookBar control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadOutlookBar", "PresentationFramework")]
    public class RadOutlookBar : RadTabControl, IRadOutlookBar
    {
        /// <summary>
        /// Cached item list; built on first read of ItemElements and dropped in AssignReference so
        /// a new automation reference rebuilds it from the live tree.
        /// </summary>
        private IList<IRadOutlookBarItem> itemElements;

        /// <summary>
        /// Gets the outlook bar title text.
        /// </summary>
        public string HeaderText
        {
            get
            {
                // A missing title element yields an empty string rather than null, so callers can
                // compare text without a null check.
                ContentControl header = HeaderContentControl;
                if (header == null)
                    return string.Empty;

                return header.Text;
            }
        }

        /// <summary>
        /// Gets the outlook bar item elements.
        /// </summary>
        public IList<IRadOutlookBarItem> ItemElements
        {
            get
            {
                // The list is filled once; later changes to the visual tree are not seen until
                // AssignReference clears the cache.
                if (itemElements == null)
                {
                    itemElements = new List<IRadOutlookBarItem>();
                    FrameworkElement panel = OutlookBarItemsPanel;
                    if (panel != null && panel.Children.Count > 0)
                    {
                        foreach (FrameworkElement item in panel.Children)
                        {
                            // Only children whose XAML tag is "radoutlookbaritem" are wrapped;
                            // other panel children are skipped, so the list can be shorter than
                            // Children.
                            if ("radoutlookbaritem".Equals(item.XamlTag))
                                itemElements.Add(item.CastAs<IRadOutlookBarItem>());
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets the minimized area control.
        /// </summary>
        public MinimizedOutlookBarArea MinimizedOutlookBarArea
        {
            get
            {
                return this.Find.ByName<MinimizedOutlookBarArea>("MinimizedAreaControl");
            }
        }

        /// <summary>
        /// Gets the element which contains the outlook bar items.
        /// </summary>
        private FrameworkElement OutlookBarItemsPanel
        {
            get
            {
                ItemsPresenter presenterElement = this.Find.ByName<ItemsPresenter>("ItemsPresenterElement");
                // Assumes the items presenter exists and has at least one child; the first child
                // is taken as the panel hosting the items.
                return presenterElement.Children[0];
            }
        }

        /// <summary>
        /// Gets the header element.
        /// </summary>
        private ContentControl HeaderContentControl
        {
            get
            {
                return this.Find.ByName<ContentControl>("TitleElement");
            }
        }

        /// <summary>
        /// Gets the horizontal splitter element.
        /// </summary>
        private Thumb HorizontalSplitterThumb
        {
            get
            {
                return this.Find.ByName<Thumb>("HorizontalSplitter");
            }
        }

        /// <summary>
        /// Assigns reference to the automation object.
        /// </summary>
        /// <param name="reference">Automation reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Cleared after the base call so the next ItemElements read walks the newly referenced
            // element tree.
            itemElements = null;
        }

        /// <summary>
        /// Drag the horizontal splitter vertically.
        /// </summary>
        /// <param name="verticalOffset">Vertical offset.</param>
        public void DragHorizontalSplitter(int verticalOffset)
        {
            // Only the vertical offset is applied; the horizontal component is fixed at zero
            // because this splitter resizes rows.
            this.HorizontalSplitterThumb.User.DragTo(0, verticalOffset);
            // Refresh after the drag so cached element state reflects the new layout.
            this.Refresh();
        }
    }

    /// <summary>
    /// WPF RadOutlookBarItem control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadOutlookBarItem", "PresentationFramework")]
    public class RadOutlookBarItem : RadTabItem, IRadOutlookBarItem
    {
        /// <summary>
        /// Refresh the reference of the parent's element.
        /// </summary>
        internal override void RefreshParent()
        {
            // The refresh goes to the owning outlook bar so its item list and state are re-read,
            // not just this item's.
            RadOutlookBar radOutlookBar = Parent<RadOutlookBar>();
            if (radOutlookBar != null)
                radOutlookBar.Refresh();
        }
    }
}
