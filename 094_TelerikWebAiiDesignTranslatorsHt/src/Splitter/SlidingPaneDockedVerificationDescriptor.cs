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
	/// Verification descriptor for Docked properdty from <see cref="RadSlidingPane"/>s.
	/// </summary>
	[DataContract(Name = "SlidingPaneDockedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class SlidingPaneDockedVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public SlidingPaneDockedVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radSlidingPane">The wrapping <see cref="Element"/> of the <see cref="RadSlidingPane"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public SlidingPaneDockedVerificationDescriptor(Element radSlidingPane, bool expectedValue)
			: base("RadSlidingPane", radSlidingPane)
		{
			// true becomes Is ("is docked") and false becomes IsNot ("is not docked").
			IsOrIsNot = expectedValue == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			// Registers the sliding pane type, not RadPane, because Docked is read from
			// RadSlidingPane.
			TargetsCustomControlTypes.Add(ControlName, typeof(RadSlidingPane));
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
					return "docked state";
				}

				return String.Format("{0} docked.",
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
				return String.Format("{0}: is docked verification failed", "RadSlidingPane");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadSlidingPane radControl = this.ControlElement.As<RadSlidingPane>();

			// The key "Docked" must match the key read back in Verify.
			dataStore.Add("Docked", radControl.Docked);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is means the sliding pane is expected to be docked; IsNot means it is expected not
			// to be.
			bool isExpected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
			bool actualValue = dataStore.GetValue<bool>("Docked");

			// Passes only when the live docked state equals the expected one; for example Is with
			// an undocked pane fails.
			return new VerificationResult(actualValue == isExpected, this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new SlidingPaneDockedQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadSlidingPane.Docked; the name must match the wrapper
			// property.
			ToCode(typeof(RadSlidingPane), "Docked");
		}

		#endregion
	}
}
