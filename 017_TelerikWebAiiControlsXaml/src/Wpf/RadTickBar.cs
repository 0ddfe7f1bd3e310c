namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Telerik RadTickBar control
    /// Indicates the tickbar for RadSlider
    /// </summary>
    public class RadTickBar : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadTickBar {
        
        private IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter> ticks;
        
        /// <summary>
        /// Initializes a new instance of the RadTickBar class
        /// </summary>
        public RadTickBar() {
        }
        
        /// <summary>
        /// Gets the collection of ticks in the tickbar
        /// </summary>
        public IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter> Ticks {
            get {
                // The list is built once on first access and kept. Ticks added or removed later in
                // the control do not show up here.
                if ((this.ticks == null)) {
                    this.ticks = new List<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>();
                    ArtOfTest.WebAii.Silverlight.FrameworkElement tickBarPanel = this.Find.ByType("TickBarPanel");
                    // If no TickBarPanel is found, the cached list stays empty, and that empty
                    // list is returned on every later call.
                    if ((tickBarPanel != null)) {
                        foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement item in tickBarPanel.Children) {
                            // Every child of the panel is taken as a tick, in child order, so an
                            // index here is a position in that order.
                            this.ticks.Add(item.As<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>());
                        }
                    }
                }
                return this.ticks;
            }
        }
    }
}
