/*
 * Verification descriptor that checks a RadSlider's selection start against an expected integer,
 * as either "is" or "is not". SelectionStart is the serialized, data-driven expected value. Verify
 * reads the live value from RadSliderHtmlControl, ToCode emits matching code, and GetQuickTasks
 * offers the SliderSelectionStart quick task.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider
{
    [Serializable]
    [DataContract(Name = "SliderSelectionStartVerificationDescriptor")]
    [RuleEditor("Slider Selection Start", typeof(SliderSelectionStartVerificationDescriptor))]
    public class SliderSelectionStartVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// This field holds the expected value for the start selection
        /// </summary>
        private int expectedValue;
        
        /// <summary>
        /// Leaves the expected value at 0 and, unlike the other constructor, registers no custom
        /// control type.
        /// </summary>
        public SliderSelectionStartVerificationDescriptor() : base()
        {
        }

        public SliderSelectionStartVerificationDescriptor(Element radSlider, int expectedValue)
            : base(radSlider)
        {
            this.expectedValue = expectedValue;
            // Registers RadSliderHtmlControl as the custom control type for this descriptor's
            // control name.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSliderHtmlControl));
        }

        [System.ComponentModel.Category("Behavior"),
        System.ComponentModel.Description("Start selection of the Slider."), DataDrivenAttribute,
        DataMember(Name = "SelectionStart")]
        public int SelectionStart
        {
            get { return expectedValue; }
            set
            {
                expectedValue = value;
                OnPropertyChanged("SelectionStart");
            }
        }

        protected override string Description
        {
            // The leading space and trailing period are part of the text, e.g. Is with 5 gives "
            // selection start is '5'.".
            get { return string.Format(" selection start {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", expectedValue.ToString()); }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadSliderHtmlControl sliderControl = ControlElement.As<RadSliderHtmlControl>();
            Int32 actualValue = sliderControl.SelectionStart;
            // Under Is any difference fails, and under IsNot equality fails. For example, expected
            // 3 and actual 3 under IsNot throws with expected text "not 3" and actual text "3".
            if (IsOrIsNot == SimpleBooleanLogic.Is ? actualValue != SelectionStart : actualValue == SelectionStart)
            {
                string errMsg = @"RadSlider selection start verification failed";
                string expectedLogValueMessage = IsOrIsNot == SimpleBooleanLogic.Is ? SelectionStart.ToString() : "not " + SelectionStart.ToString();
                throw new VerificationException(targetBrowser, this, errMsg, expectedLogValueMessage, actualValue.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SliderSelectionStart()                
            };
        }

        public override void ToCode()
        {
            base.ToCode();
            string errMsg = @"RadSlider selection start verification failed";
            // Generated code uses the same failure message, compares
            // RadSliderHtmlControl.SelectionStart with this value, and passes whether the check is
            // Is.
            ToCode(errMsg, typeof(RadSliderHtmlControl), "SelectionStart", SelectionStart, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
