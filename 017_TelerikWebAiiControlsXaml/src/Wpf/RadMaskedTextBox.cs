namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using System.Drawing;
    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;
    
    
    /// <summary>
    /// Telerik RadMaskedTextBox control
    /// </summary>
    public class RadMaskedTextBox : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadMaskedTextBox {
        
        /// <summary>
        /// Property names are read from the outer control. Text, by contrast, goes through the
        /// inner text box.
        /// </summary>
        private static AutomationProperty maskProperty = new AutomationProperty("Mask", typeof(string));
        
        private static AutomationProperty isEmptyProperty = new AutomationProperty("IsEmpty", typeof(bool));
        
        private static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
        
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
        
        private static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(int));
        
        private static AutomationProperty selectionLengthProperty = new AutomationProperty("SelectionLength", typeof(int));
        
        /// <summary>
        /// Initializes a new instance of the RadMaskedTextBox class
        /// </summary>
        public RadMaskedTextBox() {
        }
        
        /// <summary>
        /// Gets or sets the text displayed in the text box.
        /// </summary>
        public string Text {
            get {
                // Text is read from and written to the inner PART_ExtendedTextBox, not the outer
                // control.
                return this.ExtendedTextBox.Text;
            }
            set {
                this.ExtendedTextBox.Text = value;
            }
        }
        
        /// <summary>
        /// Gets the value of 'Mask' dependency property from the string type.
        /// </summary>
        public string Mask {
            get {
                return ((string)(this.GetProperty(maskProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'IsEmpty' dependency property from the bool type.
        /// </summary>
        public bool IsEmpty {
            get {
                return ((bool)(this.GetProperty(isEmptyProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'IsReadOnly' dependency property from the bool type.
        /// </summary>
        public bool IsReadOnly {
            get {
                return ((bool)(this.GetProperty(isReadOnlyProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'IsFocused' dependency property from the bool type.
        /// </summary>
        public bool IsFocused {
            get {
                return ((bool)(this.GetProperty(isFocusedProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'SelectionStart' dependency property from the int type.
        /// </summary>
        public int SelectionStart {
            get {
                return ((int)(this.GetProperty(selectionStartProperty)));
            }
        }
        
        /// <summary>
        /// Gets the value of 'SelectionLength' dependency property from the int type.
        /// </summary>
        public int SelectionLength {
            get {
                return ((int)(this.GetProperty(selectionLengthProperty)));
            }
        }
        
        /// <summary>
        /// The inner text box is looked up again on every access, with no caching.
        /// </summary>
        private ExtendedTextBox ExtendedTextBox {
            get {
                return this.Find.ByName<ExtendedTextBox>("PART_ExtendedTextBox");
            }
        }
        
        public void TypeText(string text, int keyPressTime) {
            // Typing goes to the inner text box, where the mask is applied.
            this.ExtendedTextBox.TypeText(text, keyPressTime);
        }
        
        /// <summary>
        /// Clicks the text box with the specified button type.
        /// </summary>
        public void MouseClick(MouseClickType clickType) {
            // An offset of 0 from the left clicks on the inner box's left edge.
            this.MouseClick(clickType, 0);
        }
        
        /// <summary>
        /// Clicks at the specified offset from the left of the text box.
        /// </summary>
        public void MouseClick(MouseClickType clickType, int offset) {
            this.MouseClick(clickType, offset, true);
        }
        
        /// <summary>
        /// Clicks at the specified offset from the left or the right of the text box.
        /// </summary>
        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft) {
            // Coordinates come from the inner text box's screen rectangle, not the outer
            // control's.
            Rectangle rect = this.ExtendedTextBox.GetScreenRectangle();
            int screenX = 0;
            if (offsetFromLeft) {
                screenX = (rect.Left + offset);
            }
            else {
                // Measured inward from the right edge. For example, Right=300 and offset 10 click
                // at X=290.
                screenX = (rect.Right - offset);
            }
            // Vertical center of the box. For example, Y=100 and Bottom=120 give 110.
            int screenY = (rect.Y + ((rect.Bottom - rect.Y) / 2));
            Point clickPoint = new Point(screenX, screenY);
            this.Application.Desktop.Mouse.Click(clickType, clickPoint);
        }
    }
}
