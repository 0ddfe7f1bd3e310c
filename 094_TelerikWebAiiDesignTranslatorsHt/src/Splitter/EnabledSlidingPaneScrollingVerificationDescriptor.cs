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
	[DataContract(Name = "EnabledSlidingPaneScrollingVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class EnabledSlidingPaneScrollingVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public EnabledSlidingPaneScrollingVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radSlidingPane">The wrapping <see cref="Element"/> of the <see cref="RadSlidingPane"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public EnabledSlidingPaneScrollingVerificationDescriptor(Element radSlidingPane, bool expectedValue)
			: base("RadSlidingPane", radSlidingPane)
		{
			// true becomes Is ("scrolling is enabled") and false becomes IsNot ("scrolling is not
			// enabled").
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
					return "scrolling enabled state";
				}

				return String.Format("scrolling {0} enabled.",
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
				return String.Format("{0}: scrolling enabled verification failed", "RadSlidingPane");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadSlidingPane radControl = this.ControlElement.As<RadSlidingPane>();

			// Same key as the RadPane scrolling check, but here the value is read from the sliding
			// pane wrapper.
			dataStore.Add("ScrollingEnabled", radControl.ScrollingEnabled);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is means scrolling is expected to be on; IsNot means it is expected to be off.
			bool isExpected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
			bool actualValue = dataStore.GetValue<bool>("ScrollingEnabled");

			// Passes only when the live scrolling state equals the expected one; for example Is
			// with scrolling off fails.
			return new VerificationResult(actualValue == isExpected, this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new EnabledSlidingPaneScrollingQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadSlidingPane.ScrollingEnabled; the name must match the
			// wrapper property.
			ToCode(typeof(RadSlidingPane), "ScrollingEnabled");
		}

		#endregion
	}
}
