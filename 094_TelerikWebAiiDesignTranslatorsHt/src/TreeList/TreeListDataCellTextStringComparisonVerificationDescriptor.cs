using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Html;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
 

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// RadTreeList data cell Text comparison descriptor
    /// </summary>
    [Serializable]
    [Sentence("Cell Text", "Data Cell Text {CompareType} {CellText}")]
    [DataContractAttribute(Name = "TreeListDataCellTextStringComparisonVerificationDescriptor")] 
    public class TreeListDataCellTextStringComparisonVerificationDescriptor :
        StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Cell text
        /// </summary>
        private string text;

        /// <summary>
        /// The cell row index.
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// The cell index.
        /// </summary>
        private int cellIndex;

        /// <summary>
        /// Initialize the TreeListDataCellTextStringComparisonVerificationDescriptor class.
        /// </summary>
        /// <param name="cell">A ArtOfTest.WebAii.ObjectModel.Element representing a html element in table cell</param>
        /// <param name="rowIndex">The cell row index.</param>
        /// <param name="cellIndex">The cell index.</param>
        /// <param name="text">The cell text</param>
        public TreeListDataCellTextStringComparisonVerificationDescriptor(Element cell, int rowIndex, 
            int cellIndex, string text)
            : base("TreeListDataCell", cell)
        {
            // Keep the indices and the recorded text exactly as they were captured from the live
            // cell; the indices only feed the step description and the failure message.
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.text = text;

            // Map the control name to TreeListDataCell so the base class can convert
            // ControlElement when extracting, verifying and generating code.
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListDataCell));

            // A step built from a live cell keeps RowIndex and CellIndex read-only in the property
            // editor. A step built with the parameterless constructor leaves them editable and
            // zero until set.
            DynamicReadOnlyProperties["RowIndex"] = true;
            DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Initialize the TreeListDataCellTextStringComparisonVerificationDescriptor class.
        /// </summary>
        public TreeListDataCellTextStringComparisonVerificationDescriptor()
            : base("TreeListDataCell")
        {
            // Only the type mapping is set here; the text and indices arrive through the data
            // members.
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListDataCell));
        }

        /// <summary>
        /// Gets or sets the cell row index.
        /// </summary>
        /// <value>The row index.</value>
        [Category("Behavior")]
        [PrimaryProperty]
        [Description("The table cell row index. Used only for description.")]
        [DataMember(Name = "RowIndex")]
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
        /// Gets or sets the cell index.
        /// </summary>
        /// <value>The index.</value>
        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The table cell index in its row. Used only for description.")]
        [DataMember(Name = "CellIndex")]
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
        /// Gets or sets the TreeList data cell Text.
        /// </summary>
        /// <value>The Text.</value>
        [DataMember(Name = "CellText")]
        [SentenceParam("text?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("The TreeList data cell text.")]
        public string CellText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("CellText");
            }
        }


        /// <summary>
        /// Gets a string that describes the verification statement.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // An extraction step shows only a short label, while another step shows the full
                // sentence, e.g. "cell [2,3] text 'Exact' 'Total'.".
                if (StepType ==
                ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    return string.Format("cell [{0},{1}] text", RowIndex, CellIndex);
                }
                else
                {
                    return string.Format("cell [{0},{1}] text '{2}' '{3}'.",
                        RowIndex, CellIndex, CompareType.ToString(), CellText);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("TreeListDataCell: cell [{0},{1}] text verification failed", RowIndex, CellIndex);
            }
        }

        #region Methods

        public override 
        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListDataCellTextQuickTask() };
        }

        /// <summary>
        /// Extracts the data into the data store that will be used as the expected value
        /// when doing the verification.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(
           ArtOfTest.Common.IAutomationHost targetHost,
           DescriptorValueStore dataStore)
        {
            // Convert the base element to TreeListDataCell control in order to
            // interact with TreeListDataCell specific methods.
            TreeListDataCell tableCell = ControlElement.As<TreeListDataCell>();
            // The key "CellText" must match the key Verify reads back and the name of the bound
            // property.
            dataStore.Add("CellText", tableCell.CellText);
        }

        /// <summary>
        /// Perform the verification based on the extracted value and the expected
        /// value that is bound to "CellText" member of this descriptor.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(
            DescriptorValueStore dataStore)
        {
            // Get the value that was previously extracted
            string extractedText = dataStore.GetValue<string>("CellText");

            //Get the actual value of the CellText property of this descriptor
            string actualText = BindData<string>("CellText");

            // Both sides go through the same whitespace helper before the comparison, so the
            // result depends only on the text that helper leaves.
            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(extractedText), CommonHelper.RemoveWhiteSpaces(actualText));
        }

        /// <summary>
        /// Specify the C# code that will perform the verification during cook-time
        /// </summary>
        public override void ToCode()
        {
            // The generated code reads the CellText property of TreeListDataCell and compares it
            // with this step's CellText.
            ToCode(typeof(TreeListDataCell), "CellText");
        }
        #endregion


        #region IExtendedParamEditorInfo Members
        
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Convert the base element to TreeListDataCell control in order to
            // interact with TreeListDataCell specific methods.
            TreeListDataCell tableCell = ControlElement.As<TreeListDataCell>();

            // The editor offers the live cell text as its only initial choice.
            List<string> header = new List<string>();
            header.Add(tableCell.CellText);

            valueStore.Add("CellText", header);

            // Both indices are refreshed from the live cell each time the editor opens, and the
            // row comes from ParentItemIndex.
            CellIndex = tableCell.CellIndex;
            RowIndex = tableCell.ParentItemIndex;
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Only a sentence attached to a live descriptor can reach the cell.
            if (context.HasLiveDescriptor)
            {
                TreeListDataCell treeListDataCell = ControlElement.As<TreeListDataCell>();
              
                if (param.Property.Name == "CellText")
                {
                    // A newly typed value is appended to the editor's choices, and one that is
                    // already listed is not added twice.
                    if (context.ExtendedEditParamInfo["CellText"] != null)
                    {
                        List<string> cellText = context.ExtendedEditParamInfo["CellText"] as List<string>;
                        if (!cellText.Contains(context.Params["CellText"].Value.ToString()))
                        {
                            cellText.Add(context.Params["CellText"].Value.ToString());
                        }
                    }
                }
            }
        }



        public void OnSentenceLoad(Sentence context)
        {
            // Only the compare type is pushed back to the sentence on load.
            context.Params["CompareType"].Value = CompareType;
        }

        #endregion
    }
}
