using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation object for Series Item in <see cref="RadCartesianChart"/> and <see cref="RadPieChart"/>.
    /// </summary>
    public abstract class SelectableSeriesItemAutomationPeer : ChartElementAutomationPeer, ISelectionItemProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableSeriesItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        protected SelectableSeriesItemAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The container is the automation peer of the enclosing series. It is null when the
        /// element has no ChartSeries ancestor or that series has no peer.
        /// </summary>
        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
        {
            get
            {
                var series = this.OwningSeries;
                if (series != null)
                {
                    var seriesPeer = UIElementAutomationPeer.FromElement(series);
                    if (seriesPeer != null)
                    {
                        return this.ProviderFromPeer(seriesPeer);
                    }
                }

                return null;
            }
        }

        bool ISelectionItemProvider.IsSelected
        {
            // This and the selection methods below assume OwningDataPoint is not null, meaning a
            // DataPoint sits in Tag or DataContext.
            get { return this.OwningDataPoint.IsSelected; }
        }

        /// <summary>
        /// Gets the Data Point associated with this Series Item.
        /// </summary>
        internal DataPoint OwningDataPoint
        {
            get
            {
                var owner = this.Owner as FrameworkElement;

                //we are using framework element so we can use both the tag and data context
                if (owner.Tag != null)
                {
                    // A non-null Tag wins even when it is not a DataPoint. The result is then null
                    // and DataContext is never consulted.
                    return owner.Tag as DataPoint;
                }

                return owner.DataContext as DataPoint;
            }
        }

        /// <summary>
        /// Gets the series that contains this Series Item.
        /// </summary>
        internal ChartSeries OwningSeries
        {
            get
            {
                // Nearest visual ancestor of type ChartSeries. It is null when the element is not
                // inside a series' visual tree.
                return this.Owner.GetVisualParent<ChartSeries>();
            }
        }

        void ISelectionItemProvider.AddToSelection()
        {
            var series = this.OwningSeries;
            // Adding to the selection requires the element to sit inside a series. Otherwise
            // InvalidOperationException is thrown before the point is touched.
            if (series == null)
            {
                throw new InvalidOperationException("Cannot perform operation.");
            }

            this.OwningDataPoint.IsSelected = true;
        }

        void ISelectionItemProvider.RemoveFromSelection()
        {
            this.OwningDataPoint.IsSelected = false;
        }

        void ISelectionItemProvider.Select()
        {
            // Select is exclusive, so other points must be cleared first. Setting this point
            // before clearing would deselect it again.
            this.ClearSelection();
            this.OwningDataPoint.IsSelected = true;
        }

        internal abstract void ClearSelection();

        /// <summary>
        /// Gets the control pattern
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only SelectionItem is exposed here. Subclasses add further patterns and fall back to
            // this method.
            if (patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Gets the control type for this instance of <see cref="SelectableSeriesItemAutomationPeer"/>.
        /// </summary>
        /// <returns>
        /// <see cref="F:System.Windows.Automation.Peers.AutomationControlType.Custom"/>, as defined by the UI Automation framework.
        /// </returns>
        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the name of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass.
        /// </summary>
        /// <returns>
        /// The name of the <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass, minus the word "AutomationPeer".
        /// </returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }
    }
}
