/*
 * Verification step that compares a slider's selection end with an expected integer under an Is or
 * IsNot rule. The expected value lives in one field, exposed as the data-driven SelectionEnd
 * property. Verify reads the live value, applies the rule and throws on failure. ToCode writes the
 * same comparison as code, and GetQuickTasks offers the selection end quick task.
 */
namespace Telerik.Web.UI.Translators.RadSlider
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;

    [Serializable()]
    [RuleEditor("Slider Selection End", typeof(SliderSelectionEndVerificationDescriptor))]
    [DataContract(Name = "SliderSelectionEndVerificationDescriptor")]
    public class SliderSelectionEndVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backing field for SelectionEnd; Description reads it directly, while Verify and ToCode
        /// read it through the property.
        /// </summary>
        int expectedValue; //Expected value

        public SliderSelectionEndVerificationDescriptor() { }

        /// <summary>
        /// Constructs a SliderSelectionEndVerificationDescriptor object
        /// </summary>
        /// <param name="radSlider">RadSlider</param>
        /// <param name="expectedValue">Expected SelectionEnd</param>
        public SliderSelectionEndVerificationDescriptor(Element radSlider, int expectedValue)
            : base(radSlider)
        {
            // Only the expected value is stored; this constructor does not set the Is or IsNot
            // rule.
            this.expectedValue = expectedValue;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSliderHtmlControl));
        }

        /// <summary>
        /// Stores the expected selection End
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [Description("End selection of the Slider.")]
        [DataMember(Name = "SelectionEnd")]
        public int SelectionEnd
        {
            get { return this.expectedValue; }
            // Raises change notification for SelectionEnd after the value is stored.
            set { this.expectedValue = value; OnPropertyChanged("SelectionEnd"); }
        }

        protected override string Description
        {
            // For example, an Is rule with 40 gives: selection end is '40'. The leading space is
            // part of the text.
            get { return string.Format(" selection end {0} '{1}'.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.expectedValue.ToString()); }
        }


        public override void Verify(Browser targetBrowser)
        {
            RadSliderHtmlControl slider = this.ControlElement.As<RadSliderHtmlControl>();
            int currentValue = slider.SelectionEnd; //Gets the selection End of the Slider
            // This local has the same name as the field but reads the same value through the
            // property.
            int expectedValue = SelectionEnd;
            bool comparedOutput = (currentValue == expectedValue);

            // An Is rule fails when the values differ and an IsNot rule fails when they match; for
            // example, IsNot with expected 40 and actual 40 throws.
            if (IsOrIsNot == SimpleBooleanLogic.Is ? !comparedOutput : comparedOutput)
            {
                string diagnostics = "RadSlider selection end verification failed";
                // Under IsNot the expected text gets a prefix, giving: not 40.
                string expectedMessage = (IsOrIsNot == SimpleBooleanLogic.Is) ? expectedValue.ToString() : "not " + expectedValue.ToString();
                throw new VerificationException(targetBrowser, this, diagnostics, expectedMessage, currentValue.ToString());
            }
        }

        /// <summary>
        /// Get the quick tasks that apply to the selection End
        /// </summary>
        /// <returns>SelectionEnd quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new SliderSelectionEnd()
            };
        }

        public override void ToCode()
        {
            base.ToCode();

            string verificationMessage = "RadSlider selection end verification failed";
            // Passes the property name, the expected value and whether the rule is Is, alongside
            // the same failure message Verify uses.
            ToCode(verificationMessage, typeof(RadSliderHtmlControl), "SelectionEnd", this.SelectionEnd, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
