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
	/// Verification descriptor for expanded state of <see cref="RadSlidingPane"/>.
	/// </summary>
	[DataContract(Name = "ExpandedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class ExpandedVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public ExpandedVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radSlidingPane">The wrapping <see cref="Element"/> of the <see cref="RadSlidingPane"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public ExpandedVerificationDescriptor(Element radSlidingPane, bool expectedValue)
			: base("RadSlidingPane", radSlidingPane)
		{
			// true becomes Is ("is expanded") and false becomes IsNot ("is not expanded").
			IsOrIsNot = expectedValue == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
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
					return "expanded state";
				}

				return String.Format("{0} expanded.",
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
				return String.Format("{0}: is expanded verification failed", "RadSlidingPane");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadSlidingPane radControl = this.ControlElement.As<RadSlidingPane>();

			// The key "Expanded" must match the key read back in Verify.
			dataStore.Add("Expanded", radControl.Expanded);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is means the sliding pane is expected to be expanded; IsNot means it is expected to
			// be collapsed.
			bool isExpected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
			bool actualValue = dataStore.GetValue<bool>("Expanded");

			// Passes only when the live expanded state equals the expected one; for example IsNot
			// with an expanded pane fails.
			return new VerificationResult(actualValue == isExpected, this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ExpandedQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadSlidingPane.Expanded; the name must match the wrapper
			// property.
			ToCode(typeof(RadSlidingPane), "Expanded");
		}

		#endregion
	}
}
