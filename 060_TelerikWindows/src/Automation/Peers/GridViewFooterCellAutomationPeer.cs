/*
 * Exposes a GridViewFooterCell to UI Automation as a custom element. Its name and automation id
 * are both derived from the column's UniqueName unless explicit values already exist. In Peers
 * mode its item status is the cell's own base control status, with no extra fields.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the GridViewFooterCell.
    /// </summary>
    public class GridViewFooterCellAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the GridViewFooterCellAutomationPeer class.
        /// </summary>
        public GridViewFooterCellAutomationPeer(GridViewFooterCell owner)
            : base(owner)
        {            
        }

        #region Properties
      
        /// <summary>
        /// Typed view of the owner; the constructor only accepts a GridViewFooterCell.
        /// </summary>
        internal new GridViewFooterCell OwnerGridViewFooterCell
        {
            get { return this.Owner as GridViewFooterCell; }
        }

        #endregion


        #region AutomationPeer overrides

        /// <summary>
        /// Returns a string that represents the style of the element.
        /// This method is called by FrameworkElementAutomationPeer.GetHelpText.
        /// </summary>
        /// <returns>
        /// A string that contains the control style. For example, for a Button,
        /// this method might return Button:Ok.
        /// </returns>
        protected override string GetHelpTextCore()
        {
            // A constant; it does not identify which column the cell belongs to.
            return "GridViewFooterCell";
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass of GridViewFooterCell reports its own class
            // name.
            return this.Owner.GetType().Name;
        }

        protected override string GetNameCore()
        {
            // A non-empty explicit name wins over the generated one.
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            if (this.OwnerGridViewFooterCell.Column != null)
            {
                // A column with UniqueName "Price" gives "Price_FooterCell", the same string used
                // as the automation id below.
                return string.Format("{0}_FooterCell", this.OwnerGridViewFooterCell.Column.UniqueName);    
            }

            // Without a column, the base name is returned even though it is empty.
            return base.GetNameCore();
        }

        protected override string GetAutomationIdCore()
        {
            string baseAutomationId = base.GetAutomationIdCore();

            // An explicit automation id takes precedence over the generated one.
            if (!string.IsNullOrEmpty(baseAutomationId))
            {
                return baseAutomationId;
            }

            if (this.OwnerGridViewFooterCell.Column != null)
            {
                // Matches the generated name, so footer cells of different columns are told apart
                // only by UniqueName.
                return string.Format("{0}_FooterCell", this.OwnerGridViewFooterCell.Column.UniqueName);
            }

            return base.GetAutomationIdCore();
        }

        protected override string GetItemStatusCore()
        {
            // In any mode other than Peers, the platform's status is returned unchanged.
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerGridViewFooterCell != null)
            {
                // No cell-specific fields are added here, unlike the footer row's status.
                return this.OwnerGridViewFooterCell.GetBaseControlItemStatus();
            }

            return string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom, because no standard control type fits a grid footer cell.
            return AutomationControlType.Custom;
        }

        #endregion
    }
}
