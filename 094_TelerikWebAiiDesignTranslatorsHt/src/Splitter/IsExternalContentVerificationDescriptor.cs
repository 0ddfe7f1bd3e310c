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
	/// Verification descriptor for IsExternalContent properdty from <see cref="RadPane"/>s.
	/// </summary>
	[DataContract(Name = "IsExternalContentVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class IsExternalContentVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public IsExternalContentVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radPane">The wrapping <see cref="Element"/> of the <see cref="RadPane"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public IsExternalContentVerificationDescriptor(Element radPane, bool expectedValue)
			: base("RadSplitterPane", radPane)
		{
			// true becomes Is ("has external content") and false becomes IsNot ("has no external
			// content").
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
					return "external content state";
				}

				// Uses "has" and "has no" rather than "is" and "is not", so the sentence reads
				// naturally for content.
				return String.Format("{0} external content.",
					(IsOrIsNot == SimpleBooleanLogic.Is) ? "has" : "has no");
			}
		}

		/// <summary>
		/// Report failure.
		/// </summary>
		protected override string FailureMessage
		{
			get
			{
				return String.Format("{0}: IsExternalContent verification failed", "RadSplitterPane");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadPane radControl = this.ControlElement.As<RadPane>();

			// The key "IsExternalContent" must match the key read back in Verify.
			dataStore.Add("IsExternalContent", radControl.IsExternalContent);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is means the pane is expected to load external content; IsNot means it is expected
			// not to.
			bool isExpected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
			bool actualValue = dataStore.GetValue<bool>("IsExternalContent");

			// Passes only when the live flag equals the expected one; for example Is with a false
			// live flag fails.
			return new VerificationResult(actualValue == isExpected, this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new IsExternalContentQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadPane.IsExternalContent; the name must match the wrapper
			// property.
			ToCode(typeof(RadPane), "IsExternalContent");
		}

		#endregion
	}
}
