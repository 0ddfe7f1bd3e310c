namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    
    
    /// <summary>
    /// Telerik MinimizedOutlookBarItem control
    /// Represents an ListBoxItem - like element containing the corresponding to it RadOutlookBar while minimized.
    /// </summary>
    public class MinimizedOutlookBarItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem, IMinimizedOutlookBarItem {
        
        /// <summary>
        /// Initializes a new instance of the MinimizedOutlookBarItem class
        /// </summary>
        public MinimizedOutlookBarItem() {
        }
        
        /// <summary>
        /// Gets the position index of the MinimizedOutlookBarItem
        /// </summary>
        public int ItemIndex {
            get {
                // The index comes from this item's position among its siblings in the visual tree.
                return this.AbsoluteSiblingTagIndex;
            }
        }
        
        /// <summary>
        /// Activate the MinimizedOutlookBarItem
        /// </summary>
        public void Select() {
            // Selects the item with a plain click.
            this.User.Click();
            // Refreshes the RadOutlookBar above this item after the click, so later reads of it
            // reflect the selection.
            this.Parent<RadOutlookBar>().Refresh();
        }
    }
}
