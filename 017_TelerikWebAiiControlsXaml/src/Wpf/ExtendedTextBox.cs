namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    
    
    /// <summary>
    /// Extended text box hosted in RadMaskedTextBox.
    /// </summary>
    public class ExtendedTextBox : TextBox {
        
        /// <summary>
        /// Initializes a new instance of the ExtendedTextBox class
        /// </summary>
        public ExtendedTextBox() {
        }
        
        /// <summary>
        /// Types with the given per-key press time. The final false is passed to User.TypeText
        /// unchanged.
        /// </summary>
        public void TypeText(string text, int keyPressTime) {
            this.User.TypeText(text, keyPressTime, false);
        }
    }
}
