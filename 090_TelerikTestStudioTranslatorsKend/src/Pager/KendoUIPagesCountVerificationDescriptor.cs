/*
 * Verification step that compares the page count of a Kendo pager with an expected number, using
 * the chosen CompareType. ExtractData reads PagesCount from the pager wrapper and stores it under
 * "PagesCount". Verify reads it back and gets the expected count through BindData on the
 * PagesCount property, which is marked DataDriven. ToCode emits the same check, and
 * PagesCountQuickTask is offered as its quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Pager
{
	[DataContract(Name = "KendoUIPagesCountVerificationDescriptor")]
	[Serializable()]
	public class KendoUIPagesCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
	{
		/// <summary>
		/// Expected page count; zero after the parameterless constructor.
		/// </summary>
		private int count;

		public KendoUIPagesCountVerificationDescriptor()
			: base()
		{ }

		public KendoUIPagesCountVerificationDescriptor(Element kendoPager, int count)
			: base(kendoPager)
		{
			this.count = count;
			// Registers the control name against KendoPager so the step resolves the element
			// through the pager wrapper.
			base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoPager));
		}

		[DataMember(Name = "PagesCount")]
		[DataDriven()]
		[Description("Get or set the options count of the Menu.")]
		[Category("Behavior")]
		public int PagesCount
		{
			get { return count; }
			set
			{
				count = value;
				OnPropertyChanged("PagesCount");
			}
		}

		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "Pages Count";
				}
				else
				{
					// With CompareType C and 5 pages this reads "Pages count 'C' '5'".
					return string.Format("Pages count '{0}' '{1}'", CompareType, PagesCount);
				}
			}
		}

		public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
		{
			int result = ControlElement.As<KendoPager>().PagesCount;
			// Verify and BindData read this same key.
			dataStore.Add("PagesCount", result);
		}

		protected override string FailureMessage
		{
			get { return "Pages count verification failed"; }
		}

		/// <summary>
		/// Return the quick tasks
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
			// The KendoUIQuickTask array is returned as IQuickTask[] through array covariance.
			return new KendoUIQuickTask[] { new PagesCountQuickTask() };
		}
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			int actualValue = dataStore.GetValue<int>("PagesCount");
			int expectedValue = BindData<int>("PagesCount");
			return GenerateVerificationResult(actualValue, expectedValue);
		}

		public override void ToCode()
		{
			ToCode(typeof(KendoPager), "PagesCount", "PagesCount", true);
		}
	}
}
