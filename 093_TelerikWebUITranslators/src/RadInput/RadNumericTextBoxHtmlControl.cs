/*
 * Extends the RadInput wrapper for a numeric text box. Numeric state and limits are read or set
 * through client script calls, and the spin buttons are clicked by raising mouse events.
 * AssignElement finds the up and down anchors by class when the element is a numeric text box.
 * SpinUpClick and SpinDownClick then send a mouse-down followed by a mouse-up to those anchors.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

using System;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class RadNumericTextBoxHtmlControl : RadInputHtmlControl
    {
        /// <summary>
        /// The anchors stay null until AssignElement finds them. They are still null afterwards if
        /// the anchors were not found or the input type is not NumericTextBox.
        /// </summary>
        private HtmlAnchor spinUp;
        private HtmlAnchor spinDown;

        public bool IsNegative
        {
            get
            {
                return this.CallMethod<bool>("isNegative()");
            }
        }

        public bool ShowSpinButtons
        {
            get
            {
                return this.CallMethod<bool>("get_showSpinButtons()");
            }
        }

        public int MaxValue
        {
            get
            {
                return this.CallMethod<int>("get_maxValue()");
            }

            set
            {
                // The value is quoted inside the script call, so 100 is sent as
                // set_maxValue('100').
                CallMethod<int>(string.Format("set_maxValue('{0}')", value));
            }
        }

        public int MinValue
        {
            get
            {
                return this.CallMethod<int>("get_minValue()");
            }

            set
            {
                CallMethod<int>(string.Format("set_minValue('{0}')", value));
            }
        }

        public void SpinUpClick()
        {
            this.SpinButtonClick(this.spinUp);
        }

        public void SpinDownClick()
        {
            this.SpinButtonClick(this.spinDown);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (this.InputType == RadInputControlType.NumericTextBox)
            {
                this.spinUp = this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=riUp" });
                this.spinDown = this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=riDown" });
            }
        }

        private void SpinButtonClick(HtmlAnchor spinButton)
        {
            // Throws when AssignElement found no anchor for this button.
            if (spinButton == null)
            {
                throw new System.InvalidOperationException("NumericTextBox spin buttons are not enabled!");
            }

            this.OwnerBrowser.Actions.InvokeEvent(spinButton.BaseElement, ScriptEventType.OnMouseDown);
            this.OwnerBrowser.Actions.InvokeEvent(spinButton.BaseElement, ScriptEventType.OnMouseUp);
        }
    }
}
