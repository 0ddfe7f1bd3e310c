/*
 * Exposes a GridViewFooterRow to UI Automation as a custom element with fixed help text and a
 * fallback name. In Peers mode the item status serializes seven layout properties of the row in a
 * fixed order, each followed by "!#", with the row's base status appended. In all other modes the
 * platform's item status is returned untouched.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the GridViewFooterRow.
    /// </summary>
    public class GridViewFooterRowAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the GridViewFooterRowAutomationPeer class.
        /// </summary>
        public GridViewFooterRowAutomationPeer(GridViewFooterRow owner)
            : base(owner)
        {            
        }

        protected override string GetItemStatusCore()
        {
            // The serialized layout fields are produced only in Peers mode.
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerGridViewFooterRow != null)
            {
                // The order is HasHierarchy, horizontal brush, horizontal width, horizontal
                // offset, indent level, vertical brush, vertical width. A null brush becomes an
                // empty field, so positions stay stable; for example "False!#!#1!#0!#0!#!#1!#".
                string automationProperties = string.Format("{0}!#{1}!#{2}!#{3}!#{4}!#{5}!#{6}!#",
                    this.OwnerGridViewFooterRow.HasHierarchy,
                    this.OwnerGridViewFooterRow.HorizontalGridLinesBrush != null ? this.OwnerGridViewFooterRow.HorizontalGridLinesBrush.ToString() : string.Empty,
                    this.OwnerGridViewFooterRow.HorizontalGridLinesWidth,
                    this.OwnerGridViewFooterRow.HorizontalOffset,
                    this.OwnerGridViewFooterRow.IndentLevel,
                    this.OwnerGridViewFooterRow.VerticalGridLinesBrush != null ? this.OwnerGridViewFooterRow.VerticalGridLinesBrush.ToString() : string.Empty,
                    this.OwnerGridViewFooterRow.VerticalGridLinesWidth);
                        
                // The row's base control status follows directly after the seventh "!#".
                return string.Format("{0}{1}", automationProperties, this.OwnerGridViewFooterRow.GetBaseControlItemStatus());
            }

            // Reached only when the owner is not a GridViewFooterRow.
            return string.Empty;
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
            // A constant, the same string used as the fallback name.
            return "GridViewFooterRow";
        }

        #region Properties

        internal GridViewFooterRow OwnerGridViewFooterRow
        {
            // Typed view of the owner; the constructor only accepts a GridViewFooterRow.
            get { return this.Owner as GridViewFooterRow; }
        }
        
        #endregion

        #region AutomationPeer overrides

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass of GridViewFooterRow reports its own class
            // name.
            return this.Owner.GetType().Name;
        }

        protected override string GetNameCore()
        {
            // A non-empty explicit name wins; otherwise every footer row gets the same constant
            // name.
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            return "GridViewFooterRow";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom, because no standard control type fits a grid footer row.
            return AutomationControlType.Custom;
        }
    
        #endregion
    }  
}
