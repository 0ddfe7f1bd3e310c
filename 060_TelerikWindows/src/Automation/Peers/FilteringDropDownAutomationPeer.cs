/*
 * Exposes a column's FilteringDropDown to UI Automation as a custom element that supports the
 * Toggle pattern, with ToggleState on exactly when the drop-down is open. Toggle flips
 * IsDropDownOpen. When no explicit automation id is set, the id comes from the display index of
 * the enclosing header cell's column. In Peers mode only, the item status packs the column, funnel
 * fill visibility and open state ahead of the control's base status.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the FilteringDropDown.
    /// </summary>
    public class FilteringDropDownAutomationPeer : FrameworkElementAutomationPeer, IToggleProvider
    {
        /// <summary>
        /// Initializes a new instance of the FilteringDropDownAutomationPeer class.
        /// </summary>
        public FilteringDropDownAutomationPeer(FilteringDropDown owner)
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
            // A constant, independent of the drop-down's state.
            return "FilteringDropDown";
        }

        #region Properties

        internal FilteringDropDown OwnerFilteringDropDown
        {
            // Typed view of the owner; the constructor only accepts a FilteringDropDown.
            get { return this.Owner as FilteringDropDown; }
        }

        ToggleState IToggleProvider.ToggleState
        {
            get
            {
                // Reads the live IsDropDownOpen, so the reported state follows the drop-down even
                // when something other than Toggle opens or closes it.
                if (!(this.Owner as FilteringDropDown).IsDropDownOpen)
                    return ToggleState.Off;
                else
                    return ToggleState.On;
            }
        } 

        #endregion

        #region AutomationPeer overrides

        public override object GetPattern(PatternInterface patternInterface)
        {
            // The peer itself implements IToggleProvider, so it returns itself for Toggle; every
            // other pattern goes to the base implementation.
            if (patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetAutomationIdCore()
        {
            string baseAutomationId = base.GetAutomationIdCore();

            if (!string.IsNullOrEmpty(baseAutomationId))
            {
                return baseAutomationId;
            }

            // Searches up the visual tree for the header cell that hosts this drop-down.
            var headerCell = this.Owner.ParentOfType<GridViewHeaderCell>();

            if (headerCell != null && headerCell.Column != null)
            {
                // A drop-down in the column at display index 2 gets "FilteringDropDown_2". Because
                // display order is used, the id changes when columns are reordered.
                return string.Format("FilteringDropDown_{0}", headerCell.Column.DisplayIndex);
            }

            // Outside a header cell, or with no column, the base id is returned even though it was
            // just found empty.
            return base.GetAutomationIdCore();
        }

        protected override string GetNameCore()
        {
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            return "FilteringDropDown";
        }

        protected override string GetItemStatusCore()
        {
            // Unlike FilteringControl, this status is built only in Peers mode and not in Testing
            // mode.
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerFilteringDropDown != null)
            {
                // A missing column becomes an empty first field. For example, an open drop-down
                // with visible fill gives "<column text>!#Visible!#True!#".
                string automationProperties = string.Format("{0}!#{1}!#{2}!#",
                    this.OwnerFilteringDropDown.Column != null ? this.OwnerFilteringDropDown.Column.ToString() : string.Empty,
                    this.OwnerFilteringDropDown.FunnelFillVisibility.ToString(),
                    this.OwnerFilteringDropDown.IsDropDownOpen.ToString());

                return string.Format("{0}{1}", automationProperties, this.OwnerFilteringDropDown.GetBaseControlItemStatus());
            }

            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Each call inverts the current open state, so two calls in a row leave the drop-down as
        /// it started.
        /// </summary>
        void IToggleProvider.Toggle()
        {
            (this.Owner as FilteringDropDown).IsDropDownOpen = !(this.Owner as FilteringDropDown).IsDropDownOpen;
        }
    }
}
