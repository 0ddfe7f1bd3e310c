/*
 * Quick tasks that each read one property of a selected RadGridView part (cell, footer cell, group
 * row, row, group panel or the grid itself) and turn it into a verification descriptor. Initialize
 * casts the target to a FrameworkElement, reads the current value through CastAs, stores any index
 * the description needs, and passes a tag, the element and the value to the base Initialize
 * overload. GetTask then builds the matching descriptor from the base's ControlElement and Value
 * plus a property-name string. Initialize must run before GetTask or DescriptionStart, because the
 * index fields are only set there and otherwise stay 0.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    #region Cell

    /// <summary>
    /// Quick task verifying the index of a grid view cell.
    /// </summary>
    public class CellIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The text shown for this task; it is the only property description here not passed on to
        /// the descriptor.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "cell index"; }
        }

        /// <summary>
        /// The CellIntegerPropertyVerification overload used here takes three arguments, with no
        /// property description.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new CellIntegerPropertyVerification(ControlElement, Value, "Index");
        }

        /// <summary>
        /// Each Initialize in this file returns true; the direct cast throws InvalidCastException
        /// when the target is not a FrameworkElement.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The cell's current index becomes the expected value that the verification compares
            // against.
            int cellIndex = element.CastAs<IGridViewCell>().Index;
            Initialize("gridviewcell", element, cellIndex);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying whether the content of a grid view cell is valid.
    /// </summary>
    public class GridViewCellIsContentValidQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Both fields are captured in Initialize; DescriptionStart formats cellIndex into the
        /// text.
        /// </summary>
        private int cellIndex;
        private string cellText;

        protected override string PropertyDescription
        {
            get { return "content valid"; }
        }

        /// <summary>
        /// For a cell at index 4 this yields "'4'".
        /// </summary>
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", cellIndex, cellText); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Unlike the row tasks, the cell tasks pass both DescriptionStart and
            // PropertyDescription to the descriptor.
            return new CellIsOrIsNotVerification(ControlElement, Value, "IsContentValid", cellIndex, DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IGridViewCell cell = element.CastAs<IGridViewCell>();
            // The validity flag is read first and becomes the state value the IsOrIsNot
            // verification records.
            bool isContentValid = cell.IsContentValid;
            cellIndex = cell.Index;
            cellText = cell.Text;
            Initialize("gridviewcell", element, isContentValid);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying whether a grid view cell is current.
    /// </summary>
    public class GridViewCellIsCurrentQuickTask : RadControlIsOrIsNotQuickTask
    {
        private int cellIndex;

        protected override string PropertyDescription
        {
            get { return "current"; }
        }

        protected override string DescriptionStart
        {
            // Quotes the cell index, so index 0 reads as "'0'"; the value is 0 until Initialize
            // has run.
            get { return string.Format("'{0}'", cellIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellIsOrIsNotVerification(ControlElement, Value, "IsCurrent", cellIndex, DescriptionStart, PropertyDescription);
        }

        /// <summary>
        /// The index is stored in a field so that DescriptionStart and GetTask can use it after
        /// Initialize returns.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IGridViewCell cell = element.CastAs<IGridViewCell>();
            bool isCurrent = cell.IsCurrent;
            cellIndex = cell.Index;
            Initialize("gridviewcell", element, isCurrent);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying whether a grid view cell is in edit mode.
    /// </summary>
    public class GridViewCellIsInEditModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private int cellIndex;

        protected override string PropertyDescription
        {
            get { return "in edit mode"; }
        }

        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", cellIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellIsOrIsNotVerification(ControlElement, Value, "IsInEditMode", cellIndex, DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // This task casts to GridViewCell rather than the IGridViewCell interface the other
            // cell tasks use, and reads IsInEditMode and Index from it.
            GridViewCell cell = element.CastAs<GridViewCell>();
            bool isInEditMode = cell.IsInEditMode;
            cellIndex = cell.Index;
            Initialize("gridviewcell", element, isInEditMode);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying the text of a grid view footer cell.
    /// </summary>
    public class GridViewFooterCellTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Passed to the footer-cell descriptor as its property description.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new GridViewFooterCellStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The footer cell's Text becomes the expected string value.
            IGridViewFooterCell footerCell = element.CastAs<IGridViewFooterCell>();
            string text = footerCell.Text;
            Initialize("gridviewfootercell", element, text);
            return true;
        }
    }

    #endregion

    #region Group Row

    /// <summary>
    /// Quick task verifying whether a group row is expanded.
    /// </summary>
    public class GroupRowExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set from the group row's Index in Initialize, and quoted by DescriptionStart, so index 2
        /// shows as "'2'".
        /// </summary>
        private int groupRowIndex;

        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", groupRowIndex); }
        }

        protected override string PropertyDescription
        {
            get { return "expanded"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the stored index along with the fixed "IsExpanded" property name.
            return new GroupRowIsOrIsNotVerification(ControlElement, Value, "IsExpanded", groupRowIndex, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IGridViewGroupRow groupRow = element.CastAs<IGridViewGroupRow>();
            bool isExpanded = groupRow.IsExpanded;
            groupRowIndex = groupRow.Index;
            // The tag, element and expansion state go to the base; the index is kept separately in
            // the field.
            Initialize("gridviewgrouprow", element, isExpanded);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying the index of a group row.
    /// </summary>
    public class GroupRowIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "index"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The "Index" string names the group-row property that the descriptor is to check.
            return new GroupRowIntegerPropertyVerification(ControlElement, Value, "Index", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The group row's current Index is read once here and stays as the expected value.
            int groupRowIndex = element.CastAs<IGridViewGroupRow>().Index;
            Initialize("gridviewgrouprow", element, groupRowIndex);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying the number of rows in a group.
    /// </summary>
    public class RowsInGroupCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "rows in group count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Rows.Count" names the property to verify; the expected count comes from Initialize.
            return new GroupRowIntegerPropertyVerification(ControlElement, Value, "Rows.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // A group containing 5 rows yields 5 as the expected value.
            int rowCount = element.CastAs<IGridViewGroupRow>().Rows.Count;
            Initialize("gridviewgrouprow", element, rowCount);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying the number of sub group rows in a group.
    /// </summary>
    public class SubGroupRowsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "group rows count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Counts nested group rows, not the data rows that RowsInGroupCountQuickTask checks.
            return new GroupRowIntegerPropertyVerification(ControlElement, Value, "GroupRows.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // Reads GroupRows.Count on this group row only.
            int groupRowCount = element.CastAs<IGridViewGroupRow>().GroupRows.Count;
            Initialize("gridviewgrouprow", element, groupRowCount);
            return true;
        }
    }

    #endregion

    #region Row

    /// <summary>
    /// Quick task verifying whether a row is current.
    /// </summary>
    public class RowIsCurrentQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set in Initialize; GetTask passes it to RowIsOrIsNotVerification, whose RowIndex and
        /// ControlDescription expose it, so row 3 is described as "'3'".
        /// </summary>
        private int rowIndex;

        protected override string PropertyDescription
        {
            get { return "current"; }
        }

        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", rowIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsCurrent" must match a case in RowIsOrIsNotVerification.GetValueByProperty, or
            // that method throws InvalidOperationException; the last argument is
            // PropertyDescription, not DescriptionStart.
            return new RowIsOrIsNotVerification(ControlElement, Value, "IsCurrent", rowIndex, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IGridViewRow row = element.CastAs<IGridViewRow>();
            bool isCurrent = row.IsCurrent;
            // The index must be read here, before GetTask runs, since GetTask has no access to the
            // row itself.
            rowIndex = row.Index;
            Initialize("gridviewrow", element, isCurrent);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying whether a row is selected.
    /// </summary>
    public class RowIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private int rowIndex;

        protected override string PropertyDescription
        {
            get { return "selected"; }
        }

        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", rowIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsSelected" is one of the three names RowIsOrIsNotVerification.GetValueByProperty
            // handles.
            return new RowIsOrIsNotVerification(ControlElement, Value, "IsSelected", rowIndex, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IGridViewRow row = element.CastAs<IGridViewRow>();
            bool isSelected = row.IsSelected;
            rowIndex = row.Index;
            Initialize("gridviewrow", element, isSelected);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying the index of a row.
    /// </summary>
    public class RowIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "row index"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Index" matches the case in RowIntegerPropertyVerification.GetValueByProperty that
            // returns the row's Index.
            return new RowIntegerPropertyVerification(ControlElement, Value, "Index", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The "gridviewrow" tag matches the tag RowIntegerPropertyVerification passes to its
            // base.
            int rowIndex = element.CastAs<IGridViewRow>().Index;
            Initialize("gridviewrow", element, rowIndex);
            return true;
        }
    }

    #endregion

    #region Group Panel

    /// <summary>
    /// Quick task verifying the text of the group panel.
    /// </summary>
    public class GroupPanelTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Text" is the only name GroupPanelStringPropertyVerification.GetValueByProperty
            // handles; any other name throws there.
            return new GroupPanelStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The panel's current Text becomes the expected string.
            string text = element.CastAs<IGridViewGroupPanel>().Text;
            Initialize("gridviewgrouppanel", element, text);
            return true;
        }
    }

    #endregion

    #region RadGridView

    /// <summary>
    /// Quick task verifying whether the grid view is enabled.
    /// </summary>
    public class GridViewIsEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsEnabled" is the only case in GridViewIsOrIsNotVerification.GetValueByProperty.
            return new GridViewIsOrIsNotVerification(ControlElement, Value, "IsEnabled", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadGridView gridView = element.CastAs<IRadGridView>();
            bool isEnabled = gridView.IsEnabled;
            // This task keeps no index field, since it targets the grid itself.
            Initialize("radgridview", element, isEnabled);
            return true;
        }
    }

    /// <summary>
    /// Quick task verifying the number of rows in the grid view.
    /// </summary>
    public class RowCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "row count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Rows.Count" matches a case in
            // GridViewIntegerPropertyVerification.GetValueByProperty, which returns
            // gridView.Rows.Count.
            return new GridViewIntegerPropertyVerification(ControlElement, Value, "Rows.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // A grid whose Rows collection has 12 entries gives 12 as the expected value for the
            // default "row count" check.
            int rowCount = element.CastAs<IRadGridView>().Rows.Count;
            Initialize("radgridview", element, rowCount);
            return true;
        }
    }

    #endregion
}
