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
	/// Verification descriptor for SlideDirection properdty from <see cref="RadSlidingZone"/>s.
	/// </summary>
	[DataContract(Name = "SlideDirectionVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Serializable]
	public class SlideDirectionVerificationDescriptor : StringComparerVerificationDescriptor
	{
		#region Data Members ...

		/// <summary>
		/// Expected slide direction; it holds the enum default when the parameterless constructor
		/// is used until SlideDirection is set.
		/// </summary>
		private SplitterSlideDirection direction;

		#endregion

		#region Public Constructors ...


		/// <summary>
		/// Ctor.
		/// </summary>
		public SlideDirectionVerificationDescriptor()
			: base()
		{

		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radSlidingZone">The wrapping <see cref="Element"/> of the <see cref="RadSlidingZone"/> or derived.</param>
		/// <param name="direction">The expected value to compare against.</param>
		public SlideDirectionVerificationDescriptor(Element radSlidingZone, SplitterSlideDirection direction)
			: base("RadSlidingZone", radSlidingZone)
		{
			// The direction is stored as the enum, even though the base class compares strings.
			this.direction = direction;
			TargetsCustomControlTypes.Add(ControlName, typeof(RadSlidingZone));
		}

		#endregion

		#region Semantics ...

		/// <summary>
		/// <see cref="SplitterSlideDirection"/>: specify the value for <see cref="RadSlidingZone.SlideDirection"/>.
		///	</summary>
		[SentenceParam("", IsExtractedValue = true)]
		[DataMember(Name = "SlideDirection")]
		[Category("Behavior")]
		[DataDriven()]
		[Description("The sliding pane direction.")]
		public SplitterSlideDirection SlideDirection
		{
			get { return direction; }
			set
			{
				direction = value;
				OnPropertyChanged("SlideDirection");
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
					return "slide direction";
				}

				// The enum name is shown in the sentence, as in "slide direction is 'Left'".
				return String.Format("slide direction is '{0}'.", SlideDirection.ToString());
			}
		}

		/// <summary>
		/// Report failure.
		/// </summary>
		protected override string FailureMessage
		{
			get
			{
				return String.Format("{0}: slide direction verification failed", "RadSlidingZone");
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadSlidingZone radControl = this.ControlElement.As<RadSlidingZone>();

			// The key "SlideDirection" must match the key read back in Verify, and the stored type
			// must be SplitterSlideDirection for GetValue to return it.
			dataStore.Add("SlideDirection", radControl.SlideDirection);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// The direction names are compared using the compare type chosen on the base class.
			SplitterSlideDirection expectedValue = this.direction;
			SplitterSlideDirection actualValue = dataStore.GetValue<SplitterSlideDirection>("SlideDirection");

			return new VerificationResult(CompareUtils.StringCompare(actualValue.ToString(), expectedValue.ToString(), this.CompareType), this.FailureMessage);
		}


		/// <summary>
		/// Generate quick tasks to display in the Quick Task dialog for this descriptor.
		/// </summary>
		/// <returns>The IQuickTask instances to show in the quick dialog.</returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new SlideDirectionQuickTask() };
		}

		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// The expected direction is passed as its enum name, so renaming an enum member
			// changes the generated code and can break tests generated earlier.
			ToCode(typeof(RadSlidingZone), "SlideDirection", "SlideDirection");
		}

		#endregion
	}
}
