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
	/// Verification descriptor for Locked properdty from <see cref="RadPane"/>s.
	/// </summary>
	[DataContract(Name = "IsLockedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class IsLockedVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public IsLockedVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radPane">The wrapping <see cref="Element"/> of the <see cref="RadPane"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public IsLockedVerificationDescriptor(Element radPane, bool expectedValue)
			: base("RadSplitterPane", radPane)
		{
			// true becomes Is ("is locked") and false becomes IsNot ("is not locked").
			IsOrIsNot = expectedValue == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			TargetsCustomControlTypes.Add(ControlName, typeof(RadPane));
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
					return "locked state";
				}

				return String.Format("{0} locked.",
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
				return String.Format("{0}: is locked verification failed", "RadSplitterPane");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadPane radControl = this.ControlElement.As<RadPane>();

			// The key "Locked" must match the key read back in Verify.
			dataStore.Add("Locked", radControl.Locked);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is means the pane is expected to be locked; IsNot means it is expected to be
			// unlocked.
			bool isExpected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
			bool actualValue = dataStore.GetValue<bool>("Locked");

			// Passes only when the live lock state equals the expected one; for example IsNot with
			// a locked pane fails.
			return new VerificationResult(actualValue == isExpected, this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new IsLockedQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadPane.Locked; the name must match the wrapper property.
			ToCode(typeof(RadPane), "Locked");
		}

		#endregion
	}
}
