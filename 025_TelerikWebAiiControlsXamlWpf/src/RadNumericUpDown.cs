/*
 * Wraps a numeric up-down control. It exposes editability, focus, displayed content text, custom
 * unit and repeat timing as automation properties. It changes the value by clicking the increase
 * and decrease repeat buttons or by turning the mouse wheel over its text box. Template parts are
 * found by name through XamlControlHelper, so these lookups depend on the part names textbox,
 * increase and decrease in the control template.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadNumericUpDown : RangeBase, IRadNumericUpDown
    {
        private static AutomationProperty repeatIntervalProperty = new AutomationProperty("RepeatInterval", typeof(int));
        private static AutomationProperty delayProperty = new AutomationProperty("Delay", typeof(int));
        private static AutomationProperty isEditableProperty = new AutomationProperty("IsEditable", typeof(bool));
        /// <summary>
        /// IsFocused is backed by IsKeyboardFocusWithin, so it is true when keyboard focus is on
        /// the control or on any element inside it, such as the text box.
        /// </summary>
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsKeyboardFocusWithin", typeof(bool));
        private static AutomationProperty contentTextProperty = new AutomationProperty("ContentText", typeof(string));
        private static AutomationProperty customUnitProperty = new AutomationProperty("CustomUnit", typeof(string));

        public RadNumericUpDown()
            : base()
        {
        }

        public bool IsEditable
        {
            get
            {
                return (bool)this.GetProperty(isEditableProperty);
            }
        }

        public bool IsFocused
        {
            get
            {
                return (bool)this.GetProperty(isFocusedProperty);
            }
        }

        public string ContentText
        {
            get
            {
                return (string)this.GetProperty(contentTextProperty);
            }
        }

        public string CustomUnit
        {
            get
            {
                return (string)this.GetProperty(customUnitProperty);
            }
        }

        public int RepeatInterval
        {
            get
            {
                return (int)this.GetProperty(repeatIntervalProperty);
            }
        }

        public int Delay
        {
            get
            {
                return (int)this.GetProperty(delayProperty);
            }
        }

        public FrameworkElement TextBoxElement
        {
            get
            {
                // Looks up the template part named textbox; both TextBoxMouseWheel and callers use
                // it as the point of mouse interaction.
                return XamlControlHelper.FindElementByName(this, "textbox");
            }
        }

        public void IncreaseValue()
        {
            RepeatButtonClick("increase");
        }

        public void DecreaseValue()
        {
            RepeatButtonClick("decrease");
        }

        public void TextBoxMouseWheel(int delta, MouseWheelTurnDirection direction)
        {
           // The center of the textbox part's screen rectangle is the click point; TurnWheel takes
           // no point, so the wheel turns wherever that click left the pointer.
           System.Drawing.Point center = UserInteractionHelper.GetCenterPoint(TextBoxElement.GetScreenRectangle());

            Application.Desktop.Mouse.Click(MouseClickType.LeftClick, center); // make the control focused by clicking on it
            Application.Desktop.Mouse.TurnWheel(delta, direction);
        }

        /// <summary>
        /// Each call is one click on the named RepeatButton, not a press held long enough to
        /// trigger repeats.
        /// </summary>
        private void RepeatButtonClick(string buttonName)
        {
            XamlControlHelper.FindElementByName(this, buttonName).CastAs<RepeatButton>().User.Click();
        }
    }
}
