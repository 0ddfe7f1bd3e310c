/*
 * Verifies the header cell type of a pivot grid row header cell as an is or is-not check.
 * ExtractData stores the live HeaderCellType name under "CellType". Verify binds the expected
 * "HeaderCellType" as a string and compares both values after removing whitespace. RowIndex and
 * CellIndex only feed the step's texts. The sentence hooks fill the type from the live cell on
 * load, and when the user picks a type they set IsOrIsNot to match the live cell.
 */
#region Using&Attributes

using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

#endregion
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "PivotGridRowHeaderCellTypeVerificationDescriptor")]
    [Serializable]
    [Sentence("Cell Type", "Cell Type {IsOrIsNot} {HeaderCellType}")]
    public class PivotGridRowHeaderCellTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Private variables

        /// <summary>
        /// Expected cell type; it holds the enum default after the parameterless constructor.
        /// </summary>
        private PivotGridHeaderCellType cellType;
        private int rowIndex;
        private int cellIndex;

        #endregion

        #region Constructors

        public PivotGridRowHeaderCellTypeVerificationDescriptor(Element cell, int rowIndex, int cellIndex, PivotGridHeaderCellType cellType)
          : base("RadPivotGridRowHeader", cell)
        {
            // Unlike the expanded-state descriptor, this constructor does not set IsOrIsNot, so it
            // keeps whatever the base constructor leaves.
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.cellType = cellType;

            // Registers under the base's ControlName, as the parameterless constructor also does.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridRowHeaderCell));

            // The index properties are made read-only only for steps built by this recording
            // constructor.
            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        public PivotGridRowHeaderCellTypeVerificationDescriptor()
          : base("RadPivotGridRowHeader")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridRowHeaderCell));
        }

        #endregion

        #region Public Properties

        [Category("Behavior")]
        [DataMember(Name = "RowIndex")]
        [Description("The table cell row index.")]
        [ReadOnly(true)]
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }
        [DataMember(Name = "CellIndex")]
        [Category("Behavior")]
        [Description("The table cell index in its row.")]
        [ReadOnly(true)]
        public int CellIndex
        {
            get { return cellIndex; }
            set
            {
                cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "HeaderCellType")]
        [DataDriven()]
        [Description("The PivotGrid header cell type.")]
        [SentenceParam("type?", IsExtractedValue = true)]
        public PivotGridHeaderCellType HeaderCellType
        {
            get { return cellType; }
            set
            {
                cellType = value;
                OnPropertyChanged("HeaderCellType");
            }
        }
        #endregion

        #region Overrides
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("RowHeader cell [{0},{1}] type", RowIndex, CellIndex);
                else
                    return string.Format("RowHeader cell [{0},{1}] type '{2}' '{3}'.", RowIndex, CellIndex, IsOrIsNot, HeaderCellType);

            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridRowHeader: cell [{0},{1}] cell type verification failed", RowIndex, CellIndex);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new PivotGridRowHeaderCellTypeQuickTask() });
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridRowHeaderCell headerCell = this.ControlElement.As<PivotGridRowHeaderCell>();
            // The key "CellType" is not the property name; Verify reads this key, so the two
            // strings must change together.
            dataStore.Add("CellType", headerCell.HeaderCellType.ToString());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string extractedCellType = dataStore.GetValue<string>("CellType");

            // The expected type is bound as a string so it matches the ToString text that
            // ExtractData stored.
            string cellType = this.BindData<string>("HeaderCellType");

            // Both sides go through the same RemoveWhiteSpaces call, so stored and bound text are
            // compared in one form.
            return this.GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(extractedCellType), CommonHelper.RemoveWhiteSpaces(cellType));
        }

        public override void ToCode()
        {
            // Passes the current HeaderCellType property value, not a bound one, together with its
            // enum type.
            ToCode(typeof(PivotGridRowHeaderCell), "HeaderCellType", typeof(PivotGridHeaderCellType), HeaderCellType);
        }

        #endregion

        #region Sentence Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Reacts only to the cell type parameter and only when a live cell is available.
            if (context.HasLiveDescriptor && param.Property.Name == "HeaderCellType")
            {
                PivotGridRowHeaderCell headerCell = ControlElement.As<PivotGridRowHeaderCell>();
                // A live type equal to the picked one gives Is, and any other gives IsNot, so the
                // sentence starts out true for the live cell. The cast throws InvalidCastException
                // unless param.Value is a boxed PivotGridHeaderCellType.
                context.Params["IsOrIsNot"].Value = headerCell.HeaderCellType == (PivotGridHeaderCellType)param.Value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Only an unset type is filled, so a stored value is never replaced on load.
            if (context.HasLiveDescriptor && !context.Params["HeaderCellType"].IsSet)
            {
                PivotGridRowHeaderCell headerCell = ControlElement.As<PivotGridRowHeaderCell>();
                context.Params["HeaderCellType"].Value = headerCell.HeaderCellType;
            }
        }
        #endregion

    }
}
