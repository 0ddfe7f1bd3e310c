/*
 * Wraps a chart's text box element for automated tests, exposing its text and letting a test click
 * it at a chosen horizontal position on screen. The three MouseClick overloads chain down to the
 * one that reads the control's screen rectangle. That overload picks an x coordinate from the left
 * or right edge plus an offset, and clicks at the vertical middle through the desktop mouse.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ChartTextBox : Control
    {
        #region Public
        public ChartTextBox() { }
        /// <summary>
        /// Resolves the tag through the mapping key that InitializeMappings registers.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return Mappings.Get("textbox");
            }
        }
        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("textbox", "textbox");
        }
        public string Text { get { return this.TextBox.Text; } }
        public TextBox TextBox
        {
            get;
            set;
        }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        public void MouseClick(MouseClickType clickType)
        {
            this.MouseClick(clickType, 0);
        }
        public void MouseClick(MouseClickType clickType, int offset)
        {
            this.MouseClick(clickType, offset, true);
        }
        /// <summary>
        /// Example: for a rectangle with Left 100, Right 300, Y 50 and Bottom 70, offset 10 from
        /// the left clicks at (110, 60), and offset 10 from the right clicks at (290, 60).
        /// </summary>
        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft)
        {
            System.Drawing.Rectangle controlRect = this.GetScreenRectangle();
            int xCoordinate = 0;
            if (offsetFromLeft)
            {
                xCoordinate = controlRect.Left + offset;
            }
            else
            {
                xCoordinate = controlRect.Right - offset;
            }
            int yCoordinate = controlRect.Y + (controlRect.Bottom - controlRect.Y) / 2;
            System.Drawing.Point clickPoint = new System.Drawing.Point(xCoordinate, yCoordinate);
            this.Application.Desktop.Mouse.Click(clickType, clickPoint);
        }
        #endregion
    }
}
