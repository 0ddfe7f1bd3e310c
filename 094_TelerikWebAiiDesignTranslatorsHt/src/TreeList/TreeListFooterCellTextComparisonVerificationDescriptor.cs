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
    /// RadTreeList footer cell Text comparison descriptor
    /// </summary>
    [Serializable]
    [DataContractAttribute(Name = "TreeListFooterCellText")]
    [Sentence("TreeList Footer Cell Text", "Footer Cell text {CompareType} {CellText}")]

    public class TreeListFooterCellTextComparisonVerificationDescriptor :
        StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Cell Text
        /// </summary>
        private string text;

        /// <summary>
        /// Initialize the TreeListFooterCellTextComparisonVerificationDescriptor class.
        /// </summary>
        /// <param name="footerCell">A ArtOfTest.WebAii.ObjectModel.Element representing a TreeListFooterCell element</param>
        /// <param name="text">The cell text</param>
        public TreeListFooterCellTextComparisonVerificationDescriptor(Element footerCell, string text)
            : base("TreeListFooter", footerCell)
        {
            // Keep the footer text as captured; the footer has no indices.
            this.text = text;
            // Map the control name to TreeListFooterCell so the base class can convert
            // ControlElement.
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListFooterCell));
        }

        /// <summary>
        /// Initialize the TreeListFooterCellTextComparisonVerificationDescriptor class.
        /// </summary>
        public TreeListFooterCellTextComparisonVerificationDescriptor()
            : base("TreeListFooter")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListFooterCell));
        }

        /// <summary>
        /// Gets or sets the footer cell Text.
        /// </summary>
        /// <value>The Value.</value>
        [Description("The TreeList footer cell text.")]
        [SentenceParam("text?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "CellText")]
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
                if (StepType ==
                ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    // In the click wizard only a short label is shown; otherwise the compare type
                    // and the expected text are included.
                    return "cell text";
                }
                else
                {
                    return string.Format("cell text '{0}' '{1}'.",
                        CompareType.ToString(), CellText);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("TreeListFooter: cell text verification failed");
            }
        }

        #region Methods

        public override 
        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListFooterCellTextQuickTask() };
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
            // Convert the base element to TreeListFooterCell control in order to
            // interact with TreeListFooterCell specific methods.
            TreeListFooterCell tableCell = ControlElement.As<TreeListFooterCell>();
            // The key "CellText" must match the key Verify reads back.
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

            // Unlike the data cell step, both strings are compared exactly as read, whitespace
            // included.
            return GenerateVerificationResult(extractedText, actualText);
        }

        /// <summary>
        /// Specify the C# code that will perform the verification during cook-time
        /// </summary>
        public override void ToCode()
        {
            // The generated code reads CellText of TreeListFooterCell.
            ToCode(typeof(TreeListFooterCell), "CellText");
        }
        #endregion


        #region IExtendedParamEditorInfo Members
        
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Convert the base element to TreeListFooterCell control in order to
            // interact with TreeListFooterCell specific methods.
            TreeListFooterCell tableCell = ControlElement.As<TreeListFooterCell>();

            List<string> header = new List<string>();
            // The editor choice comes from TextContent, while extraction reads CellText, so the
            // two values can differ.
            header.Add(tableCell.TextContent);

            valueStore.Add("CellText", header);
        }

        /// <summary>
        /// Parameter edits do not change the footer step.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            
        }



        public void OnSentenceLoad(Sentence context)
        {
            // Both the expected text and the compare type are restored into the sentence on load.
            context.Params["CellText"].Value = CellText;
            context.Params["CompareType"].Value = CompareType;
        }

        #endregion


    }
}
