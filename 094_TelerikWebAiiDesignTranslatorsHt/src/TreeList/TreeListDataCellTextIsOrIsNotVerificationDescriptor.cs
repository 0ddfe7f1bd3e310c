using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Verification descriptor, designed to verify a TreeList data cell text.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListDataCellTextIsOrIsNotVerificationDescriptor")]
    public class TreeListDataCellTextIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        string text;
        int rowIndex;
        int cellIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListDataCellTextIsOrIsNotVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="dataCell">The TreeList data cell.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <param name="text">The expected text.</param>
        public TreeListDataCellTextIsOrIsNotVerificationDescriptor(Element dataCell,
            int rowIndex, int cellIndex, string text)
            : base("TreeListDataCell", dataCell)
        {
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.text = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(TreeListDataCell));
            // Row and cell indexes locate the cell and are fixed once recorded, so the property
            // grid shows them read-only.
            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Parameterless constructor for deserialization; it must set the same control type and
        /// read-only flags as the recording constructor.
        /// </summary>
        public TreeListDataCellTextIsOrIsNotVerificationDescriptor()
            : base("TreeListDataCell")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(TreeListDataCell));
            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Gets or sets the row index.
        /// </summary>
        [Category("Behavior")]
        [Description("The table cell row index.")]
        [DataMember (Name="RowIndex")]
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }

        /// <summary>
        /// Gets or sets the index of the cell.
        /// </summary>
        /// <value>The index of the cell.</value>
        [Category("Behavior")]
        [Description("The table cell index in its row.")]
        [DataMember(Name="CellIndex")]
        public int CellIndex
        {
            get { return cellIndex; }
            set
            {
                cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven]
        [Category("Behavior")]
        [Description("The TreeList data cell text.")]
        [DataMember(Name = "CellText")]
        public string CellText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("CellText");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("cell [{0},{1}] text",
                        RowIndex, CellIndex);
                }

                // A null or empty expected text is shown as the word "empty" instead of two
                // quotes.
                string control = string.IsNullOrEmpty(text) ? "empty" : string.Format("'{0}'", CellText);

                return string.Format("cell [{0},{1}] text {2} {3}.",
                    RowIndex, CellIndex, (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                    control);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("TreeListDataCell: cell [{0},{1}] text verification failed.",
                    RowIndex, CellIndex);
            }
        }

        /// <summary>
        /// Gets the quick tasks associated with this element.
        /// </summary>
        /// <returns>An array of quick tasks to associate with this element.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // This step offers no follow-up quick tasks.
            return new IQuickTask[0];
        }


        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The host proxy.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("CellText", this.ControlElement.As<TreeListDataCell>().CellText);
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualText = dataStore.GetValue<string>("CellText");
            // BindData lets a data-driven test supply the expected text per row instead of the
            // recorded value.
            string expectedText = this.BindData<string>("CellText");

            // Whitespace is stripped from both sides before comparing, so spacing and line breaks
            // in the rendered cell don't fail the check, but differences in the other characters
            // still do.
            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(actualText),
                CommonHelper.RemoveWhiteSpaces(expectedText));
        }

        /// <summary>
        /// Converts information on this element to code for use in tests.
        /// </summary>
        public override void ToCode()
        {
            // BindDataCode is used so generated code keeps the data binding for CellText, matching
            // the runtime check in Verify.
            this.ToCode(typeof(TreeListDataCell), "CellText", this.BindDataCode("CellText"));
        }
    }
}
