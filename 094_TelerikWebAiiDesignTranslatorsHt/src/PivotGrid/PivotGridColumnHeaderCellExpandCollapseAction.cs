/*
 * Records expanding or collapsing a RadPivotGrid column header cell as a serializable action.
 * ActionType selects, in parallel switches, the PivotGridColumnHeaderCell method that Execute
 * calls and the method name that ToCode emits. CellText only labels the step in Description and is
 * not used to find the cell, which comes from the recorded element.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "PivotGridColumnHeaderCellExpandCollapseAction")]
    [Serializable]
    public class PivotGridColumnHeaderCellExpandCollapseAction : Telerik.WebAii.Design.Translators.Html.Common.RadControlAction
    {
        #region Fields
        /// <summary>
        /// Descriptive text only, serialized through CellText.
        /// </summary>
        private string cellText;
        /// <summary>
        /// Serialized through ActionType, which drives both the Execute switch and the ToCode
        /// switch.
        /// </summary>
        private PivotGridHeaderExpandStateType actionType;
        #endregion


        public PivotGridColumnHeaderCellExpandCollapseAction(Element headerCell, string cellText, PivotGridHeaderExpandStateType actionType)
            : base("RadPivotGridColumnHeader", headerCell)
        {
            this.cellText = cellText;
            this.actionType = actionType;
            // Maps ControlName to PivotGridColumnHeaderCell for the As conversion in Execute and
            // for generated code.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnHeaderCell));
        }

        /// <summary>
        /// Leaves both fields at their defaults and the target element unset.
        /// </summary>
        public PivotGridColumnHeaderCellExpandCollapseAction()
        {
        }

        [DataMember, Category("Behavior")]
        [Description("The text in the expanded/collapsed header cell. Used only for description.")]
        public string CellText
        {
            get
            {
                return cellText;
            }
            set
            {
                cellText = value;
                OnPropertyChanged("CellText");
            }
        }

        [DataMember, Category("Behavior")]
        [Description("Determines whether the action is 'Expand' or 'Collapse'.")]
        public PivotGridHeaderExpandStateType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                // Uses the enum name directly; Expand with cell text "2024" gives "Expand column
                // header '2024'".
                return String.Format("{0} column header '{1}'", this.ActionType.ToString(), this.CellText);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            PivotGridColumnHeaderCell headerCell = this.ControlElement.As<PivotGridColumnHeaderCell>();
            // An action type that matches neither case performs no call on the cell.
            switch (this.ActionType)
            {
                case PivotGridHeaderExpandStateType.Expand:
                    // Calls Expand directly on the recorded cell, without first checking whether
                    // it is already expanded.
                    headerCell.Expand();
                    break;
                case PivotGridHeaderExpandStateType.Collapse:
                    headerCell.Collapse();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Each name must match the method that Execute calls for the same action type.
            string methodName = string.Empty;
            switch (this.ActionType)
            {
                case PivotGridHeaderExpandStateType.Expand:
                    methodName = "Expand";
                    break;
                case PivotGridHeaderExpandStateType.Collapse:
                    methodName = "Collapse";
                    break;
            }
            // An unmatched action type leaves methodName empty when it is passed here.
            this.InvokeMethod(this.ControlName, typeof(PivotGridColumnHeaderCell), true, methodName);
        }
    }
}
