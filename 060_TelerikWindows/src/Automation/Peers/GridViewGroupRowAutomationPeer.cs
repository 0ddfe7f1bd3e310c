/*
 * Exposes a GridViewGroupRow to UI Automation as a custom element that supports the ExpandCollapse
 * pattern. Both the reported state and the Expand and Collapse actions go through the row's
 * IsExpanded. The name and automation id come from the group the row is bound to through its
 * DataContext, unless explicit values exist. In Peers mode the item status serializes eight row
 * properties ahead of the row's base status.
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
    /// An AutomationPeer for the GridViewGroupRow.
    /// </summary>
    public class GridViewGroupRowAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the GridViewGroupRowAutomationPeer class.
        /// </summary>
        public GridViewGroupRowAutomationPeer(GridViewGroupRow owner)
            : base(owner)
        {            
        }

        protected override string GetHelpTextCore()
        {
            // A constant; the group is identified by name and id, not by help text.
            return "GridViewGroupRow";
        }

        #region Properties

        internal GridViewGroupRow OwnerGroupRow
        {
            // Typed view of the owner; the constructor only accepts a GridViewGroupRow.
            get { return this.Owner as GridViewGroupRow; }
        }

        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get
            {
                // Maps IsExpanded directly; PartiallyExpanded and LeafNode are never reported.
                if (!this.OwnerGroupRow.IsExpanded)
                    return ExpandCollapseState.Collapsed;
                else
                    return ExpandCollapseState.Expanded;
            }
        } 

        #endregion
        
        #region AutomationPeer overrides

        public override object GetPattern(PatternInterface patternInterface)
        {
            // The peer implements IExpandCollapseProvider itself, so it returns itself for
            // ExpandCollapse; every other pattern goes to the base implementation.
            if (patternInterface == PatternInterface.ExpandCollapse)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass reports its own class name.
            return this.Owner.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom, because no standard control type fits a grid group row.
            return AutomationControlType.Custom;
        }

        protected override string GetNameCore()
        {
            // A non-empty explicit name wins over the group key.
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            // The group comes from DataContext, so a row bound to anything other than a
            // QueryableCollectionViewGroup gets no key-based name.
            var groupInfo = this.OwnerGroupRow.DataContext as Telerik.Windows.Data.QueryableCollectionViewGroup;

            if(groupInfo != null && groupInfo.Key != null)
            {
                // A group keyed "USA" is named "USA", whatever its nesting level.
                return groupInfo.Key.ToString();
            }

            return base.GetNameCore();
        }

        protected override string GetAutomationIdCore()
        {
            // An explicit automation id takes precedence over the generated one.
            string baseAutomationId = base.GetAutomationIdCore();

            if (!string.IsNullOrEmpty(baseAutomationId))
            {
                return baseAutomationId;
            }

            var groupInfo = this.OwnerGroupRow.DataContext as Telerik.Windows.Data.QueryableCollectionViewGroup;

            if(groupInfo != null && groupInfo.Key != null)
            {
                // Including the level keeps equal keys at different depths apart: key "USA" at
                // level 0 gives "GroupRow_USA_0", and at level 1 gives "GroupRow_USA_1".
                return string.Format("GroupRow_{0}_{1}", groupInfo.Key.ToString(), groupInfo.Level);
            }

            // Without a group key, the base id is returned even though it is empty.
            return base.GetAutomationIdCore();
        }

        protected override string GetItemStatusCore()
        {
            // In any mode other than Peers, the platform's status is returned unchanged.
            if(AutomationManager.AutomationMode != AutomationMode.Peers)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerGroupRow != null)
            {
                // The order is group, header, header height, indent background, expanded flag,
                // level, indicator visibility, header aggregates. Null references become empty
                // fields, so each value keeps its position between the "!#" separators.
                string automationProperties = string.Format("{0}!#{1}!#{2}!#{3}!#{4}!#{5}!#{6}!#{7}!#",
                    this.OwnerGroupRow.Group != null ? this.OwnerGroupRow.Group.ToString() : string.Empty,
                    this.OwnerGroupRow.Header != null ? this.OwnerGroupRow.Header.ToString() : string.Empty,
                    this.OwnerGroupRow.HeaderHeight.ToString(),
                    this.OwnerGroupRow.IndentBackground != null ? this.OwnerGroupRow.IndentBackground.ToString() : string.Empty,
                    this.OwnerGroupRow.IsExpanded.ToString(),
                    this.OwnerGroupRow.Level.ToString(),
                    this.OwnerGroupRow.RowIndicatorVisibility.ToString(),
                    this.OwnerGroupRow.ShowHeaderAggregates.ToString());

                // The row's base control status follows directly after the eighth "!#".
                return string.Format("{0}{1}", automationProperties, this.OwnerGroupRow.GetBaseControlItemStatus());
            }

            return string.Empty;
        }
        #endregion

        void IExpandCollapseProvider.Collapse()
        {
            // Sets the row property directly; the state reported afterwards reads the same
            // property.
            this.OwnerGroupRow.IsExpanded = false;
        }

        void IExpandCollapseProvider.Expand()
        {
            // The opposite of Collapse; calling it on an expanded row just assigns true again.
            this.OwnerGroupRow.IsExpanded = true;
        }
    }
}
