using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Grid;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    # region DetailTableCountVerificationDescriptor

    /// <summary>
    /// Test automation descriptor used for performing RadGrid detail table count verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DetailTableCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class DetailTableCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Expected count, used by Verify through BindData.
        /// </summary>
        int count;

        #endregion

        #region Constructors
        /// <summary>
        /// Creates a Detail Table count verification descriptor.
        /// </summary>
        /// <param name="grid">The Grid element.</param>
        /// <param name="count">The detail table count.</param>
        public DetailTableCountVerificationDescriptor(Element grid, int count)
            : base(grid)
        {
            // The expected count is set directly, so no DetailTableCount change notification is
            // raised during construction.
            this.count = count;
            // RadGrid is registered as the target control type under ControlName.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        public DetailTableCountVerificationDescriptor()
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the detail table count of the Grid.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [Description("The detail table count of the Grid.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "DetailTableCount")]
        public int DetailTableCount
        {
            get { return count; }
            // "DetailTableCount" is used as the DataMember name, the store key and the bound data
            // name. All of them must stay equal.
            set { count = value; OnPropertyChanged("DetailTableCount"); }
        }

        # region Overridden Properties

        /// <summary>
        /// Gets the user friendly description of the verification.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only the noun. Other steps include the comparison and the
                // number, for example "detail table count 'GreaterThan' '2'.".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return ("detail table count");
                }
                else
                {
                    return string.Format("detail table count '{0}' '{1}'.", CompareType, DetailTableCount);
                }

            }
        }

        /// <summary>
        /// Gets the message to be displayed if the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            // The message names the comparison only, not the expected or actual count.
            get { return string.Format("{0}: detail table count '{1}' verification failed", "RadGrid", CompareType); }
        }

        # endregion

        # endregion

        # region Methods

        #region Overriden Methods

        /// <summary>
        /// Gets a list of quick tasks.  
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DetailTableCountQuickTask() };
        }

        /// <summary>
        /// Extracts the actual data from the browser.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store to populate.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The actual count is read from the live grid under the same key that Verify reads.
            dataStore.Add("DetailTableCount", this.ControlElement.As<RadGrid>().DetailTableCount);
        }


        /// <summary>
        /// Verifies the data store items.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // This reads the actual count that ExtractData stored under "DetailTableCount".
            int actualValue = dataStore.GetValue<int>("DetailTableCount");
            // BindData is used instead of the field, because the property is DataDriven. A
            // data-bound run can supply the expected count.
            int expectedValue = BindData<int>("DetailTableCount");


            // The comparison applied is the CompareType inherited from
            // NumberComparerVerificationDescriptor.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Registers the code representation for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The name given must match the RadGrid property read in ExtractData.
            ToCode(typeof(RadGrid), "DetailTableCount");
        }

        #endregion


        #endregion

    }
    # endregion
}
