/*
 * Verifies whether a Kendo grid data cell is selected. ExtractData reads the cell's Selected flag
 * into the value store under the key "Selected". Verify reads it back and compares it with the
 * expectation held in IsOrIsNot, and ToCode emits the same check against
 * KendoGridDataCell.Selected. The cell translator lists this type among its verifications,
 * GetQuickTasks supplies a CellSelectedQuickTask, and the indices serve the description only.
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
    /// Verifies state of specific Cell (Selected, Not Selected)
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUICellSelectedVerificationDescriptor")]
    public class KendoUICellSelectedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backs the Selected property. The element constructor does not set it and keeps the
        /// expected state in IsOrIsNot instead.
        /// </summary>
        private bool state;
        private int hIndex;
        private int vIndex;


        /// <summary>
        /// Constructor: Only used when loading into the designer, can NOT be used for actions
        /// </summary>
        public KendoUICellSelectedVerificationDescriptor()
            : base("KendoGridCell")
        {
            // Maps ControlName to KendoGridDataCell so the step resolves its element as that
            // wrapper.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataCell));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="state">Selection state of the cell</param>
        public KendoUICellSelectedVerificationDescriptor(Element kendoCell, bool state, int hIndex, int vIndex)
            : base(kendoCell)
        {
            // true becomes Is and false becomes IsNot, which is what Verify compares against.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.vIndex = vIndex;
            this.hIndex = hIndex;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataCell));
        }

        #region Properties


        [DataMember(Name = "Selected")]
        [Description("Get state of the cell.")]
        [Category("Behavior")]
        [DataDriven()]
        public bool Selected
        {
            get { return state; }
            set
            {
                state = value;
                this.OnPropertyChanged("Selected");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "HIndex")]
        [Description("Get text of the cell.")]
        [DataDriven()]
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
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }

                // With hIndex 1, vIndex 3 and IsOrIsNot set to Is, this gives "[1, 3] Cell  'is'
                // selected". Any other IsOrIsNot value prints "is not".
                return string.Format("[{0}, {1}] Cell  '{2}' selected", hIndex, vIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "IsCellSelected verification failed";  }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new CellSelectedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Selected" must match the one Verify reads.
            dataStore.Add("Selected", this.ControlElement.As<KendoGridDataCell>().Selected);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Actual selection stored by ExtractData; dataStore must already hold this key.
            bool buttonState = dataStore.GetValue<bool>("Selected");

            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            // Example: a selected cell checked with IsOrIsNot set to IsNot compares actual true
            // against expected false.
            return GenerateVerificationResult(buttonState, expected);
        }

        #region IAction Members

        public override void ToCode()
        {
            ToCode(typeof(KendoGridDataCell), "Selected");
        }

        #endregion IAction Members
    }
}
