using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation peer for <see cref="RadChartBase"/>.
    /// </summary>
    public class RadChartBaseAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadChartBaseAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public RadChartBaseAutomationPeer(RadChartBase owner)
            : base(owner)
        {
        }

        internal RadChartBase OwningChart
        {
            get
            {
                return this.Owner as RadChartBase;
            }
        }

        internal virtual List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            RadChartBase chart = this.Owner as RadChartBase;
            // The chart is dereferenced before the null check below, so a non-chart owner throws
            // here.
            List<PropertyValuePair> pairs = chart.ListControlProperties();

            if (chart != null)
            {
                pairs.Add(new PropertyValuePair("Palette", chart.Palette));
                pairs.Add(new PropertyValuePair("SelectionPalette", chart.SelectionPalette));
                pairs.Add(new PropertyValuePair("EmptyContent", chart.EmptyContent));
                pairs.Add(new PropertyValuePair("Zoom", chart.Zoom));
                pairs.Add(new PropertyValuePair("MaxZoom", chart.MaxZoom));
                pairs.Add(new PropertyValuePair("MinZoom", chart.MinZoom));
                pairs.Add(new PropertyValuePair("PanOffset", chart.PanOffset));
            }

            return pairs;
        }

        /// <summary>
        /// Gets the name of the class that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The class name.
        /// </returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets a human-readable string that describes the type of the chart that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The localized control type.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            string name = this.Owner.GetType().Name;
            // The leading "Rad" is removed before splitting. For example, "RadCartesianChart"
            // becomes "cartesian chart".
            name = Regex.Replace(name, @"^Rad", string.Empty);
            name = Regex.Replace(name, @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", @" $1");
            return name.Trim().ToLower();
        }

        /// <summary>
        /// Gets the control type of the element that's associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The control type.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the collection of child elements of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> that is associated with this <see cref="T:System.Windows.UIElement" />.
        /// </summary>
        /// <returns>
        /// A list of child <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> elements.
        /// </returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> peers = new List<AutomationPeer>();

            IEnumerable<ChartElementPresenter> children = this.Owner.ChildrenOfType<ChartElementPresenter>();
            foreach (ChartElementPresenter child in children)
            {
                // Reuses an existing peer when there is one and creates a peer only when none
                // exists yet, so repeated child queries give the same peers.
                AutomationPeer peer = UIElementAutomationPeer.FromElement(child);
                if (peer == null)
                {
                    peer = UIElementAutomationPeer.CreatePeerForElement(child);
                }

                if (peer != null)
                {
                    peers.Add(peer);
                }
            }

            // Adds the empty-content presenter only when it is currently in the visual tree.
            // SingleOrDefault throws if it appears more than once.
            ContentPresenter emptyContentPresenter = (from presenter in this.Owner.ChildrenOfType<ContentPresenter>()
                                                      where presenter.Equals(this.OwningChart.emptyContentPresenter)
                                                      select presenter).SingleOrDefault();
            if (emptyContentPresenter != null)
            {
                // Looks up or creates the empty-content peer, so repeated calls keep returning one
                // peer for the presenter.
                peers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(emptyContentPresenter, () => new EmptyContentAutomationPeer(emptyContentPresenter)));
            }

            return peers;
        }

        /// <exclude/>
        protected override string GetHelpTextCore()
        {
            return "RadChartBase";
        }

        /// <summary>
        /// Gets a string that communicates the visual status of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The string that contains the <see cref="P:System.Windows.Automation.AutomationProperties.ItemStatus" /> that is returned by the <see cref="M:System.Windows.Automation.AutomationProperties.GetItemStatus(System.Windows.DependencyObject)" /> method.
        /// </returns>
        protected sealed override string GetItemStatusCore()
        {
            // In advanced mode the status always carries the detailed property values of the control.
            if (AutomationManager.AutomationMode == AutomationMode.Advanced)
            {
                List<PropertyValuePair> customPropertyValues = this.GetCustomPropertyValuesCore();
                return customPropertyValues.Serialize();
            }
            return base.GetItemStatusCore();
        }
    }
}
