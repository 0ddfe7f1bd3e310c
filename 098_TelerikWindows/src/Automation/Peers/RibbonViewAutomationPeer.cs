using System.Collections.Generic;

using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Defines an automation peer that exposes <see cref="RadRibbonView"/> to the automation layer.
    /// </summary>
    public class RibbonViewAutomationPeer : ItemsControlAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// The tab peers cached by the last GetChildrenCore call; GetSelection reads only this
        /// cache, so it finds nothing until the children have been queried.
        /// </summary>
        private List<AutomationPeer> ribbonTabsPeers;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonViewAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner<see cref="RadRibbonView"/>.</param>
        public RibbonViewAutomationPeer(RadRibbonView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets a value indicating whether is selection required.
        /// </summary>
        public bool IsSelectionRequired
        {
            get
            {
                // The ribbon reports that a tab must always be selected and that only one can be.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can select multiple.
        /// </summary>
        public bool CanSelectMultiple
        {
            get
            {
                return false;
            }
        }

        private RadRibbonView RibbonOwner
        {
            get
            {
                return this.Owner as RadRibbonView;
            }
        }

        /// <summary>
        /// Get the control pattern of the Peer
        /// </summary>
        /// <param name="patternInterface">Desired pattern ID. </param>
        /// <returns>If there is such a pattern, returns the peer, otherwise returns null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Selection)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Gets the collection of elements that are currently selected in the container.
        /// </summary>
        /// <returns>A collection of the currently selected elements in the container.</returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            // The tab is matched by data item reference, the same key the tab peers use for
            // IsSelected.
            object selected = this.RibbonOwner.SelectedItem;

            if (selected == null || this.ribbonTabsPeers == null || this.ribbonTabsPeers.Count <= 0)
            {
                return new IRawElementProviderSimple[0];
            }

            // The cast assumes every cached peer is a RibbonTabAutomationPeer, which holds because
            // CreateItemAutomationPeer only creates that type.
            foreach (RibbonTabAutomationPeer peer in this.ribbonTabsPeers)
            {
                peer.ResetChildrenCache();
                if (peer != null && peer.GetItem() == selected)
                {
                    IRawElementProviderSimple provider = this.ProviderFromPeer(peer);
                    if (provider != null)
                    {
                        // At most one provider is returned, matching CanSelectMultiple being
                        // false.
                        return new List<IRawElementProviderSimple>(1) { provider }.ToArray();
                    }
                }
            }

            return new IRawElementProviderSimple[0];
        }

        internal void RaiseSelectionPropertyChanged(int oldValue, int newValue)
        {
            // The old and new values are passed through as given, not as provider arrays.
            this.RaisePropertyChangedEvent(SelectionPatternIdentifiers.SelectionProperty, oldValue, newValue);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name))
            {
                // Fallback name used when no automation name is set.
                name = "Rad Ribbon View";
            }
            return name;
        }

        /// <summary>
        /// Create the item automation peer.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The automation peer.</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            if (item != null)
            {
                return new RibbonTabAutomationPeer(item, this);
            }

            // A null item gets no peer.
            return null;
        }

        /// <summary>
        /// Gets the automation control type.
        /// </summary>
        /// <returns>The automation control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tab;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonView).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonView).Name;
        }

        /// <summary>
        /// Gets the clickable point.
        /// </summary>
        /// <returns>A Point containing the clickable point.</returns>
        protected override Point GetClickablePointCore()
        {
            // NaN tells clients that the ribbon itself has no clickable point.
            return new Point(double.NaN, double.NaN);
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <returns>A list containing the children.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // A collapsed ribbon exposes no children at all, not even its toolbar or buttons.
            if (this.RibbonOwner.IsCollapsed)
            {
                return null;
            }

            // The children are listed in a fixed order: quick access toolbar, title, application
            // button, contextual groups, tabs, then the minimize and help buttons.
            List<AutomationPeer> children = new List<AutomationPeer>();

            AutomationPeer ribbonPeer;
            if (this.RibbonOwner.QuickAccessToolBar != null)
            {
                ribbonPeer = UIElementAutomationPeer.CreatePeerForElement(this.RibbonOwner.QuickAccessToolBar);
                if (ribbonPeer != null)
                {
                    children.Add(ribbonPeer);
                }
            }
            AutomationPeer windowTitlePeer;
            if (this.RibbonOwner.WindowTitle != null)
            {
                windowTitlePeer = UIElementAutomationPeer.CreatePeerForElement(this.RibbonOwner.WindowTitle);
                if (windowTitlePeer != null)
                {
                    children.Add(windowTitlePeer);
                }
            }
            AutomationPeer backStagePeer = null;
            if (this.RibbonOwner.ApplicationButtonElement != null)
            {
                backStagePeer = UIElementAutomationPeer.CreatePeerForElement(this.RibbonOwner.ApplicationButtonElement);
                if (backStagePeer != null)
                {
                    children.Add(backStagePeer);
                }
            }
            AutomationPeer contexualGroupPeer;
            foreach (RadRibbonContextualGroup contexualGroup in this.RibbonOwner.ContextualGroups)
            {
                contexualGroupPeer = UIElementAutomationPeer.CreatePeerForElement(contexualGroup);
                if (contexualGroupPeer != null)
                {
                    children.Add(contexualGroupPeer);
                }
            }

            // The base creates the tab peers, which are also cached for GetSelection.
            this.ribbonTabsPeers = base.GetChildrenCore();
            if (this.ribbonTabsPeers != null)
            {
                foreach (AutomationPeer tabPeer in this.ribbonTabsPeers)
                {
                    children.Add(tabPeer);
                    // Each tab's children are built at once; the selected tab's cache is then
                    // reset so it reads its groups again on the next query.
                    tabPeer.GetChildren();
                    ISelectionItemProvider item = tabPeer as ISelectionItemProvider;
                    if (item != null && item.IsSelected)
                    {
                        tabPeer.ResetChildrenCache();
                    }
                }
            }
            AutomationPeer minimizeButtonPeer;
            // The minimize and help buttons are listed only while they are visible.
            if (this.RibbonOwner.MinimizeButton != null && this.RibbonOwner.MinimizeButtonVisibility == Visibility.Visible)
            {
                minimizeButtonPeer = UIElementAutomationPeer.CreatePeerForElement(this.RibbonOwner.MinimizeButton);
                if (minimizeButtonPeer != null)
                {
                    children.Add(minimizeButtonPeer);
                }
            }

            AutomationPeer helpButtonPeer;
            if (this.RibbonOwner.HelpButton != null && this.RibbonOwner.HelpButtonVisibility == Visibility.Visible)
            {
                helpButtonPeer = UIElementAutomationPeer.CreatePeerForElement(this.RibbonOwner.HelpButton);
                if (helpButtonPeer != null)
                {
                    children.Add(helpButtonPeer);
                }
            }

            return children;
        }

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>A string containing the item status representation.</returns>
        protected override string GetItemStatusCore()
        {
            RadRibbonView ownerControl = this.Owner as RadRibbonView;
            if (AutomationManager.AutomationMode == AutomationMode.Full && ownerControl != null)
            {
                // The status adds minimize state, title and application name to the selector
                // property list.
                List<PropertyValuePair> properties = ownerControl.ListSelectorProperties();
                properties.Add(new PropertyValuePair("IsMinimized", ownerControl.IsMinimized));
                properties.Add(new PropertyValuePair("IsMinimizable", ownerControl.IsMinimizable));
                properties.Add(new PropertyValuePair("Title", ownerControl.Title));
                properties.Add(new PropertyValuePair("ApplicationName", ownerControl.ApplicationName));
                return properties.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
