/*
 * Gives a funnel series UI automation support, including the selection pattern. Each funnel
 * segment's Path is exposed through a FunnelSegmentAutomationPeer, and the segments whose data
 * point is selected form the current selection. In peers automation mode, the children are the
 * visible segment peers followed by the label peers from the base class. The custom property list
 * extends the base list with the funnel's label format and shape settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents the UI automation for a <see cref="FunnelSeries"/>.
    /// </summary>
    public class FunnelSeriesAutomationPeer : ChartSeriesAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FunnelSeriesAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The owner object.</param>
        public FunnelSeriesAutomationPeer(FunnelSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Several segments can be selected at once, since selection is read from each data point's
        /// own IsSelected flag.
        /// </summary>
        bool ISelectionProvider.CanSelectMultiple
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// An empty selection is valid, so GetSelection may return a zero-length array.
        /// </summary>
        bool ISelectionProvider.IsSelectionRequired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns peers for the Path of every segment whose data point is selected, reusing
        /// existing peers; unlike GetChildrenCore, it does not filter on visibility. An owner that
        /// is not a FunnelSeries gives an empty array rather than null.
        /// </summary>
        IRawElementProviderSimple[] ISelectionProvider.GetSelection()
        {
            IRawElementProviderSimple[] providers = null;
            var funnelSeries = this.Owner as FunnelSeries;
            if (funnelSeries != null)
            {
                providers = funnelSeries.Segments.Where((segment) => segment.point.IsSelected).Select(
                    (segment) => GetOrCreatePeerForElement(segment.Path, () => new FunnelSegmentAutomationPeer(segment.Path))).Cast<IRawElementProviderSimple>().ToArray();
            }

            if (providers == null)
            {
                providers = new IRawElementProviderSimple[0];
            }
            return providers;
        }

        /// <summary>
        /// Gets the control pattern for the specified <see cref="T:System.Windows.Automation.Peers.PatternInterface"/>.
        /// </summary>
        /// <param name="patternInterface">A value from the <see cref="T:System.Windows.Automation.Peers.PatternInterface"/> enumeration indicating the pattern to retrieve.</param>
        /// <returns>This peer for the selection pattern; otherwise null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only the selection pattern is supported. Every other pattern returns null without
            // consulting the base class.
            if (patternInterface == PatternInterface.Selection)
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Provides custom property values that were not already added to the Xaml Control properties.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Funnel entries are appended after the base entries, so the series-wide properties
            // stay first in the list.
            var properties = base.GetCustomPropertyValuesCore();
            var funnelSeries = this.Owner as FunnelSeries;
            if (funnelSeries != null)
            {
                properties.Add(new PropertyValuePair("LabelFormat", funnelSeries.LabelFormat));
            }
            if (funnelSeries != null)
            {
                properties.Add(new PropertyValuePair("NeckRatio", funnelSeries.NeckRatio));
            }
            if (funnelSeries != null)
            {
                properties.Add(new PropertyValuePair("IsDynamicHeight", funnelSeries.IsDynamicHeight));
            }
            if (funnelSeries != null)
            {
                properties.Add(new PropertyValuePair("IsDynamicSlope", funnelSeries.IsDynamicSlope));
            }
            if (funnelSeries != null)
            {
                properties.Add(new PropertyValuePair("SegmentSpacing", funnelSeries.SegmentSpacing));
            }
            return properties;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "funnel series";
        }

        /// <summary>
        /// In peers mode, segment peers come first in segment order, then label peers. Segment
        /// paths that are not Visible get no child peer. Other modes use the base children.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Peers)
            {
                List<AutomationPeer> peers = new List<AutomationPeer>();
                FunnelSeries owner = this.Owner as FunnelSeries;
                if (owner != null)
                {
                    foreach (FunnelSegment segment in owner.Segments)
                    {
                        var funnelSegmentVisual = segment.Path;
                        if (funnelSegmentVisual.Visibility == Visibility.Visible)
                        {
                            peers.Add(GetOrCreatePeerForElement(funnelSegmentVisual, () => new FunnelSegmentAutomationPeer(funnelSegmentVisual)));
                        }
                    }
                }
                peers.AddRange(GetLabelsPeers());
                return peers;
            }

            return base.GetChildrenCore();
        }

        protected override string GetHelpTextCore()
        {
            return "FunnelSeries";
        }
    }
}
