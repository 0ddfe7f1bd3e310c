/*
 * Defines four verification descriptors that each check one property of a RadGrid column header:
 * its index, its sort order, one boolean state, or its unique name. They all follow the same path.
 * ExtractData reads the live value from the header element as a GridTableHeader and stores it in a
 * DescriptorValueStore under a key. Verify later reads that same key and compares it with the
 * expected value the descriptor holds, so the two keys must stay identical. Description builds the
 * step sentence, FailureMessage gives the error text, GetQuickTasks supplies the quick actions,
 * and ToCode names the GridTableHeader property used in generated code.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Compares a header's numeric column index with an expected number, using the comparison held
    /// in the base class's CompareType. DataContractSerializer identifies the type by the
    /// DataContract name and namespace given here, not by the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ColumnIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class ColumnIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected index. It is set by the recording constructor or through ColumnIndex, and it
        /// stays 0 after the parameterless constructor.
        /// </summary>
        private int index;

        /// <summary>
        /// Recording constructor. It passes the fixed control name "RadGridColumn" and the header
        /// cell to the base, then registers GridTableHeader under ControlName, the same type that
        /// ExtractData and ToCode use.
        /// </summary>
        public ColumnIndexVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element headerCell, int index)
            : base("RadGridColumn", headerCell)
        {
            this.index = index;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        /// <summary>
        /// Parameterless constructor: it leaves the index at 0 and registers no custom control
        /// type.
        /// </summary>
        public ColumnIndexVerificationDescriptor() { }

        #region Public Properties

        [Category("Behavior")]
        [DataMember(Name = "ColumnIndex")]
        [Description("The column index.")]
        [DataDriven]
        [SentenceParam("", IsExtractedValue=true)]
        public int ColumnIndex
        {
            get { return index; }
            set
            {
                index = value;
                // The string must match the property name exactly, because listeners receive only
                // this name.
                OnPropertyChanged("ColumnIndex");
            }
        }
        #endregion //Public Properties

        #region Protected Methods

        /// <summary>
        /// In a verification step only "column index" is returned. Otherwise, with index 3, the
        /// text is "column index '&lt;CompareType&gt;' '3'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                // this is needed to check for empty args in the verify sentence
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return "column index";
                }

                return string.Format("column index '{0}' '{1}'.",
                    this.CompareType,
                    ColumnIndex);
            }
        }

        /// <summary>
        /// Names the compare type but neither the expected nor the actual index.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: column index '{1}' verification failed",
                    "RadGridColumn", this.CompareType);
            }
        }

        #region QuickActions

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
			{
				new ColumnIndexQuickTask()
			};
        }

        #endregion //QuickActions

        #endregion //Protected Methods

        #region Public Methods
        /// <summary>
        /// Stores the live index under "ColumnIndex", the key Verify reads back. targetHost is not
        /// used.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridTableHeader gridTableHeader = ControlElement.As<GridTableHeader>();
            dataStore.Add("ColumnIndex", gridTableHeader.ColumnIndex);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult
            Verify(DescriptorValueStore dataStore)
        {
            int actualText = dataStore.GetValue<int>("ColumnIndex");
            // The expected value comes through BindData for the "ColumnIndex" property rather than
            // straight from the field.
            int expectedText = BindData<int>("ColumnIndex");

            return GenerateVerificationResult(actualText, expectedText);
        }
        /// <summary>
        /// Generated code reads GridTableHeader.ColumnIndex.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(GridTableHeader), "ColumnIndex");
        }
        #endregion // Public Methods
    }


    /// <summary>
    /// Checks a header's sort order. The base class's Is/IsNot choice appears in the Description
    /// sentence, and Verify passes both orders to GenerateVerificationResult as enum names.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SortOrderVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class ColumnSortOrderVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Column text shown in sentences and failure messages. Verify does not use it.
        /// </summary>
        private string name;
        private GridColumnSortOrderType order;

        /// <summary>
        /// With a null header the name stays null and only the order is stored.
        /// </summary>
        public ColumnSortOrderVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element headerCell, GridColumnSortOrderType order)
            : base("RadGridColumn", headerCell)
        {
            if (headerCell != null)
            {
                // header cell will contain the text and the span for column sort layout
                this.name = headerCell.ChildNodes[0].InnerText;
            }

            this.order = order;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        public ColumnSortOrderVerificationDescriptor()
        {
        }

        #region Public Properties

        /// <summary>
        /// ReadOnly(true) only affects code that reads the attribute. The public setter still
        /// assigns the name and raises the change.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [DataMember(Name = "ColumnName")]
        [Description("The column name.")]
        public string ColumnName
        {
            get { return this.name; }
            set
            {
                this.name = value;
                OnPropertyChanged("ColumnName");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "SortOrder")]
        [Description("The column sorted type.")]
        [SentenceParam("", IsExtractedValue = true)]
        public GridColumnSortOrderType SortOrder
        {
            get { return this.order; }
            set
            {
                this.order = value;
                OnPropertyChanged("SortOrder");
            }
        }

        /// <summary>
        /// Reports extraction as supported, matching the ExtractData override below.
        /// </summary>
        public override bool SupportsExtraction
        {
            get { return true; }
        }
        #endregion //Public Properties

        #region Protected Methods

        /// <summary>
        /// Three cases. A verification step gives "column 'Price' sort order". A None order gives
        /// "column 'Price' is not sorted.". Any other order gives, for example, "column 'Price'
        /// sort order is not '&lt;order&gt;'." when IsOrIsNot is IsNot.
        /// </summary>
        protected override string Description
        {
            get
            {
                // this is needed to check for empty args in the verify sentence
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return string.Format("column '{0}' sort order", ColumnName);
                }
                // The None case ignores IsOrIsNot, so an Is step and an IsNot step both read "is
                // not sorted".
                if (SortOrder == GridColumnSortOrderType.None)
                {
                    return string.Format("column '{0}' is not sorted.", ColumnName);
                }
                return string.Format("column '{0}' sort order {1} '{2}'.",
                    ColumnName,
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is":"is not",
                    SortOrder.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadGridColumn: column '{0}' sort order verification failed", ColumnName);
            }
        }

        #region QuickActions

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
			{
				new ColumnSortOrderQuickTask()
			};
        }

        #endregion //QuickActions

        #endregion //Protected Methods

        #region Public Methods

        /// <summary>
        /// Stores the live order under "SortOrder", the key Verify reads back.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridTableHeader gridTableHeader = ControlElement.As<GridTableHeader>();
            dataStore.Add("SortOrder", gridTableHeader.SortOrder);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult
            Verify(DescriptorValueStore dataStore)
        {
            // Both sides become enum names, so an extracted None and an expected None compare as
            // the equal strings "None" and "None".
            string actualText = dataStore.GetValue<GridColumnSortOrderType>("SortOrder").ToString();
            string expectedText = SortOrder.ToString();

            return GenerateVerificationResult(actualText, expectedText);
        }
        public override void ToCode()
        {
            // Also passes GridColumnSortOrderType and the expected SortOrder value, which the
            // index and unique-name descriptors do not.
            ToCode(typeof(GridTableHeader), "SortOrder", typeof(GridColumnSortOrderType), this.SortOrder);
        }
        #endregion // Public Methods
    }

    /// <summary>
    /// Checks one boolean state of a header, chosen by ColumnState: Resizable, Reorderable, Visible
    /// or Selected. The Is/IsNot choice serves as the expected value. The Sentence attribute lays
    /// out the editor sentence, and the IExtendedParamEditorInfo methods keep that sentence in line
    /// with the live header.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ColumnStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Grid Column State", "Column {IsOrIsNot} {ColumnState}")]
    public class ColumnStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo   
    {
        #region Fields

        /// <summary>
        /// Header text taken at recording, or the header's UniqueName filled in by OnSentenceLoad
        /// when no name was set.
        /// </summary>
        private string name;
        private GridColumnStateType state;

        #endregion

        #region Constructors

        /// <summary>
        /// value becomes IsOrIsNot: true gives Is and false gives IsNot, so the recorded step
        /// expects the state as it was passed in.
        /// </summary>
        public ColumnStateVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element headerCell, GridColumnStateType state, bool value)
            : base("RadGridColumn", headerCell)
        {
            if (headerCell != null)
            {
                // Takes the header's whole InnerText here, whereas the sort-order descriptor takes
                // only the first child node's text.
                this.name = headerCell.InnerText;
            }

            this.state = state;
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        /// <summary>
        /// Unlike the other parameterless constructors in this file, this one passes the control
        /// name and registers GridTableHeader, so the type mapping exists even when no header cell
        /// is given.
        /// </summary>
        public ColumnStateVerificationDescriptor()
            : base("RadGridColumn")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }
        #endregion // Constructors

        #region Public Properties

        [Category("Behavior")]
        [DataMember(Name = "ColumnName")]
        [Description("The column name.")]
        public string ColumnName
        {
            get { return this.name; }
            set
            {
                this.name = value;
                OnPropertyChanged("ColumnName");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "ColumnState")]
        [Description("The column state type.")]
        [SentenceParam("state?")]
        public GridColumnStateType ColumnState
        {
            get { return this.state; }
            set
            {
                this.state = value;
                OnPropertyChanged("ColumnState");
            }
        }

        #endregion //Public Properties

        #region Protected Methods

        /// <summary>
        /// Outside a verification step, with name Price, IsNot and Visible, this gives "column
        /// 'Price' is not 'Visible'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                // this is needed to check for empty args in the verify sentence
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return string.Format("column '{0}'", ColumnName);
                }

                return string.Format("column '{0}' {1} '{2}'.",
                    ColumnName, this.IsOrIsNot == SimpleBooleanLogic.Is ? "is":"is not",
                    ColumnState.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadGridColumn: column '{0}' {1} verification failed", ColumnName, ColumnState);
            }
        }

        #region QuickActions

        /// <summary>
        /// Returns four quick tasks, one named after each state that ExtractData handles.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
			{
				new ColumnResizableQuickTask (),
				new ColumnReorderableQuickTask (),
				new ColumnVisibleQuickTask (),
				new ColumnSelectedQuickTask ()
			};
        }

        #endregion //QuickActions

        #endregion //Protected Methods

        #region Public Methods

        /// <summary>
        /// Stores the live boolean under the state's enum name, for example "Visible", which is the
        /// key Verify reads. A ColumnState outside the four cases adds nothing to the store, so
        /// Verify's key would have no stored value.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridTableHeader gridTableHeader = ControlElement.As<GridTableHeader>();
            switch (ColumnState)
            {
                case GridColumnStateType.Resizable:
                    dataStore.Add(ColumnState.ToString(), gridTableHeader.Resizable);
                    break;
                case GridColumnStateType.Reorderable:
                    dataStore.Add(ColumnState.ToString(), gridTableHeader.Reorderable);
                    break;
                case GridColumnStateType.Visible:
                    dataStore.Add(ColumnState.ToString(), gridTableHeader.Visible);
                    break;
                case GridColumnStateType.Selected:
                    dataStore.Add(ColumnState.ToString(), gridTableHeader.Selected);
                    break;
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult
            Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>(ColumnState.ToString());
            // Is expects the state to be true and IsNot expects it to be false.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actual, expected);
        }
        
        public override void ToCode()
        {
            // The state's enum name doubles as the GridTableHeader property name, for example
            // Visible, which matches the properties ExtractData reads.
            ToCode(typeof(GridTableHeader), ColumnState.ToString());
        }

        #endregion // Public Methods

        #region IExtendedParamEditorInfo implementation

        /// <summary>
        /// Empty: this descriptor supplies no extra editor info.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// When the ColumnState parameter changes in a sentence with a live descriptor, this
        /// presets IsOrIsNot to the header's current value for the chosen state, so the suggested
        /// step matches the page as it is now. Other parameter changes are ignored.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "ColumnState")
                {
                    GridTableHeader gridTableHeader = ControlElement.As<GridTableHeader>();
                    switch ((GridColumnStateType)param.Value)
                    {
                        case GridColumnStateType.Reorderable:
                            context.Params["IsOrIsNot"].Value = gridTableHeader.Reorderable ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                            break;
                        case GridColumnStateType.Resizable:
                            context.Params["IsOrIsNot"].Value = gridTableHeader.Resizable ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                            break;
                        case GridColumnStateType.Visible:
                            context.Params["IsOrIsNot"].Value = gridTableHeader.Visible ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                            break;
                        case GridColumnStateType.Selected:
                            context.Params["IsOrIsNot"].Value = gridTableHeader.Selected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// On load with a live descriptor, if ColumnState is not yet set in the sentence, this
        /// fills a null ColumnName from the header's UniqueName and copies the descriptor's current
        /// ColumnState into the parameter. If the parameter is already set, both are left
        /// untouched.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["ColumnState"].IsSet)
                {
                    if (this.ColumnName == null)
                    {
                        this.ColumnName = this.ControlElement.As<GridTableHeader>().UniqueName;
                    }

                    context.Params["ColumnState"].Value = this.ColumnState;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Compares the header's UniqueName string with an expected name, using the base class's
    /// CompareType.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ColumnUniqueNameVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class ColumnUniqueNameVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private string name;

        public ColumnUniqueNameVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element headerCell, string name)
            : base("RadGridColumn", headerCell)
        {
            this.name = name;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        /// <summary>
        /// Parameterless constructor: it leaves the name null and registers no custom control type.
        /// </summary>
        public ColumnUniqueNameVerificationDescriptor() { }

        #region Public Properties

        [Category("Behavior")]
        [DataMember(Name = "UniqueName")]
        [Description("The column unique name.")]
        [DataDriven]
        [SentenceParam("", IsExtractedValue=true)]
        public string UniqueName
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("UniqueName");
            }
        }

        #endregion //Public Properties

        #region Protected Methods

        /// <summary>
        /// Outside a verification step, with name OrderID, this gives "unique name
        /// '&lt;CompareType&gt;' 'OrderID'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                // this is needed to check for empty args in the verify sentence
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return string.Format("unique name");
                }

                return string.Format("unique name '{0}' '{1}'.",
                    this.CompareType.ToString(),
                    UniqueName);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return
                    string.Format("RadGridColumn: unique name verification failed");
            }
        }

        #region QuickActions

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
			{
				new ColumnUniqueNameQuickTask()
			};
        }

        #endregion //QuickActions

        #endregion //Protected Methods

        #region Public Methods
        /// <summary>
        /// Stores the live unique name under "UniqueName", the key Verify reads back.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridTableHeader gridTableHeader = ControlElement.As<GridTableHeader>();
            dataStore.Add("UniqueName", gridTableHeader.UniqueName);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult
            Verify(DescriptorValueStore dataStore)
        {
            string actualText = dataStore.GetValue<string>("UniqueName");
            // The expected value comes through BindData for the "UniqueName" property rather than
            // straight from the field.
            string expectedText = BindData<string>("UniqueName");

            return GenerateVerificationResult(actualText, expectedText);
        }
        public override void ToCode()
        {
            ToCode(typeof(GridTableHeader), "UniqueName");
        }
        #endregion // Public Methods
    }
}
