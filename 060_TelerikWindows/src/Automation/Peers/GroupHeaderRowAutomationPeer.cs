/*
 * Exposes a group header row to UI Automation as a Custom element supporting the ExpandCollapse
 * pattern, which reads and writes the row's IsExpanded. When no explicit name or id is set, both
 * come from the group the row is bound to: the name is the group key, and the id adds the group
 * level. In Testing mode the item status serialises group row state ahead of the base control
 * status.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents the automation peer for <see cref="GroupHeaderRow"/>.
    /// </summary>
    public class GroupHeaderRowAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider
    {
        public GroupHeaderRowAutomationPeer(GroupHeaderRow owner) : base(owner)
        {
        }

        protected override string GetHelpTextCore()
        {
            return "GroupHeaderRow";
        }

        internal GroupHeaderRow OwnerGroupRow
        {
            get { return (GroupHeaderRow)this.Owner; }
        }

        #region IExpandCollapseProvider Members

        /// <summary>
        /// Maps IsExpanded directly to Expanded or Collapsed; PartiallyExpanded and LeafNode are
        /// never reported.
        /// </summary>
        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get
            {
                if (!this.OwnerGroupRow.IsExpanded)
                {
                    return ExpandCollapseState.Collapsed;
                }

                return ExpandCollapseState.Expanded;
            }
        }

        /// <summary>
        /// Collapse and Expand only set IsExpanded on the row, and the state reported above follows
        /// from that property.
        /// </summary>
        void IExpandCollapseProvider.Collapse()
        {
            this.OwnerGroupRow.IsExpanded = false;
        }

        void IExpandCollapseProvider.Expand()
        {
            this.OwnerGroupRow.IsExpanded = true;
        }

        #endregion

        /// <summary>
        /// ExpandCollapse is offered unconditionally; any other pattern goes to the base
        /// implementation.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse)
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

        protected override string GetNameCore()
        {
            String automationName = base.GetNameCore();

            if (!string.IsNullOrEmpty(automationName))
            {
                return automationName;
            }

            // Uses the key only when the DataContext is a QueryableCollectionViewGroup with a
            // non-null key; otherwise the default name is returned.
            Data.QueryableCollectionViewGroup groupRowDataContext = this.OwnerGroupRow.DataContext as Data.QueryableCollectionViewGroup;
            if (groupRowDataContext != null && groupRowDataContext.Key != null)
            {
                return groupRowDataContext.Key.ToString();
            }

            return base.GetNameCore();
        }

        protected override string GetAutomationIdCore()
        {
            string automationId = base.GetAutomationIdCore();
            if (!string.IsNullOrEmpty(automationId))
            {
                return automationId;
            }

            Data.QueryableCollectionViewGroup groupRowDataContext = this.OwnerGroupRow.DataContext as Data.QueryableCollectionViewGroup;
            if (groupRowDataContext != null && groupRowDataContext.Key != null)
            {
                // Key and level are joined with underscores: a group keyed "North" at level 0
                // gives "GroupRow_North_0", so equal keys at different nesting levels get
                // different ids.
                return string.Format("GroupRow_{0}_{1}", groupRowDataContext.Key.ToString(), groupRowDataContext.Level);
            }

            return base.GetAutomationIdCore();
        }

        protected override string GetItemStatusCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Testing)
            {
                if (this.OwnerGroupRow != null)
                {
                    // Seven "!#"-terminated fields in fixed order: group, header, header height,
                    // expanded flag, level, row indicator visibility and header aggregates flag. A
                    // null group or header becomes an empty field, and the base control status
                    // follows.
                    string localOwnerProperties = string.Format("{0}!#{1}!#{2}!#{3}!#{4}!#{5}!#{6}!#",
                        this.OwnerGroupRow.Group != null ? this.OwnerGroupRow.Group.ToString() : string.Empty,
                        this.OwnerGroupRow.Header != null ? this.OwnerGroupRow.Header.ToString() : string.Empty,
                        this.OwnerGroupRow.HeaderHeight.ToString(),
                        this.OwnerGroupRow.IsExpanded.ToString(),
                        this.OwnerGroupRow.Level.ToString(),
                        this.OwnerGroupRow.RowIndicatorVisibility.ToString(),
                        this.OwnerGroupRow.ShowHeaderAggregates.ToString()
                        );

                    string retVal = string.Format("{0}{1}", localOwnerProperties, this.OwnerGroupRow.GetBaseControlItemStatus());

                    return retVal;
                }
                else
                {
                    return string.Empty;
                }
            }

            return base.GetItemStatusCore();
        }
    }
}
