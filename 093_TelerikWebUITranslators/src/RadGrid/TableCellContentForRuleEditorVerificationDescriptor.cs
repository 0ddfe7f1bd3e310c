using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Describes an action that verifies cell's content by its index
    /// </summary>
    [DataContract(Name = "TableCellContentForRuleEditorVerificationDescriptor")]
    [Serializable]
    [RuleEditor("Cell Text", typeof(CellContentVerificationRuleEditor))]
    public class TableCellContentForRuleEditorVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        /// <summary>
        /// Expected cell text, compared using the inherited CompareType.
        /// </summary>
        private string content;
        private int rowIndex;
        private int cellIndex;

        /// <summary>
        /// Initialize the instance of <see cref="TableCellContentForRuleEditorVerificationDescriptor"/>.
        /// </summary>
        /// <param name="tableCell">RadGridTableCell that designate an instance of <see cref="RadGridTableCell"/> class.</param>
        /// <param name="rowIndex">RadGridTableCell's row index.</param>
        /// <param name="cellIndex">RadGridTableCell's index in its row.</param>
        /// <param name="content">RadGridTableCell's content.</param>
        public TableCellContentForRuleEditorVerificationDescriptor(Element tableCell, int rowIndex, int cellIndex, string content)
            : base("RadGridDataCell", tableCell)
        {
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.content = content;
            // Registers the data cell type so generated code can cast the element to it.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }

        /// <summary>
        /// Default constructor of TableCellContentForRuleEditorVerificationDescriptor
        /// </summary>
        public TableCellContentForRuleEditorVerificationDescriptor() :
            base()
        {
            // The default constructor registers the same type, so deserialized descriptors
            // generate the same code.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }

        /// <summary>
        /// The table cell row index.
        /// </summary>
        [Description("The table cell row index.")]
        [Category("Behavior")]
        [DataMember(Name = "RowIndex")]
        [ReadOnly(true)]
        [DataDriven]
        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }
            set
            {
                this.rowIndex = value;
                this.OnPropertyChanged("RowIndex");
            }
        }

        /// <summary>
        /// The table cell index in its row.
        /// </summary>
        [Description("The table cell index in its row.")]
        [Category("Behavior")]
        [DataMember(Name = "CellIndex")]
        [ReadOnly(true)]
        [DataDriven]
        public int CellIndex
        {
            get
            {
                return this.cellIndex;
            }
            set
            {
                this.cellIndex = value;
                this.OnPropertyChanged("CellIndex");
            }
        }

        /// <summary>
        /// The table cell content.
        /// </summary>
        [Description("The table cell content.")]
        [Category("Behavior")]
        [DataMember(Name = "CellContent")]
        [DataDriven]
        public string CellContent
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                OnPropertyChanged("CellContent");
            }
        }

        /// <summary>
        /// Gets a short description of this VerificationDescriptor for documentation.
        /// </summary>
        protected override string Description
        {
            get
            {
                return String.Format("cell [{0},{1}] text '{2}' '{3}'.",
                    RowIndex, CellIndex, CompareType, CellContent);
            }
        }

        /// <summary>
        /// No quick tasks are provided for this verification descriptor.
        /// </summary>
        /// <returns>0-length array always.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // An empty array rather than null, so callers can iterate without a null check.
            return new IQuickTask[0];
        }
        /// <summary>
        /// Executes the verification.
        /// </summary>
        /// <param name="targetBrowser">Target browser instance.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridDataCellHtmlControl cell = ControlElement.As<RadGridDataCellHtmlControl>();
            string actual = cell.CellContent;
            // The indexes are refreshed from the live cell before comparing, so the failure
            // message shows the current position rather than the recorded one.
            cellIndex = cell.CellIndex;
            rowIndex = cell.ParentItemIndex;

            // Only the text takes part in the check; the row and column indexes are informational
            // and never fail the step.
            if (!BaseControlAssert<RadGridDataCellHtmlControl>.StringCompare(actual, CellContent, CompareType))
            {
                string message = string.Format("RadGridDataCell: cell [{0},{1}] content verification failed", RowIndex, CellIndex);

                throw new VerificationException(targetBrowser, this, message,
                    CompareType.ToString() + " " + CellContent, actual);
            }
        }

        /// <summary>
        /// Generates code to represent this descriptor. It adds this descriptors to the current view's
        /// script builder.
        /// </summary>
        public override void ToCode()
        {
            // Generated code compares only CellContent, matching Verify.
            this.ToCode(
                typeof(RadGridDataCellHtmlControl),
                "CellContent");
        }
    }
}
