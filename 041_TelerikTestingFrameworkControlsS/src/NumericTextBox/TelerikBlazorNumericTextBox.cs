/*
 * Drives a Telerik Blazor numeric text box through its inner input and its optional spinner
 * arrows. AssignElement finds the input and arrows once, using different class names before and
 * from R32021. The other members use those stored elements, so AssignElement must succeed before
 * any read or write. ReadValue focuses the input and parses the displayed text, while WriteValue
 * selects all with Ctrl+A and then types or deletes. Increment and Decrement click the arrows and
 * do nothing when the box has none.
 */
using System;
using System.Threading;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Windows.Forms;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.NumericTextBox
{
    public partial class TelerikBlazorNumericTextBox : TelerikBlazorContainerControlBase
    {
        /// <summary>
        /// Found in AssignElement; the arrow fields stay null when the box has no spinner, which
        /// HasArrows reports.
        /// </summary>
        private HtmlInputControl input;
        private HtmlControl up;
        private HtmlControl down;

        public TelerikBlazorNumericTextBox() : base() { }

        public TelerikBlazorNumericTextBox(Element element) : base(element) { }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = new HtmlFindExpression(TelerikBlazorNumericTextBoxConstants.FindExpression );
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (this.ValidateControl())
            {
                // Before R32021 the input has k-input-inner and the arrows k-spinner-increase and
                // k-spinner-decrease. From R32021 on they are k-input, k-link-increase and
                // k-link-decrease.
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    input = this.Find.ByExpression(TelerikBlazorNumericTextBoxConstants.InputFindExpression).As<HtmlInputControl>();
                    // The null-conditional leaves the field null when an arrow is missing instead
                    // of failing.
                    up = this.Find.ByExpression(TelerikBlazorNumericTextBoxConstants.UpArrowFindExpression)?.As<HtmlControl>();
                    down = this.Find.ByExpression(TelerikBlazorNumericTextBoxConstants.DownArrowFindExpression)?.As<HtmlControl>();
                }
                else
                {
                    input = this.Find.ByExpression(TelerikBlazorNumericTextBoxConstants.R32021InputFindExpression).As<HtmlInputControl>();
                    up = this.Find.ByExpression(TelerikBlazorNumericTextBoxConstants.R32021UpArrowFindExpression)?.As<HtmlControl>();
                    down = this.Find.ByExpression(TelerikBlazorNumericTextBoxConstants.R32021DownArrowFindExpression)?.As<HtmlControl>();
                }
                
            }
        }

        public double ReadValue(int readDelay = 500)
        {
            // Focus the input so that its content is formatted with the default culture, which the C# parser expects if we need to do more text conversion.
            this.OwnerBrowser.Window.SetFocus();
            input.Focus();
            // The pause gives the page time to reformat the text after focus; a slower page needs
            // a larger readDelay.
            Thread.Sleep(readDelay);

            double value;

            // TryParse uses the current culture, and text it cannot parse, an empty box included,
            // returns NaN. For example, "1,234.5" parses as 1234.5 under an en-US culture.
            if (double.TryParse(input.Value, out value))
            {
                return value;
            }
            return double.NaN;
        }

        public void WriteValue(double value, IFormatProvider formatProvider = null, int writeDelay = 500, int keyPressDelay = 50)
        {
            // A null formatProvider formats with the current culture; 3.5 under a German culture
            // becomes "3,5".
            string valueAsString = value.ToString(formatProvider);

            // The browser window needs OS focus because the keys below go through the desktop
            // keyboard, not the DOM.
            this.OwnerBrowser.Window.SetFocus();

            // Select all the content in the input
            input.Focus();
            Thread.Sleep(writeDelay);

            // Ctrl+A selects the existing text so the next key replaces it rather than adding to
            // it.
            this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(Keys.A | Keys.Control, keyPressDelay);

            /// Write the value:

            /// If it is NaN delete the input
            if (double.IsNaN(value))
            {
                // NaN clears the box instead of typing text; valueAsString goes unused in this
                // branch.
                this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(Keys.Delete, keyPressDelay);
            }
            /// If not use "TypeText" method which effectively puts the text in the input
            else
            {
                this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueAsString, keyPressDelay);
            }

            // Refreshes so later reads of the control see the typed value.
            this.Refresh();
        }

        public void Increment(int count = 1, int delay = 500)
        {
            // Without an up arrow the call returns at once and count is ignored.
            if (up == null)
            {
                return;
            }

            // Each click is followed by the delay, so count 3 with delay 500 waits about 1.5
            // seconds in total. A count of 0 or less clicks nothing.
            for (int i = 0; i < count; i++)
            {
                up.MouseClick();

                System.Threading.Thread.Sleep(delay);
            }
        }

        public void Decrement(int count = 1, int delay = 500)
        {
            // Without a down arrow the call returns at once, mirroring Increment.
            if (down == null)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                down.MouseClick();

                System.Threading.Thread.Sleep(delay);
            }
        }

        /// <summary>
        /// Returns the stored input's current value as raw text, without the focusing and parsing
        /// that ReadValue does.
        /// </summary>
        public string DisplayText =>
            this.input.Value;

        public bool IsValid
        {
            get
            {
                // The valid state is read from the container's class: k-valid before R32021,
                // k-state-valid from then on.
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    return this.CssClass.Contains(TelerikBlazorNumericTextBoxConstants.CssValidStateClass);
                }
                else
                {
                    return this.CssClass.Contains(TelerikBlazorNumericTextBoxConstants.R32021CssValidStateClass);
                }
            }

        }

        public bool HasArrows
        {
            get
            {
                // True only when both arrows were found in AssignElement.
                return up != null && down != null;
            }

        }
    }
}
