/*
 * Verifies the text of a Kendo grid data cell, using the string comparison inherited from
 * KendoUIStringComparerVerificationDescriptor. ExtractData stores the cell's CellText in the value
 * store under "CellText". Verify reads that value back and compares it with what BindData returns
 * for the CellText property, which is marked data-driven. ToCode emits the same check against
 * KendoGridDataCell.CellText, and the indices only label the step.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel.Design;
using ArtOfTest.WebAii.Design;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    /// <summary>
    /// Executes the text comaprisons settings for KendoGridCells
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIGridDataCellVerificationDescriptor")]
    public class KendoUIGridDataCellVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected text, set by the element constructor and exposed as CellText.
        /// </summary>
        private string text;
        private int hIndex;
        private int vIndex;

        /// <summary>
        /// Constructor: Only used when loading into the designer, can NOT be used for actions
        /// </summary>
        public KendoUIGridDataCellVerificationDescriptor()
            : base("KendoGridCell")
        {
            // Binds ControlName to the KendoGridDataCell wrapper, as the element constructor also
            // does.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataCell));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="kendoCell">Cell element</param>
        public KendoUIGridDataCellVerificationDescriptor(Element kendoCell, string text, int hIndex, int vIndex)
            : base(kendoCell)
        {
            this.text = text;
            this.vIndex = vIndex;
            this.hIndex = hIndex;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataCell));
        }

        #region Properties

        [Description("Get text of the cell.")]
        [Category("Behavior")]
        [DataDriven()]
        [DataMember(Name = "CellText")]
        public string CellText
        {
            get { return text; }
            set
            {
                text = value;
                this.OnPropertyChanged("CellText");
            }
        }

        [DataDriven()]
        [Description("Get text of teh cell.")]
        [Category("Behavior")]
        [DataMember(Name = "HIndex")]
        public int HIndex
        {
            get { return hIndex; }
            set
            {
                hIndex = value;
                this.OnPropertyChanged("HIndex");
            }
        }

        [Description("Get text of teh cell.")]
        [DataMember(Name = "VIndex")]
        [Category("Behavior")]
        [DataDriven()]
        public int VIndex
        {
            get { return vIndex; }
            set
            {
                vIndex = value;
                this.OnPropertyChanged("VIndex");
            }
        }

        #endregion Properties

        protected override string Description
        {
            get
            {
                // As an extraction the description shortens to "text".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }

                // With indices 0 and 2 and CellText "Total", the label is "[0, 2]Cell text '…'
                // 'Total'", where the first quoted part is CompareType.
                return string.Format("[{0}, {1}]Cell text '{2}' '{3}'", hIndex, vIndex, CompareType, CellText);
            }
        }

        public override void  ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string text = this.ControlElement.As<KendoGridDataCell>().CellText;
            // This key must match the one Verify reads.
            dataStore.Add("CellText", text);
        }

        protected override string FailureMessage
        {
            get { return "Cell text verification failed" ; }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new CellTextQuickTask() };
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Despite its name, this local holds the text read from the page during extraction.
            string text = dataStore.GetValue<string>("CellText");

            // Value of the CellText property after BindData, used as the second comparison
            // operand.
            string actualText = this.BindData<string>("CellText");

            // The page text goes first and the bound value second; GenerateVerificationResult
            // decides which side counts as expected.
            return GenerateVerificationResult(text, actualText);
        }

        #region IAction Members

        public override void ToCode()
        {
            // The generated code checks the CellText property of the element as KendoGridDataCell.
            ToCode(typeof(KendoGridDataCell), "CellText");
        }

        #endregion IAction Members
    }
}
