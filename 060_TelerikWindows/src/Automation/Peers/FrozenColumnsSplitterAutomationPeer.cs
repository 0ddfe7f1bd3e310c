using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the FrozenColumnsSplitter.
    /// </summary>
    public class FrozenColumnsSplitterAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the FrozenColumnsSplitterAutomationPeer class.
        /// </summary>
        public FrozenColumnsSplitterAutomationPeer(FrozenColumnsSplitter owner)
            : base(owner)
        {            
        }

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
            // This spelling, without the "s", is the value both help text and the fallback name
            // return; clients match on it exactly.
            return "FrozenColumnSplitter";
        }

        #region Properties

        internal new FrozenColumnsSplitter OwnerFrozenColumnsSplitter
        {
            get { return this.Owner as FrozenColumnsSplitter; }
        } 

        #endregion

        #region AutomationPeer overrides

        protected override string GetNameCore()
        {
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            // Used only when no explicit name is set.
            return "FrozenColumnSplitter";
        }

        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetItemStatusCore()
        {
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerFrozenColumnsSplitter != null)
            {
                // The status fields are horizontal offset, parent grid and parent row, each
                // followed by "!#". A null grid or row leaves an empty field so later positions do
                // not shift.
                string automationProperties = string.Format("{0}!#{1}!#{2}!#",
                    this.OwnerFrozenColumnsSplitter.HorizontalOffset.ToString(),                    
                    this.OwnerFrozenColumnsSplitter.ParentGrid != null ? this.OwnerFrozenColumnsSplitter.ParentGrid.ToString() : string.Empty,
                    this.OwnerFrozenColumnsSplitter.ParentRow != null ? this.OwnerFrozenColumnsSplitter.ParentRow.ToString() : string.Empty);

                return string.Format("{0}{1}", automationProperties, this.OwnerFrozenColumnsSplitter.GetBaseControlItemStatus());
            }

            return string.Empty;
        }
        #endregion
    }
}
