using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a PieSeries.
    /// </summary>
    public class PieSeriesAutomationPeer : ChartSeriesAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Initializes a new instance of the PieSeriesAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning Series.</param>
        public PieSeriesAutomationPeer(PieSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Several slices may be selected at the same time.
        /// </summary>
        bool ISelectionProvider.CanSelectMultiple
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// An empty selection is valid.
        /// </summary>
        bool ISelectionProvider.IsSelectionRequired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns peers for the selected slices in Segments order. The result is never null: it is
        /// an empty array when nothing is selected or the owner is not a PieSeries.
        /// </summary>
        IRawElementProviderSimple[] ISelectionProvider.GetSelection()
        {
            IRawElementProviderSimple[] result = null;
            PieSeries series = this.Owner as PieSeries;

            if (series != null)
            {
                // Selection is read from each segment's data point, so a selected slice is
                // returned even when its Path is not visible. GetChildrenCore skips such slices.
                result = series.Segments
                    .Where(segment => segment.point.IsSelected)
                    .Select(segement => ChartElementAutomationPeer.GetOrCreatePeerForElement(segement.Path, () => { return new PieSliceAutomationPeer(segement.Path); }))
                    .Cast<IRawElementProviderSimple>()
                    .ToArray();
            }

            // Clients get an empty array rather than null.
            if (result == null)
            {
                result = new IRawElementProviderSimple[] {};
            }

            return result;
        }

        /// <summary>
        /// Gets the System.Windows.Automation.Peers.AutomationPeer for the specified System.Windows.Automation.Peers.PatternInterface if the pattern interface is supported.
        /// </summary>
        /// <param name="patternInterface">A value of the enumeration.</param>
        /// <returns>The object that supports the specified pattern, or null if unsupported.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only the Selection pattern is exposed. Every other pattern returns null without
            // asking the base.
            if (patternInterface == PatternInterface.Selection)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// RadiusFactor, SelectedPointOffset and LabelFormat are appended after the base series
        /// properties.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();
            PieSeries series = this.Owner as PieSeries;
            if (series != null)
            {
                pairs.Add(new PropertyValuePair("RadiusFactor", series.RadiusFactor));
                pairs.Add(new PropertyValuePair("SelectedPointOffset", series.SelectedPointOffset));
                pairs.Add(new PropertyValuePair("LabelFormat", series.LabelFormat));
            }

            return pairs;
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"pie series".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            return "pie series";
        }

        /// <summary>
        /// Gets the collection of child elements of the System.Windows.Automation.Peers.AutomationPeer as appropriate for the UI Automation provider type.
        /// </summary>
        /// <returns>A List of AutomationPeers.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Outside Full mode the base children are returned unchanged, with no slice or label
            // peers.
            if (AutomationManager.AutomationMode != AutomationMode.Full)
            {
                return base.GetChildrenCore();
            }

            List<AutomationPeer> children = new List<AutomationPeer>();

            PieSeries series = this.Owner as PieSeries;

            if (series != null)
            {
                foreach (PieSegment segment in series.Segments)
                {
                    Path pieSliceVisual = segment.Path;
                    // Only slices whose Path is Visible are listed. Hidden and Collapsed slices
                    // are skipped.
                    if (pieSliceVisual.Visibility == Visibility.Visible)
                    {
                        children.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(pieSliceVisual, () => { return new PieSliceAutomationPeer(pieSliceVisual); }));
                    }
                }
            }

            // Labels come after the slices and are added even when the owner is not a PieSeries.
            children.AddRange(GetLabelsPeers());
            return children;
        }

        /// <summary>
        /// Gets the name of the PieSeries represented by this PieSeriesAutomationPeer.
        /// </summary>
        /// <returns>A string that contains "PieSeries".</returns>
        protected override string GetHelpTextCore()
        {
            // Fixed, non-localized type name used as help text.
            return "PieSeries";
        }
    }
}
