using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the RadMaskedInput control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class RadMaskedInput : ArtOfTest.WebAii.Silverlight.UI.Control, IRadMaskedInput
    {
        public RadMaskedInput() : base()
        { }

        /// <summary>
        /// Gets the mask pattern of the RadMaskedInput.
        /// </summary>
        public string Mask
        {
            get
            {
                // Read live from the control on every access, unlike the gauge wrappers, which
                // cache their values.
                return (string)GetProperty(RadMaskedInput.maskProperty);
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether the RadMaskedInput has focus.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                // Reflects focus at the moment of the call, so read it after clicking if you want
                // to check focus was gained.
                return (bool)GetProperty(RadMaskedInput.isFocusedProperty);
            }
        }

        /// <summary>
        /// Gets the Text of the RadMaskedInput.
        /// </summary>
        public override string Text
        {
            get
            {
                // Overrides the base Text property so the value comes from the control's own Text
                // automation property.
                return (string)GetProperty(RadMaskedInput.textProperty);
            }
        }

        /// <summary>
        /// Gets the Value of the RadMaskedInput.
        /// </summary>
        public string Value
        {
            get
            {
                return (string)GetProperty(RadMaskedInput.valueProperty);
            }
        }

        /// <summary>
        /// Gets the index of the text insertion point in the ActualContent property.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                // Index into the control's content, which is useful for checking where a click
                // placed the caret.
                return (int)GetProperty(RadMaskedInput.selectionStartProperty);
            }
        }

        /// <summary>
        /// Performs text typing on the RadMaskedInput.
        /// </summary>
        /// <param name="text">The text to type.</param>
        /// <param name="keyPressTime">Time between key presses in milliseconds.</param>
        public void TypeText(string text, int keyPressTime)
        {
            // Types at the current caret position; click first to place the caret.
            TypeTextIntoInput(text, keyPressTime);
        }

        /// <summary>
        /// Performs mouse click on the RadMaskedInput.
        /// </summary>
        /// <param name="clickType">The type of the click.</param>
        public void MouseClick(MouseClickType clickType)
        {
            this.MouseClick(clickType, 0);
        }

        /// <summary>
        /// Performs mouse click on the RadMaskedInput.
        /// </summary>
        /// <param name="clickType">The type of the click.</param>
        /// <param name="offset">The offset of the click relative to the edge of the RadMaskedInput.</param>
        public void MouseClick(MouseClickType clickType, int offset)
        {
            this.MouseClick(clickType, offset, true);
        }

        /// <summary>
        /// Performs mouse click on the RadMaskedInput.
        /// </summary>
        /// <param name="clickType">The type of the click.</param>
        /// <param name="offset">The offset of the click relative to the edge of the RadMaskedInput.</param>
        /// <param name="offsetFromLeft">A value indicating whether the click has to be relative to the left edge or to the right edge of the RadMaskedInput.</param>
        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft)
        {
            // Screen coordinates, so the click lands wherever the control is on the desktop at the
            // time of the call.
            var rect = this.GetScreenRectangle();

            int x = 0;
            if (offsetFromLeft)
            {
                x = rect.Left + offset;
            }
            else
            {
                // Offset is measured inward from the right edge; an offset of 0 gives exactly
                // rect.Right, which may fall just outside the control.
                x = rect.Right - offset;
            }

            // Vertical midpoint, for example Y=100 and Bottom=120 gives y=110.
            int y = rect.Y + (rect.Bottom - rect.Y) / 2;
            var p = new System.Drawing.Point(x, y);
            this.Application.Desktop.Mouse.Click(clickType, p);
        }
        
        private static AutomationProperty maskProperty = new AutomationProperty("Mask", typeof(string));
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
        public static AutomationProperty textProperty = new AutomationProperty("Text", typeof(string));
        public static AutomationProperty valueProperty = new AutomationProperty("Value", typeof(string));
        public static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(int));

        private void TypeTextIntoInput(string text, int keyPressTime)
        {
            User.TypeText(text, keyPressTime, false);
        }
    }
}
