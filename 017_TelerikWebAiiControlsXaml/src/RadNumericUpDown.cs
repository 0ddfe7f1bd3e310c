using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadNumericUpDown in the automation infrastructure.
    /// </summary>
    public class RadNumericUpDown : RangeBase, IRadNumericUpDown
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="RadNumericUpDown"/> class.
        /// </summary>
        public RadNumericUpDown()
        {
        }

        #endregion Ctor

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the current element is editable.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetProperty(isEditableProperty); }
        }

        /// <summary>
        /// Gets a value indicating whether the current element is focused.
        /// </summary>
        public bool IsFocused
        {
            get { return (bool)GetProperty(isFocusedProperty); }
        }

        /// <summary>
        /// Gets the content text of the current element.
        /// </summary>
        public string ContentText
        {
            get { return (string)GetProperty(contentTextProperty); }
        }

        /// <summary>
        /// Gets the custom unit text of the current element.
        /// </summary>
        public string CustomUnit
        {
            get { return (string)GetProperty(customUnitProperty); }
        }

        /// <summary>
        /// Gets the repeat interval of the current element.
        /// </summary>
        public int RepeatInterval
        {
            get { return (int)GetProperty(repeatIntervalProperty); }
        }

        /// <summary>
        /// Gets the delay of the current element.
        /// </summary>
        public int Delay
        {
            get { return (int)GetProperty(delayProperty); }
        }

        /// <summary>
        /// The FrameworkElement instance wrapper of InnerTextBox child.
        /// </summary>
        public FrameworkElement TextBoxElement
        {
            get
            {
                // This looks up the element by name each time, without caching it.
                return ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "textbox");
            }
        }

        /// <summary>
        /// The obsolete message names ItemElements, but this class has no such member;
        /// TextBoxElement returns the same named part.
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public PickerTextBox TextBox
        {
            get
            {
                return this.Find.ByName<PickerTextBox>("textbox");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Increases the current value of the current element.
        /// </summary>
        public void IncreaseValue()
        {
            RepeatButtonClick("increase");
        }

        /// <summary>
        /// Decreases the current value of the current element.
        /// </summary>
        public void DecreaseValue()
        {
            RepeatButtonClick("decrease");
        }

        /// <summary>
        /// Scrolls up to increase or down to decrease the value.
        /// </summary>
        public void TextBoxMouseWheel(int delta, MouseWheelTurnDirection direction)
        {
            // Rotate the mouse wheel
            // We need to Focus on MY web page before we can turn wheel
            System.Drawing.Point middle = this.TextBoxElement.GetScreenRectangle().GetCenterPoint();

            Application.Desktop.Mouse.Click(MouseClickType.LeftClick, middle);

            // The wheel is turned on the desktop mouse, so it goes to whatever is under the
            // pointer, which the click above has just placed over the text box.
            Application.Desktop.Mouse.TurnWheel(delta, direction);
        }

        private void RepeatButtonClick(string buttonName)
        {
            // The button is found by its template name, "increase" or "decrease", and then clicked
            // once as a RepeatButton.
            FrameworkElement button = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, buttonName);

            button.CastAs<RepeatButton>().User.Click();
        }

        #endregion Methods

        private static AutomationProperty repeatIntervalProperty = new AutomationProperty("RepeatInterval", typeof(int));
        private static AutomationProperty delayProperty = new AutomationProperty("Delay", typeof(int));
        private static AutomationProperty isEditableProperty = new AutomationProperty("IsEditable", typeof(bool));
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
        private static AutomationProperty contentTextProperty = new AutomationProperty("ContentText", typeof(string));
        private static AutomationProperty customUnitProperty = new AutomationProperty("CustomUnit", typeof(string));
    }
}
