using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
	/// <summary>
	/// The contract name and namespace are what saved tests were written with; changing either
	/// stops existing steps from loading.
	/// </summary>
	[DataContract(Name = "ClickToOpenVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class ClickToOpenVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public ClickToOpenVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radSlidingZone">The wrapping <see cref="Element"/> of the <see cref="RadSlidingZone"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public ClickToOpenVerificationDescriptor(Element radSlidingZone, bool expectedValue)
			: base("RadSlidingZone", radSlidingZone)
		{
			// true becomes Is ("click to open is on") and false becomes IsNot ("click to open is
			// not on").
			IsOrIsNot = expectedValue == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			TargetsCustomControlTypes.Add(ControlName, typeof(RadSlidingZone));
		}

		#endregion

		#region Base Descriptor Overrides ...

		/// <summary>
		/// Describe the verification.
		/// </summary>
		protected override string Description
		{
			get
			{
				// Extraction steps show only the property being checked, without the expected state.
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "click to open state";
				}

				return String.Format("click to open {0} on.",
					(IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
			}
		}

		/// <summary>
		/// Report failure.
		/// </summary>
		protected override string FailureMessage
		{
			get
			{
				return String.Format("{0}: click to open verification failed", "RadSlidingZone");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// ClickToOpen is read from the sliding zone, so the target element must wrap a
			// RadSlidingZone.
			RadSlidingZone radControl = this.ControlElement.As<RadSlidingZone>();

			// The key "ClickToOpen" must match the key read back in Verify.
			dataStore.Add("ClickToOpen", radControl.ClickToOpen);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is means panes are expected to open on click; IsNot means they are expected not to.
			bool isExpected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
			bool actualValue = dataStore.GetValue<bool>("ClickToOpen");

			// Passes only when the live flag equals the expected one; for example Is with click to
			// open off fails.
			return new VerificationResult(actualValue == isExpected, this.FailureMessage);
		}

		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ClickToOpenQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadSlidingZone.ClickToOpen; the name must match the wrapper
			// property.
			ToCode(typeof(RadSlidingZone), "ClickToOpen");
		}

		#endregion
	}
}
