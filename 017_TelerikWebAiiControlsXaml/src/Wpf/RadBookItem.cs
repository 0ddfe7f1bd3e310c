namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    
    
    /// <summary>
    /// Telerik RadBookItem control
    /// </summary>
    public class RadBookItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadBookItem {
        
        /// <summary>
        /// Reads the control's "Index" property.
        /// </summary>
        private static AutomationProperty itemIndex = new AutomationProperty("Index", typeof(int));
        
        /// <summary>
        /// Initializes a new instance of the RadBookItem class
        /// </summary>
        public RadBookItem() {
        }
        
        public int Index {
            get {
                return ((int)(this.GetProperty(itemIndex)));
            }
        }
    }
}
