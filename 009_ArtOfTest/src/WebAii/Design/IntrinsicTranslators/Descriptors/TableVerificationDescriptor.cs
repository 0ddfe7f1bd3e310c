/*
 * Describes a step that checks, waits on or extracts a table's row or column count against an
 * expected count. ExtractData reads the live count into a value store under the ExpectedCount key.
 * Verify then compares that count with the bound expected value using the chosen comparison.
 * ToCode emits either an assertion or a wait call depending on StepType. The file also provides
 * quick tasks that pre-fill a step from the current table, a sentence hook that refreshes the
 * expected count when the row/column choice changes, and preview values for both choices.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using IQuickTask = ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The verification descriptor used to verify the expected count of rows/cols in a table.
    /// </summary>
    [DataContract(Namespace = DescriptorConstants.WebAiiCanvasDataContractNamespaceString)]
    [SupportsImageCapture(true)]
    [Sentence("Table", "Number of {TableVerificationType} {CompareType} {ExpectedCount}", false)]
    [Serializable]
    class TableVerificationDescriptor
        : HtmlVerificationDescriptor, IQuickTasks, IExtendedParamEditorInfo, ISentenceListPreview
    {
        public TableVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// The table is registered under the key "table", which PrimaryTargetKey and every lookup
        /// in this class use.
        /// </summary>
        public TableVerificationDescriptor(Element tableElement,
            TableVerificationType type,
            NumberCompareType compareType,
            int count)
            : base("table",
            tableElement)
        {
            _verificationType = type;
            _expectedCount = count;
            _compareType = compareType;
        }

        /// <summary>
        /// Translates the actions to C# code.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // Only Verification and Wait steps produce a call; for any other StepType, such as
            // Extraction, and for any other verification type, only the comment line is emitted.
            switch (_verificationType)
            {
                case TableVerificationType.RowsCount:
                    {
                        if (StepType == AutomationDescriptorType.Verification)
                        {
                            // The assertion chain is passed as one method-name string, with the
                            // compare type and the bound expected count as its arguments.
                            InvokeMethod("table",
                                ElementDescriptors["table"].HtmlControlType,
                                true,
                                "AssertTable().RowCount",
                                GetProjectLanguage(),
                                new object[]{_compareType, BindDataCode(DescriptorConstants.ExpectedCount)});
                        }
                        else if (StepType == AutomationDescriptorType.Wait)
                        {
                            // The wait variant repeats the check using the step's Timeout and
                            // CheckInterval and calls AssertTable(false) instead of AssertTable().
                            InvokeWaitMethod("table",
                                ElementDescriptors["table"].HtmlControlType,
                                Timeout,
                                CheckInterval,
                                "AssertTable(false).RowCount",
                                GetProjectLanguage(),
                                new object[] { _compareType, BindDataCode(DescriptorConstants.ExpectedCount) });
                        }
                    }

                    break;
                case TableVerificationType.ColumnsCount:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("table",
                            ElementDescriptors["table"].HtmlControlType,
                            true,
                            "AssertTable().ColumnCount",
                            GetProjectLanguage(),
                            new object[]{_compareType, BindDataCode(DescriptorConstants.ExpectedCount)});
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        InvokeWaitMethod("table",
                            ElementDescriptors["table"].HtmlControlType,
                            Timeout,
                            CheckInterval,
                            "AssertTable(false).ColumnCount",
                            GetProjectLanguage(),
                            new object[] { _compareType, BindDataCode(DescriptorConstants.ExpectedCount) });
                    }
                    break;
                default:
                    break;
            }

            return;
        }

        /// <summary>
        /// Gets a friendly description of the action.
        /// </summary>
        /// <returns>The friendly description</returns>
        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps name the data-bind variable instead of an expected value.
                // Otherwise, with 3 expected rows on a table named "Grid", the text is the prefix
                // followed by "table's 'RowsCount' is '3' on 'Grid'"; the compare type is not
                // shown.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} table's '{1}' on '{2}' into DataBindVariable $({3})",
                        GetDescriptionPrefix(),
                        _verificationType.ToString(),
                        ElementDescriptors["table"].FindExpressionInfo.FriendlyName,
                        DataBindVariableName);
                }

                return string.Format("{0} table's '{1}' is '{2}' on '{3}'",
                    GetDescriptionPrefix(),
                    _verificationType.ToString(),
                    _expectedCount,
                    ElementDescriptors["table"].FindExpressionInfo.FriendlyName);
            }
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return "table";
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the number of rows/cols the table should have.
        /// </summary>
        [Category(DescriptorConstants.CategoryVerification)]
        [DataMember(Name = "Count")]
        [SentenceParam("count?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        [DataDriven]
        [Description("The number of rows.")]
        public int ExpectedCount
        {
            // ExpectedCount is both the expected value on this descriptor and the store key under
            // which ExtractData saves the actual count.
            get { return _expectedCount; }
            set
            {
                _expectedCount = value;
                OnPropertyChanged(DescriptorConstants.ExpectedCount);
            }
        }

        /// <summary>
        /// Gets or sets the verification type (rows/cols)
        /// </summary>
        [Category(DescriptorConstants.CategoryVerification)]
        [DataMember(Name = "TableVerificationType")]
        [SentenceParam("rows/cols?")]
        [Description("The table verification type.")]
        public TableVerificationType TableVerificationType
        {
            get
            {
                return _verificationType;
            }
            set
            {
                _verificationType = value;
                OnPropertyChanged(DescriptorConstants.TableVerificationType);
            }
        }

        [Category(DescriptorConstants.CategoryVerification)]
        [DataMember(Name = "CompareType")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction)]
        [Description("The table compare type.")]
        public NumberCompareType CompareType
        {
            get { return _compareType; }
            set
            {
                _compareType = value;
                OnPropertyChanged("CompareType");
            }
        }

        #endregion

        #region ExtractNVerify

        /// <summary>
        /// Extracts data from the target browser instance.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        /// <param name="dataStore">The data store to save the extracted value on.</param>
        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            // Resolves the live table control from the "table" target before reading its counts.
            HtmlTable table = PrimaryHtmlTarget.As<HtmlTable>();

            // Rows are counted through Rows.Count and columns through ColumnCount; any other
            // verification type stores nothing.
            switch (_verificationType)
            {
                case TableVerificationType.RowsCount:
                    dataStore.Add(DescriptorConstants.ExpectedCount, table.Rows.Count);
                    break;
                case TableVerificationType.ColumnsCount:
                    dataStore.Add(DescriptorConstants.ExpectedCount, table.ColumnCount);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Verifies the action results base on previously extracted data.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The same key gives two values: the actual count from the extracted store and the
            // expected count bound from this step.
            int actualValue = dataStore.GetValue<int>(DescriptorConstants.ExpectedCount);
            int expectedValue = BindData<int>(DescriptorConstants.ExpectedCount);

            // Any type other than RowsCount is reported as "column". For example, expected 3 with
            // actual 5 gives "Expected row count '3' does not match actual count '5'!"; the
            // message is built even when the check passes.
            string referenceType = TableVerificationType == TableVerificationType.RowsCount ? "row" : "column";
            string errorMessage = string.Format("Expected {0} count '{1}' does not match actual count '{2}'!", referenceType, expectedValue, actualValue);

            // The actual value is passed first and the expected value second, and for ordered
            // comparisons that order decides the result.
            return new VerificationResult(CompareUtils.NumberCompare(actualValue, expectedValue, _compareType), errorMessage);
        }

        #endregion

        #region Private Members

        private int _expectedCount;
        private TableVerificationType _verificationType;
        private NumberCompareType _compareType;

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Each call returns new instances, with the column task listed before the row task.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] { new VerifyTableColumnsCountQuickTask(), new VerifyTableRowsCountQuickTask() };
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        #endregion

        #region ISentenceListener Members

        /// <summary>
        /// Reacts only when the sentence has a live descriptor and the changed parameter is
        /// TableVerificationType; it then overwrites the ExpectedCount parameter with the live
        /// table's count. For example, switching to ColumnsCount on a table whose ColumnCount is 4
        /// sets the count to 4.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor &&
                param.Property.Name == DescriptorConstants.TableVerificationType)
            {
                TableVerificationType val = (TableVerificationType)param.Value;
                HtmlTable table = ((Element)this.Targets[this.PrimaryTargetKey]).As<HtmlTable>();

                switch (val)
                {
                    case TableVerificationType.RowsCount:
                        context.Params[DescriptorConstants.ExpectedCount].Value = table.Rows.Count;
                        break;
                    case TableVerificationType.ColumnsCount:
                        context.Params[DescriptorConstants.ExpectedCount].Value = table.ColumnCount;
                        break;
                    default:
                        break;
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {

        }

        #endregion

        #region ISentenceListPreview Members

        /// <summary>
        /// Adds two preview entries, rows and then columns, each using Equals and the live table's
        /// current count.
        /// </summary>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            HtmlTable table = PrimaryHtmlTarget.As<HtmlTable>();

            valuesCollection.AddPairs(
                DescriptorConstants.TableVerificationType,
                TableVerificationType.RowsCount,
                DescriptorConstants.CompareType,
                NumberCompareType.Equals,
                DescriptorConstants.ExpectedCount,
                table.Rows.Count);

            valuesCollection.AddPairs(
                DescriptorConstants.TableVerificationType,
                TableVerificationType.ColumnsCount,
                DescriptorConstants.CompareType,
                NumberCompareType.Equals,
                DescriptorConstants.ExpectedCount,
                table.ColumnCount);
        }

        #endregion
    }

    #region Withs Tasks

    /// <summary>
    /// The verify with tasks for a table element.
    /// </summary>
    [SupportsImageCapture(true)]
    class VerifyTableColumnsCountQuickTask : IQuickTask
    {
        public VerifyTableColumnsCountQuickTask() { }

        /// <summary>
        /// Takes the column count from the first row's cells, unlike ExtractData, which uses
        /// ColumnCount; a table with no rows returns false. For example, a first row with 3 cells
        /// gives 3.
        /// </summary>
        public bool Initialize(ITargetElement currentElement)
        {
            _table = ((Element)currentElement).As<HtmlTable>();
            if (_table.Rows.Count > 0)
            {
                _colCount = _table.Rows[0].Cells.Count;
                return true;
            }
            else
                return false;
        }

        public AutomationDescriptor GetTask()
        {
            // A null table gives a null element; the task is an Equals check on the count captured
            // by Initialize.
            return new TableVerificationDescriptor(_table == null ? null : _table.BaseElement, TableVerificationType.ColumnsCount, NumberCompareType.Equals, _colCount);
        }

        public string GetDisplayText()
        {
            return string.Format("Table has '{0}' column(s).", _colCount);
        }

        public QuickTaskRole Role
        {
            get
            {
                return QuickTaskRole.Verification | QuickTaskRole.Extraction;
            }
        }

        /// <summary>
        /// Stays -1 until Initialize finds at least one row.
        /// </summary>
        private int _colCount = -1;
        private HtmlTable _table;
    }

    /// <summary>
    /// The verify with tasks for a table element.
    /// </summary>
    [SupportsImageCapture(true)]
    class VerifyTableRowsCountQuickTask : IQuickTask
    {
        public VerifyTableRowsCountQuickTask() { }

        /// <summary>
        /// Always returns true, even for a table with no rows, where the task then expects 0 rows.
        /// </summary>
        public bool Initialize(ITargetElement currentElement)
        {
            _table = ((Element)currentElement).As<HtmlTable>();
            _rows = _table.Rows.Count;
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            // Builds an Equals check on the row count captured by Initialize; a null table gives a
            // null element.
            return new TableVerificationDescriptor(_table == null ? null : _table.BaseElement, TableVerificationType.RowsCount, NumberCompareType.Equals, _rows);
        }

        public string GetDisplayText()
        {
            return String.Format("Table has '{0}' row(s).", _rows);
        }

        public QuickTaskRole Role
        {
            get
            {
                return QuickTaskRole.Verification | QuickTaskRole.Extraction;
            }
        }

        /// <summary>
        /// Stays -1 until Initialize has run.
        /// </summary>
        private int _rows = -1;
        private HtmlTable _table;
    }

    #endregion
}
