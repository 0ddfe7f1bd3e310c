using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik MinimizedOutlookBar control.
    /// </summary>
    public class MinimizedOutlookBarArea : ListBox, IMinimizedOutlookBarArea
    {
        /// <summary>
        /// A collection of items from type <see cref="MinimizedOutlookBarItem" />.
        /// </summary>
        private IList<MinimizedOutlookBarItem> items;

        /// <summary>
        /// A collection of items from type <see cref="IMinimizedOutlookBarItem" />.
        /// </summary>
        private IList<IMinimizedOutlookBarItem> itemElements;

        /// <summary>
        /// Initializes a new instance of the <see cref="MinimizedOutlookBarArea" /> class.
        /// </summary>
        public MinimizedOutlookBarArea()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="IMinimizedOutlookBarItem" /> items.
        /// </summary>
        public IList<IMinimizedOutlookBarItem> MinimizedItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IMinimizedOutlookBarItem>();

                    FrameworkElement outlookBarItemsPanel = OutlookBarItemsPanel;
                    // A missing OutlookBarPanel gives an empty list, not null.
                    if (outlookBarItemsPanel != null)
                    {
                        foreach (FrameworkElement item in outlookBarItemsPanel.Children)
                        {
                            // Only children tagged "minimizedoutlookbaritem" are kept; any other
                            // children are skipped.
                            if ("minimizedoutlookbaritem".Equals(item.XamlTag))
                            {
                                itemElements.Add(item.CastAs<IMinimizedOutlookBarItem>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="MinimizedOutlookBarItem" /> items.
        /// </summary>
        [Obsolete("The property is deprecated. Please use MinimizedItemElements instead.")]
        public IList<MinimizedOutlookBarItem> MinimizedItems
        {
            get
            {
                if (items == null)
                {
                    items = new List<MinimizedOutlookBarItem>();

                    FrameworkElement outlookBarItemsPanel = OutlookBarItemsPanel;
                    if (outlookBarItemsPanel != null)
                    {
                        foreach (FrameworkElement item in outlookBarItemsPanel.Children)
                        {
                            if ("minimizedoutlookbaritem".Equals(item.XamlTag))
                            {
                                // Uses As where MinimizedItemElements uses CastAs.
                                items.Add(item.As<MinimizedOutlookBarItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Gets the Outlook bar items panel.
        /// </summary>
        private FrameworkElement OutlookBarItemsPanel
        {
            get
            {
                return Find.ByType("OutlookBarPanel");
            }
        }
        
        /// <summary>
        /// Assigning of the reference of the components of the control and all of his sub components if they are exists.
        /// </summary>
        /// <param name="reference">The current reference of the object.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            
            // Both caches are cleared so the lists rebuild against the new reference.
            items = null;
            itemElements = null;
        }
    }
}
