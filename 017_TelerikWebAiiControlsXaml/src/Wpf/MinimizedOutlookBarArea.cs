namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Telerik MinimizedOutlookBarArea control
    /// Represents an ListBox - like element that uses OutlookBarItemsPanel as ItemsPanel and 
    /// holds the minimized RadOutlookBars in MinimizedElementArea in the RadOutlookController
    /// </summary>
    public class MinimizedOutlookBarArea : ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBox, IMinimizedOutlookBarArea {
        
        /// <summary>
        /// Cache of minimized items. AssignReference clears it, and otherwise it is built only
        /// once.
        /// </summary>
        private IList<IMinimizedOutlookBarItem> itemElements;
        
        /// <summary>
        /// Initializes a new instance of the MinimizedOutlookBarArea class
        /// </summary>
        public MinimizedOutlookBarArea() {
        }
        
        /// <summary>
        /// Gets a collection of the OutlookBarItems in the MinimizedOutlookBarArea
        /// </summary>
        public IList<IMinimizedOutlookBarItem> MinimizedItemElements {
            get {
                if ((this.itemElements == null)) {
                    this.itemElements = new List<IMinimizedOutlookBarItem>();
                    ArtOfTest.WebAii.Silverlight.FrameworkElement itemsPanel = this.OutlookBarItemsPanel;
                    // If no OutlookBarPanel is found, the cached list stays empty until
                    // AssignReference clears it.
                    if ((itemsPanel != null)) {
                        foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement item in itemsPanel.Children) {
                            // Only children whose XAML tag matches this lowercase name are kept.
                            // Other panel children are skipped, so list positions follow the
                            // matched items only.
                            if ("minimizedoutlookbaritem".Equals(item.XamlTag)) {
                                this.itemElements.Add(item.CastAs<IMinimizedOutlookBarItem>());
                            }
                        }
                    }
                }
                return this.itemElements;
            }
        }
        
        private ArtOfTest.WebAii.Silverlight.FrameworkElement OutlookBarItemsPanel {
            get {
                // Looked up anew on each access, though the list built from it is cached.
                return this.Find.ByType("OutlookBarPanel");
            }
        }
        
        /// <summary>
        /// This method refreshes the cache for the associated child elements when searching
        /// </summary>
        /// <remarks>
        /// A searchable parent element will cache all its child elements the first time they are searched in the visual tree
        /// This method will clear the cache and the child elements will be searched in visual tree again.
        /// </remarks>
        /// <param name="reference">Automation reference of the parent element</param>
        public override void AssignReference(AutomationReference reference) {
            base.AssignReference(reference);
            // Clears the cache after the base rebinds the element, so items are collected again
            // from the new tree.
            this.itemElements = null;
        }
    }
}
