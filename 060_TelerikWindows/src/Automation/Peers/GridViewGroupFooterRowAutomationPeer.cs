/*
 * Exposes a GridViewGroupFooterRow to UI Automation as a custom element. Without an explicit
 * automation id, the id is built from the key of the row's group. The name falls back to a
 * constant. In Peers mode its item status is only the row's base control status.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the GridViewGroupFooterRow.
    /// </summary>
    public class GridViewGroupFooterRowAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the GridViewGroupFooterRowAutomationPeer class.
        /// </summary>
        public GridViewGroupFooterRowAutomationPeer(GridViewGroupFooterRow owner)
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

            if(this.OwnerGridViewFooterRow != null)
            {
                // No row-specific fields are added here.
                return this.OwnerGridViewFooterRow.GetBaseControlItemStatus();
            }

            return string.Empty;
        }

        #region Properties

        internal GridViewGroupFooterRow OwnerGridViewFooterRow
        {
            // Typed view of the owner, which is a GridViewGroupFooterRow despite the property's
            // name.
            get { return this.Owner as GridViewGroupFooterRow; }
        } 

        #endregion

        #region AutomationPeer overrides

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom, because no standard control type fits a group footer row.
            return AutomationControlType.Custom;
        }

        protected override string GetAutomationIdCore()
        {
            string baseAutomationId = base.GetAutomationIdCore();

            if (!string.IsNullOrEmpty(baseAutomationId))
            {
                return baseAutomationId;
            }

            // The row's own Group supplies the key; no visual-tree search is needed.
            var groupInfo = this.OwnerGridViewFooterRow.Group;

            if(groupInfo != null && groupInfo.Key != null)
            {
                // A group keyed "Books" gives "GroupFooterRow_Books". Nested groups whose keys
                // format the same also get the same id, because the level is not included.
                return string.Format("GroupFooterRow_{0}", groupInfo.Key.ToString());
            }

            // A missing group or key falls back to the base id.
            return base.GetAutomationIdCore();
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass reports its own class name.
            return this.Owner.GetType().Name;
        }

        protected override string GetNameCore()
        {
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            // Every group footer row without an explicit name shares this constant.
            return "GridViewGroupFooterRow";
        }
        #endregion
    }
}
