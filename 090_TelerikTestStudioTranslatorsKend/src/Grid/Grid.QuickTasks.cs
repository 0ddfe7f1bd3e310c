/*
 * Quick tasks for Kendo UI grid verifications. Each class reads one piece of live state from the
 * element it is initialized with, and later turns that snapshot into a matching verification
 * descriptor. The caller runs Initialize first: it runs the base initialization, casts
 * ControlElement to a KendoGridDataCell, KendoGridDataItem or KendoGrid, and stores the values in
 * private fields. GetTask and DisplayMessage then only reuse those fields. Initialize returns true
 * in every class except CellTextQuickTask, which returns false when the cell has no text.
 */
using System;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    public class CellSelectedQuickTask : KendoUIQuickTask
    {
        protected override string DisplayMessage
        {
            // A selected cell with HIndex 2 and VIndex 5 gives "[2, 5] cell is selected"; an
            // unselected one gives "is not" instead.
            get { return string.Format("[{0}, {1}] cell {2} selected", hIndex, vIndex, state ? "is" : "is not"); }
        }

        /// <summary>
        /// These fields are a snapshot taken in Initialize. GetTask and DisplayMessage read them,
        /// so they report the state at initialization time and not any later change on the page.
        /// </summary>
        private bool state;
        private int hIndex;
        private int vIndex;

        /// <summary>
        /// Reads the selection and both indexes from the same cell after base.Initialize has run.
        /// Calling GetTask before this would put the field defaults (false and 0, 0) into the
        /// descriptor.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            KendoGridDataCell o = ControlElement.As<KendoGridDataCell>();
            state = o.Selected;
            hIndex = o.HIndex;
            vIndex = o.VIndex;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUICellSelectedVerificationDescriptor(ControlElement, state, hIndex, vIndex);
        }
        
    }

    public class CellTextQuickTask : KendoUIQuickTask
    {
        protected override string DisplayMessage
        {
            // Cell text "Total" at HIndex 1 and VIndex 0 gives "[1, 0] Cell text is Total".
            get { return string.Format("[{0}, {1}] Cell text is {2}", hIndex, vIndex, text); }
        }

        private string text;
        private int hIndex;
        private int vIndex;

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            KendoGridDataCell cell = ControlElement.As<KendoGridDataCell>();
            text = cell.CellText;
            vIndex = cell.VIndex;
            hIndex = cell.HIndex;
            // Null or empty cell text makes Initialize return false, although the text and both
            // indexes have already been stored.
            return !String.IsNullOrEmpty(text);
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIGridDataCellVerificationDescriptor(ControlElement, text, hIndex, vIndex);
        }
    }

    public class RowSelectedQuickTask : KendoUIQuickTask
    {
        protected override string DisplayMessage
        {
            // Row 4 that is not selected gives "Row with index '4' is not selected".
            get { return string.Format("Row with index '{0}' {1} selected", index, state ? "is" : "is not"); }
        }
        
        private bool state;
        private int index;
        
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            // Row tasks cast to KendoGridDataItem rather than to a cell, and keep ItemIndex as
            // their only position.
            KendoGridDataItem o = ControlElement.As<KendoGridDataItem>();
            state = o.Selected;
            index = o.ItemIndex;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIRowSelectedVerificationDescriptor(ControlElement, index, state);
        }

    }

    public class KendoGridDataItemCountQuickTask : KendoUIQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return String.Format("data item count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Uses the base overload that also receives the name "KendoGrid", unlike the cell,
            // row, groupable and other grid tasks here.
            base.Initialize(currentElement, "KendoGrid");
            var kendoGrid = this.ControlElement.As<KendoGrid>();
            // Counts DataItems once, at initialization. The descriptor is built with
            // ItemCountType.Data, so the same kind of count is read again when the step runs.
            count = kendoGrid.DataItems.Count;
            return true;
        }
        public override AutomationDescriptor GetTask()
        {
            return new KendoGridItemCountVerificationDescriptor(ControlElement, ItemCountType.Data, count);
        }

    }
    public class IsGroupableQuickTask : KendoUIQuickTask
    {
        private bool value;

        protected override string DisplayMessage
        {
            get { return string.Format("Grid {0} groupable", value ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoGrid = ControlElement.As<KendoGrid>();
            // Captures the grid's Groupable flag. GetTask turns true into an "is groupable" check
            // and false into an "is not groupable" check.
            value = kendoGrid.Groupable;
            return true;
        }
        
        public override AutomationDescriptor GetTask()
        {
            return new KendoUIGroupableVerificationDescriptor(ControlElement, value);
        }
    }

    public class GridGroupsQuickTask : KendoUIQuickTask
    {
        protected override string DisplayMessage
        {
            get { return String.Format("Grid {0} currently grouped by: '{1}' ", value ? "is" : "is not", groups); }
        }

        private bool value;
        private string groups;

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoGrid = ControlElement.As<KendoGrid>();
            // value is fixed to true, so the descriptor built here always expects Is. Only the
            // captured Groups string varies.
            value = true;
            groups = kendoGrid.Groups;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIGridGroupedByVerificationDescriptor(ControlElement, value, groups);
        }

    }

    public class KendoGridSelectedItemCountQuickTask : KendoUIQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return String.Format("selected item count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "KendoGrid");
            var kendoGrid = this.ControlElement.As<KendoGrid>();
            // Works like the data item count task, except that it counts SelectedItems and builds
            // the descriptor with ItemCountType.Selected.
            count = kendoGrid.SelectedItems.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoGridItemCountVerificationDescriptor(ControlElement, ItemCountType.Selected, count);
        }

    }

    public class GridSelectableQuickTask : KendoUIQuickTask
    {
        protected override string DisplayMessage
        {
            get { return string.Format("Grid selection {0} '{1}' ", value ? "is" : "is not", selectable); }
        }

        private bool value;
        private string selectable;

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoGrid = ControlElement.As<KendoGrid>();
            // value is fixed to true, as in the groups task. The descriptor's IsOrIsNot is
            // therefore always Is, and only the captured Selectable text differs.
            value = true;
            selectable = kendoGrid.Selectable;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIGridSelectableVerificationDescriptor(ControlElement, value, selectable);
        }
    }
}
