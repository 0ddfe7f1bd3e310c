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
    /// Descriptor class to support verification of grid page size.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PageSizeVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class PageSizeVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int size;
        #region Constructor(s)

        /// <summary>
        /// Page size verification constructor.
        /// </summary>
        /// <param name="pager">The GridPager element.</param>
        /// <param name="pageSize">The page size to verify.</param>
        public PageSizeVerificationDescriptor(Element pager, int pageSize)
            : base("RadGridPager", pager)
        {
            // Assigned to the field directly, so construction raises no property-changed
            // notification.
            this.size = pageSize;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        /// <summary>
        /// Page size verification default constructor.
        /// </summary>
        public PageSizeVerificationDescriptor() { }

        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the page size.
        /// </summary>
        [DataMember(Name = "PageSize")]
        [SentenceParam("", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven()]
        [Description("The page size of the table.")]
        public int PageSize
        {
            get { return this.size; }
            set { this.size = value; OnPropertyChanged("PageSize"); }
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

                    return "page size";

                // Example: CompareType Equal and PageSize 10 gives "page size 'Equal' '10'.".
                return string.Format("page size '{0}' '{1}'.", this.CompareType, PageSize);
            }
        }

        /// <summary>
        /// Gets the error message upon failing verification.
        /// </summary>
        protected override string FailureMessage
        {
            // Includes the comparison type rather than the expected size.
            get { return string.Format("{0}: page size '{1}' verification failed", "RadGridPager", this.CompareType); }
        }
        #endregion // Properties
        #endregion 

        #region Methods
        #region ExtractData_Verify_ToCode

        /// <summary>
        /// Method to support extraction.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The "PageSize" key here has to stay in step with the key read in Verify.
            dataStore.Add("PageSize", this.ControlElement.As<GridPager>().PageSize);
        }

        /// <summary>
        /// Method to support verification.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("PageSize");
            // Resolved through BindData so a data-driven value, when present, takes priority over
            // the stored PageSize.
            int expected = this.BindData<int>("PageSize");

            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PageSizeQuickTask() };
        }

        /// <summary>
        /// Translate the verification descriptor into code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code reads GridPager.PageSize and compares it using the descriptor's
            // PageSize value and CompareType.
            ToCode(typeof(GridPager), "PageSize");
        }

        #endregion // Extraction/Verify methods
        #endregion
    }
}
