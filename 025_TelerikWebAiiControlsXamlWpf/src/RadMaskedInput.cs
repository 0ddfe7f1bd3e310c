/*
 * Wraps a masked input control: it reads Text, Value, Mask, IsFocused and SelectionStart through
 * automation properties and drives the control with screen-coordinate mouse clicks and typed
 * keystrokes. The shorter MouseClick overloads pass default arguments down to the three-argument
 * one, which computes a point on the control's vertical middle measured from its left or right
 * edge.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadMaskedInput : Control, IRadMaskedInput
    {
        private static AutomationProperty maskProperty = new AutomationProperty("Mask", typeof(string));
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));

        /// <summary>
        /// These three descriptors are public and static, so code outside the class can pass the
        /// same ones to GetProperty.
        /// </summary>
        public static AutomationProperty textProperty = new AutomationProperty("Text", typeof(string));
        public static AutomationProperty valueProperty = new AutomationProperty("Value", typeof(string));
        public static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(int));

        public RadMaskedInput()
            : base()
        { }

        /// <summary>
        /// Defaults to offset 0 measured from the left, so the click lands on the control's left
        /// edge at mid-height.
        /// </summary>
        public void MouseClick(MouseClickType clickType)
        {
            MouseClick(clickType, 0);
        }

        public void MouseClick(MouseClickType clickType, int offset)
        {
            MouseClick(clickType, offset, true);
        }

        /// <summary>
        /// The offset counts inward from the chosen edge: with Left 100, Right 300 and offset 10, X
        /// is 110 measured from the left or 290 measured from the right.
        /// </summary>
        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft)
        {
            System.Drawing.Rectangle controlRect = GetScreenRectangle();
			int clickPointX=0;
            if (offsetFromLeft)
            {
                clickPointX = controlRect.Left + offset;
            }
            else
            {
                clickPointX = controlRect.Right - offset;
            }
            // Y is the vertical midpoint: for Y 50 and Bottom 70 it is 50 + 20/2 = 60, and integer
            // division rounds an odd height down.
            int clickPointY = controlRect.Y + ((controlRect.Bottom - controlRect.Y)/2);
            System.Drawing.Point clickPoint = new System.Drawing.Point(clickPointX, clickPointY);

            // The click goes to desktop coordinates, so anything covering that point on screen
            // receives it instead of the control.
            Application.Desktop.Mouse.Click(clickType, clickPoint);
        }

        public override string Text
        {
            get
            {
                return (string)this.GetProperty(textProperty);
            }
        }

        public string Value
        {
            get
            {
                return (string)this.GetProperty(valueProperty);
            }
        }

        public string Mask
        {
            get
            {
                return (string)this.GetProperty(maskProperty);
            }
        }

        public bool IsFocused
        {
            get
            {
                return (bool)this.GetProperty(isFocusedProperty);
            }
        }

        public int SelectionStart
        {
            get
            {
                return (int)this.GetProperty(selectionStartProperty);
            }
        }

        /// <summary>
        /// Types through User.TypeText, passing keyPressTime as the per-key time.
        /// </summary>
        public void TypeText(string text, int keyPressTime)
        {
            TypeTextIntoInput(text, keyPressTime);
        }

        private void TypeTextIntoInput(string text, int keyPressTime)
        {
            User.TypeText(text, keyPressTime, false);
        }
    }
}
