namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;
    using System.CodeDom;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    
    /// <summary>
    /// Provides a verification for the selected cells count of a Grid.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SelectedCellsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Selected cells count", "selected cells count {CompareType} {CellCount}")]
    public class SelectedCellsCountVerificationDescriptor : NumberComparerVerificationDescriptor,
        IExtendedParamEditorInfo
    {
        /// <summary>
        /// Initializes a new instance of <c>SelectedCellsCountVerificationDescriptor</c> class.
        /// </summary>
        /// <param name="grid">The Grid object.</param>
        /// <param name="count">The selected cells count.</param>
        public SelectedCellsCountVerificationDescriptor(Element grid, int count)
            : base("RadGrid", grid)
        {
            // Maps ControlName to RadGrid for extraction and generated code.
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        /// <summary>
        /// Initializes a new instance of <c>SelectedCellsCountVerificationDescriptor</c> class.
        /// </summary>
        public SelectedCellsCountVerificationDescriptor() : base("RadGrid")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        #region Properties
        /// <summary>
        /// Gets the selected cells count.
        /// </summary>
        [Category("Behavior")]
        [Description("The selected cells count.")]
        [SentenceParam("count?", IsExtractedValue = true)]
        [DataDriven]
        [DataMember(Name = "CellCount")]
        public int CellCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("CellCount");
            }
        }

        /// <summary>
        /// Gets the verification description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step names only the value read. A check also shows CompareType and
                // CellCount.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected cells count";
                }

                return string.Format("selected cells count '{0}' '{1}'.",
                    CompareType.ToString(), CellCount.ToString());
            }
        }

        /// <summary>
        /// Gets the default failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // The message names only the comparison, not the expected or actual count.
                return string.Format(
                    "RadGrid: selected cells count '{0}' verification failed",
                    CompareType);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Extracts the selected cells count of the Grid.
        /// </summary>
        /// <param name="targetHost">The automation host that performs the data extraction.</param>
        /// <param name="dataStore">Contains the extracted values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadGrid grid = ControlElement.As<RadGrid>();
            // When the grid does not allow cell selection, the count is 0 and SelectedCellsCount
            // is not read. OnParameterChanged and OnSentenceLoad apply the same rule, so keep all
            // three in step.
            dataStore.Add("Count", grid.AllowCellSelection ? grid.SelectedCellsCount : 0);
        }

        /// <summary>
        /// Performs the verification.
        /// </summary>
        /// <param name="dataStore">Contains the verification values.</param>
        /// <returns>
        /// A verification result which indicates if the verification passes or fails.
        /// </returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualCount = dataStore.GetValue<int>("Count");
            // CellCount is marked DataDriven, so it is read through BindData rather than from the
            // field.
            int expectedCount = BindData<int>("CellCount");

            return GenerateVerificationResult(actualCount, expectedCount);
        }

        /// <summary>
        /// Gets a collection of quick tasks defined for this descriptor.
        /// </summary>
        /// <returns>An array of quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GridDataCellsSelectedCountQuickTask() };
        }

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // Generated code compares RadGrid.SelectedCellsCount with CellCount directly. The
            // AllowCellSelection zero rule from ExtractData is not part of it.
            ToCode(typeof(RadGrid), "SelectedCellsCount", "CellCount");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Gets extended editor information for the 'predefined value' parameter.
        /// </summary>
        /// <param name="valueStore">The <c>DescriptorValueStore</c> instance whose extended information to generate.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Handles the paramete value change event
        /// </summary>
        /// <param name="param">The changed param</param>
        /// <param name="context">The containing sentence</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Ignore the call if the dynamic load failed
            if (context.HasLiveDescriptor && param.Property.Name == "CompareType")
            {
                // Changing the comparison resets CellCount to the live count, using the same zero
                // rule as ExtractData.
                RadGrid grid = ControlElement.As<RadGrid>();
                context.Params["CellCount"].Value =
                    grid.AllowCellSelection ? grid.SelectedCellsCount : 0;
            }
        }

        /// <summary>
        /// Handles the sentence loaded event
        /// </summary>
        /// <param name="context">The containing sentence</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Ignore the call if the dynamic load failed
            if (context.HasLiveDescriptor && !context.Params["CellCount"].IsSet)
            {
                // Runs only on first load, before CellCount is set. It copies CompareType into the
                // sentence and seeds the live count.
                RadGrid grid = ControlElement.As<RadGrid>();
                context.Params["CompareType"].Value = CompareType;
                context.Params["CellCount"].Value =
                    grid.AllowCellSelection ? grid.SelectedCellsCount : 0;
            }
        }

        #endregion

        #region Fields

        private int count;

        #endregion

    }

}
