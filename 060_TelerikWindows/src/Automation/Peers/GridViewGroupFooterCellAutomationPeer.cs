/*
 * Exposes a GridViewGroupFooterCell to UI Automation as a custom element. Without an explicit
 * automation id, the id combines the key of the enclosing group row with the column's UniqueName,
 * so the same column has a distinct id in each group. The name falls back to the column's
 * UniqueName, or to a constant when the cell has no column. In Peers mode its item status is only
 * the cell's base control status.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the GridViewGroupFooterCell.
    /// </summary>
    public class GridViewGroupFooterCellAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the GridViewGroupFooterCellAutomationPeer class.
        /// </summary>
        public GridViewGroupFooterCellAutomationPeer(GridViewGroupFooterCell owner)
            : base(owner)
        {            
        }
        protected override string GetItemStatusCore()
        {
            // In any mode other than Peers, the platform's status is returned unchanged.
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerGridViewGroupFooterCell != null)
            {
                // No cell-specific fields are added, unlike the group row's status.
                return this.OwnerGridViewGroupFooterCell.GetBaseControlItemStatus();
            }

            return string.Empty;
        }

        #region Properties

        internal GridViewGroupFooterCell OwnerGridViewGroupFooterCell
        {
            // Typed view of the owner; the constructor only accepts a GridViewGroupFooterCell.
            get { return this.Owner as GridViewGroupFooterCell; }
        } 

        #endregion

        #region AutomationPeer overrides

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom, because no standard control type fits a group footer cell.
            return AutomationControlType.Custom;
        }

        protected override string GetAutomationIdCore()
        {
            string baseAutomationId = base.GetAutomationIdCore();

            if (!string.IsNullOrEmpty(baseAutomationId))
            {
                return baseAutomationId;
            }
            
            // Finds the group row that contains this footer cell by walking up the visual tree.
            var groupRow = this.OwnerGridViewGroupFooterCell.ParentOfType<GridViewGroupRow>();
            var column = this.OwnerGridViewGroupFooterCell.Column;

            // All three parts must be present; if any is missing, the base id is used instead.
            if(column != null && groupRow != null && groupRow.Group.Key != null)
            {
                // Group key "Books" and column "Price" give
                // "GroupFooterCell_GroupBooks_ColumnPrice". Two groups whose keys format to the
                // same text share ids.
                return string.Format("GroupFooterCell_Group{0}_Column{1}", groupRow.Group.Key.ToString(), column.UniqueName);
            }

            return base.GetAutomationIdCore();
        }
        
        protected override string GetNameCore()
        {
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            // A cell with no column gets the constant type name.
            if (this.OwnerGridViewGroupFooterCell.Column == null)
            {
                return "GridViewGroupFooterCell";
            }

            // Unlike the automation id, the name is not qualified by group, so cells of one column
            // in different groups share a name.
            return this.OwnerGridViewGroupFooterCell.Column.UniqueName;   
        }
        
        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass reports its own class name.
            return this.Owner.GetType().Name;
        }
        #endregion
    }
}
