using System;
using System.ComponentModel;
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
	/// Verification descriptor for PaneCount properdty from <see cref="RadSlidingZone"/>s.
	/// </summary>
	[DataContract(Name = "SlidingPanesCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class SlidingPaneCountVerificationDescriptor : NumberComparerVerificationDescriptor
	{
		#region Data Members ...

		/// <summary>
		/// Expected number of sliding panes; it stays 0 when the parameterless constructor is used
		/// until PaneCount is set.
		/// </summary>
		private int count;

		#endregion

		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public SlidingPaneCountVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radSlidingZone">The wrapping <see cref="Element"/> of the <see cref="RadSlidingZone"/> or derived.</param>
		/// <param name="expectedValue">The expeted value to compare against.</param>
		public SlidingPaneCountVerificationDescriptor(Element radSlidingZone, int expectedValue)
			: base("RadSlidingZone", radSlidingZone)
		{
			// The expected count is stored at record time; for example a zone holding 3 panes
			// records 3.
			this.count = expectedValue;
			TargetsCustomControlTypes.Add(ControlName, typeof(RadSlidingZone));
		}

		#endregion

		#region Semantics ...

		/// <summary>
		/// <see cref="Int32"/>: Specify the SlidingZone pane count value.
		///	</summary>
		[Category("Behavior")]
		[SentenceParam("", IsExtractedValue = true)]
		[DataDriven()]
		[DataMember(Name = "PaneCount")]
		[Description("The SlidingPane count.")]
		public int PaneCount
		{
			get { return this.count; }
			set
			{
				this.count = value;
				OnPropertyChanged("PaneCount");
			}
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
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "sliding pane count";
				}

				// The arguments are placed out of order on purpose, so the compare type prints
				// before the count, as in "sliding pane count 'Equals' '3'".
				return String.Format("sliding pane count '{1}' '{0}'.",
					PaneCount.ToString(), CompareType);
			}
		}

		/// <summary>
		/// Report failure.
		/// </summary>
		protected override string FailureMessage
		{
			get
			{
				return String.Format("{0}: sliding pane count '{1}' verification failed",
					"RadSlidingZone", CompareType);
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadSlidingZone radControl = this.ControlElement.As<RadSlidingZone>();

			// The key "PaneCount" must match the key read back in Verify.
			dataStore.Add("PaneCount", radControl.PaneCount);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// The expected count comes from the field, not from the data store.
			int expectedValue = this.count;
			int actualValue = dataStore.GetValue<int>("PaneCount");

			// The live count is compared against the expected count using the chosen CompareType.
			return new VerificationResult(CompareUtils.NumberCompare(actualValue, expectedValue, this.CompareType), this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new SlidingPaneCountQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// Emits code that reads RadSlidingZone.PaneCount; the name must match the wrapper
			// property.
			ToCode(typeof(RadSlidingZone), "PaneCount");
		}

		#endregion
	}
}
