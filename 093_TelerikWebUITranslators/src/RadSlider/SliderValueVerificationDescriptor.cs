using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.Web.UI.Translators.RadSlider
{
	/// <summary>
	/// Validates the current slider's value.
	/// </summary>
    [Serializable]
	[RuleEditor("Slider Value", typeof(SliderValueVerificationDescriptor))]
    [DataContract(Name="SliderValueVerificationDescriptor")]
	public class SliderValueVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		/// <summary>
		/// Expected slider value; compared exactly as an integer, so fractional slider values are
		/// not represented.
		/// </summary>
		private int expectedValue;

		/// <summary>
		/// Verification Descritor for testing the value of a Slider control.
		/// </summary>
		/// <param name="radSlider">The radSlider used by this descritor.</param>
		/// <param name="expectedValue">The expected value to verify.</param>
		public SliderValueVerificationDescriptor(Element radSlider, int expectedValue)
			: base(radSlider)
		{
			// Targets RadSliderHtmlControl so generated code wraps the element as that type.
			this.expectedValue = expectedValue;

			// Add custom controls targeted
			this.TargetsCustomControlTypes.Add(this.ControlName,
				typeof(RadSliderHtmlControl));
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public SliderValueVerificationDescriptor() { }

		/// <summary>
		/// Gets or sets the Slider value.
		/// </summary>
		[DataDriven]
		[Category("Behavior")]
        [DataMember(Name="SliderValue")]
		[Description("Current value of the Slider.")]
		public int SliderValue
		{
			get
			{
				return expectedValue;
			}
			set
			{
				expectedValue = value;
                // Data-driven binding can replace this value per iteration.
                OnPropertyChanged("SliderValue");
			}
		}

		/// <summary>
		/// Gets the description of the verification task.
		/// </summary>
		protected override string Description
		{
			get
			{
                // Example: Is with 40 gives " value is '40'."
                return string.Format(" value {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", expectedValue.ToString());
			}
		}

		/// <summary>
		/// Verify the value of a Slider control.
		/// </summary>
		/// <param name="targetBrowser">The target browser to execute the verification on.</param>
		public override void Verify(Browser targetBrowser)
		{
			RadSliderHtmlControl ctrl = this.ControlElement.As<RadSliderHtmlControl>();
			// CurrentValue is read live from the page when the check runs.
			int actualValue = ctrl.CurrentValue;
            int expectedLocalValue = this.SliderValue;

			// Is fails on mismatch; IsNot fails only on an exact match.
			if ((this.IsOrIsNot == SimpleBooleanLogic.Is && actualValue != expectedLocalValue) ||
				(this.IsOrIsNot == SimpleBooleanLogic.IsNot && actualValue == expectedLocalValue))
			{
				string message = "RadSlider value verification failed";
                string expectedText = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? expectedLocalValue.ToString() : "not " + expectedLocalValue.ToString();
				throw new VerificationException(targetBrowser, this, message, expectedText, actualValue.ToString());
			}
		}

		/// <summary>
		/// Gets quick tasks for this descriptor
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] {
				new SliderValue()
			};
		}

		/// <summary>
		/// Create the actual code that performs this verification
		/// </summary>
		/// <returns>Generated code</returns>
		public override void ToCode()
		{
			base.ToCode();

            string message = "RadSlider value verification failed";
            // "SliderValue" is emitted as the member name on RadSliderHtmlControl, while Verify
            // reads CurrentValue; the generated path has to exist on that type.
            this.ToCode(message,
                typeof(RadSliderHtmlControl),
                "SliderValue",
                SliderValue,
                IsOrIsNot == SimpleBooleanLogic.Is);

		}

	}
}
