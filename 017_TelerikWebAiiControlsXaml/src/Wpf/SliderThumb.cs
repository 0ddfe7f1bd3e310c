namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    
    
    /// <summary>
    /// Wrapper for a slider thumb that also exposes the thumb's Value property.
    /// </summary>
    public class SliderThumb : ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb {
        
        private static AutomationProperty valueProperty = new AutomationProperty("Value", typeof(double));
        
        /// <summary>
        /// Initializes a new instance of the SliderThumb class
        /// </summary>
        public SliderThumb() {
        }
        
        /// <summary>
        /// Gets or sets the value of 'Value' dependency property from the double type.
        /// </summary>
        public double Value {
            get {
                // Reads the live value on each access. The setter writes through to the control.
                return ((double)(this.GetProperty(valueProperty)));
            }
            set {
                this.SetProperty(valueProperty, value);
            }
        }
    }
}
