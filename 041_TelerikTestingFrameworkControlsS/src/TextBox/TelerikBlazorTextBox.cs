using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Threading;
using ArtOfTest.WebAii.Controls;
using System;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TextBox
{
    /// <summary>
    /// Text box. Typing goes through the OS keyboard, so the browser window must have focus.
    /// </summary>
    public class TelerikBlazorTextBox : TelerikBlazorContainerControlBase
    {
        private HtmlInputControl input;
        private HtmlControl floatingLabel;

        public TelerikBlazorTextBox() { }

        public TelerikBlazorTextBox(Element element) : base(element) { }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorTextBoxConstants.FindExpression);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl()) {
                if (TelerikComponentsVersion < TelerikComponentsVersion.R32021) {
                    input = Find.ByExpression("tagname=input", "class=~k-input-inner").As<HtmlInputControl>();
                } else {
                    // For later versions, the matched element is the input itself.
                    input = e.As<HtmlInputControl>();
                }

                // A floating label is looked for only when the parent is the floating label
                // container; otherwise the label text reads as empty.
                if (BaseElement.Parent?.CssClassAttributeValue.Contains(TelerikBlazorTextBoxConstants.CssFloatingLabelContainerClass) ?? false) {
                    floatingLabel = BaseElement.Parent.As<HtmlContainerControl>()?.Find.ByExpression<HtmlControl>(TelerikBlazorTextBoxConstants.FloatingLabelFindExpression);
                }
            }
        }

        /// <summary>
        /// Reads the current value of the TextBox `value` attribute
        /// </summary>
        /// <param name="readDelay">A hard wait in ms. before reading the value. Make the delay longer if the value doesn't seem to update before reading. Default is 500.</param>
        /// <returns>The current control value</returns>
        public string ReadValue(int readDelay = 500)
        {
            // This will automatically focus the control 
            OwnerBrowser.Window.SetFocus();
            input.Focus();
            Thread.Sleep(readDelay); // Give the mouse and keyboard time to travel to the element and initiate an onblur event
            return input.Value;
        }

        /// <summary>
        /// Writes a value to the control. Optionally waits the specified `writeDelay` ms. after performing the action before returning, and `keyPressDelay` ms. between sequential key presses.
        /// </summary>
        /// <param name="value">The value to write to the control</param>
        /// <param name="writeDelay">Time in ms. to wait after performing the write action before returning; used to allow the control to properly handle events. Default is 500.</param>
        /// <param name="keyPressDelay">Time in ms. to wait between sequential key presses. Default is 50.</param>
        public void WriteValue(string value, int writeDelay = 500, int keyPressDelay = 50)
        { 
            OwnerBrowser.Window.SetFocus();
            input.Focus();
            Thread.Sleep(writeDelay); // Give the mouse and keyboard time to travel to the element and initiate an onfocus event
            // Ctrl+A selects the existing text, so the typed text replaces it instead of being
            // appended.
            OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control, keyPressDelay);

            // Null or empty input clears the field with Delete, because typing nothing would leave
            // the selection in place.
            if (string.IsNullOrEmpty(value))
            {
                OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Delete, keyPressDelay);
            }
            else
            {
                OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(value, keyPressDelay);
            }
            Refresh();
        }

        public string DisplayText
        {
            get
            {
                return GetText();
            }
        }


        /// <summary>
        /// Returns the floating label text.
        /// </summary>
        /// <returns>Floating label text</returns>
        public string FloatingLabelText {
            get {
                return floatingLabel?.GetValue<string>("innerText") ?? string.Empty;
            }
        }

        public bool IsValid
        {
            get
            {
                // The invalid-state class name depends on the library version.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R32021) return !CssClass.Contains(TelerikBlazorTextBoxConstants.CssInvalidStateClass);

                return !CssClass.Contains(TelerikBlazorTextBoxConstants.R32021CssInvalidStateClass);
            }
        }

        /// <summary>
        /// Any error reading the value yields an empty string instead of throwing.
        /// </summary>
        protected virtual string GetText()
        {
            try
            {
                return input?.Value ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
