using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
	/// <summary>
	/// Descriptor class to support verification of grid page count.
	/// </summary>
	[Serializable]
    [DataContract(Name = "PageCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
	public class PageCountVerificationDescriptor : NumberComparerVerificationDescriptor
	{
		private int count;
		#region Constructor(s)

		/// <summary>
		/// Page count verification constructor.
		/// </summary>
		/// <param name="pager">The GridPager element.</param>
		/// <param name="pageCount">The page count to verify.</param>
		public PageCountVerificationDescriptor(Element pager, int pageCount) : base("RadGridPager", pager)	
		{
			// Stored directly in the field, so no property-changed notification is raised during
			// construction.
			this.count = pageCount;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
		}

		/// <summary>
		/// Page count verification default constructor.
		/// </summary>
		public PageCountVerificationDescriptor() { }

		#endregion

		#region Properties
        /// <summary>
        /// Gets and sets the page count.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven()]
        [DataMember(Name = "PageCount")]
        [Description("The table view page count.")]
        [Category("Behavior")]
        public int PageCount
        {
            get { return this.count; }
            set { this.count = value; OnPropertyChanged("PageCount"); }
        }

		#region CommonVerificationDescriptor Members

		/// <summary>
		/// Gets the description of this descriptor.
		/// </summary>
		protected override string Description
		{
			get
			{
				if (this.StepType == AutomationDescriptorType.Extraction)

					return "page count";

				// CompareType is formatted with its enum name, giving for example "page count
				// 'GreaterThan' '5'.".
				return string.Format("page count '{0}' '{1}'.", this.CompareType, PageCount);
			}
		}

		/// <summary>
		/// Gets the error message upon failing verification.
		/// </summary>
		protected override string FailureMessage
		{
			// Reports the expected count but not the comparison kind, whereas the page size
			// message does the reverse.
			get { return string.Format("{0}: page count '{1}' verification failed", "RadGridPager", PageCount); }
		}

		#endregion // Properties

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new PageCountQuickTask() };
		}
		#endregion 

		#region Methods

		#region ExtractData_Verify_ToCode

		/// <summary>
		/// Method to support extraction.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Stored under "PageCount", the same key Verify reads as an int.
            dataStore.Add("PageCount", this.ControlElement.As<GridPager>().PageCount);
		}

		/// <summary>
		/// Method to support verification.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			int actual = dataStore.GetValue<int>("PageCount");
            // BindData is used instead of the field so a data-driven run can replace the expected
            // count, matching the DataDriven attribute on PageCount.
            int expected = this.BindData<int>("PageCount");
			return GenerateVerificationResult(actual, expected);
		}

        /// <summary>
        /// Translate the verification descriptor into code.
        /// </summary>
        public override void ToCode()
        {
            // Only the property name is passed; the expected value is taken from the PageCount
            // property of this descriptor.
            ToCode(typeof(GridPager), "PageCount");
        }

		#endregion // Extraction/Verify methods
		#endregion
	}
}
