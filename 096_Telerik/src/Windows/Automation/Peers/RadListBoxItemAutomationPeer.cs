namespace Telerik.Windows.Automation.Peers
{
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Controls.Primitives;

    /// <summary>
    /// Exposes the items of the suite's list controls to UI Automation; selection goes through the
    /// owner's selection helper, or the container's IsSelected for a plain selector.
    /// </summary>
    public class RadListBoxItemAutomationPeer : ItemAutomationPeer, ISelectionItemProvider
    {
        public RadListBoxItemAutomationPeer(object owner, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(owner, itemsControlAutomationPeer)
        {
        }

        private ItemsControl OwnerItemsControl
        {
            get { return (ItemsControl)this.ItemsControlAutomationPeer.Owner; }
        }

        public bool IsSelected
        {
            get
            {
                ItemsControlSelector selector = this.OwnerItemsControl as ItemsControlSelector;
                if (selector != null)
                {
                    return selector.SelectedItems.Contains(this.Item);
                }
                DependencyObject container = this.OwnerItemsControl.ItemContainerGenerator.ContainerFromItem(this.Item);
                return container != null && Selector.GetIsSelected(container);
            }
        }

        public IRawElementProviderSimple SelectionContainer
        {
            get { return this.ProviderFromPeer(this.ItemsControlAutomationPeer); }
        }

        public void AddToSelection()
        {
            this.SetSelected(true, false);
        }

        public void RemoveFromSelection()
        {
            this.SetSelected(false, false);
        }

        public void Select()
        {
            this.SetSelected(true, true);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetClassNameCore()
        {
            return "ListBoxItem";
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }
            return base.GetPattern(patternInterface);
        }

        private void SetSelected(bool select, bool only)
        {
            ItemsControlSelector selector = this.OwnerItemsControl as ItemsControlSelector;
            if (selector != null)
            {
                if (!select)
                {
                    selector.SelectionHelper.DeselectItems(new[] { this.Item });
                }
                else if (only)
                {
                    selector.SelectionHelper.ClearSelection();
                    selector.SelectionHelper.SelectItems(new[] { this.Item });
                }
                else
                {
                    selector.SelectionHelper.AddToSelection(new[] { this.Item });
                }
                return;
            }

            DependencyObject container = this.OwnerItemsControl.ItemContainerGenerator.ContainerFromItem(this.Item);
            ListBox listBox = this.OwnerItemsControl as ListBox;
            if (select && only && listBox != null)
            {
                listBox.SelectedItems.Clear();
            }
            if (container != null)
            {
                container.SetValue(Selector.IsSelectedProperty, select);
            }
        }
    }
}
