/*
 * Exposes a chart series to UI automation. The custom property list adds the series' z-index,
 * label visibility, plot-area clipping and display name to its control properties. Helpers turn
 * the series' realized data point visuals and its label visuals into automation peers. Derived
 * peers call EnumerateDataPointPeers with a peer type to get a peer for each visible data point
 * visual, and GetLabelsPeers to get one peer per label entry. Both go through
 * GetOrCreatePeerForElement with a factory for the peer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents the UI automation for a <see cref="ChartSeries"/>.
    /// </summary>
    public abstract class ChartSeriesAutomationPeer : ChartElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartSeriesAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The owner object.</param>
        protected ChartSeriesAutomationPeer(ChartSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Provides custom property values that were not already added to the Xaml Control properties.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var series = this.Owner as ChartSeries;
            var properties = series.ListControlProperties();
            // The four series properties are appended in a fixed order after the control
            // properties, so derived peers that call this base method see them ahead of their own
            // entries.
            if (series != null)
            {
                properties.Add(new PropertyValuePair("ZIndex", series.ZIndex));
            }

            if (series != null)
            {
                properties.Add(new PropertyValuePair("ShowLabels", series.ShowLabels));
            }

            if (series != null)
            {
                properties.Add(new PropertyValuePair("ClipToPlotArea", series.ClipToPlotArea));
            }

            if (series != null)
            {
                properties.Add(new PropertyValuePair("DisplayName", series.DisplayName));
            }

            return properties;
        }

        /// <summary>
        /// Lazily yields a peer for each visual from EnumerateDataPointVisuals. The type must be a
        /// peer class with a public constructor taking that single visual, because
        /// Activator.CreateInstance builds it from the one-element argument array.
        /// </summary>
        internal IEnumerable<FrameworkElementAutomationPeer> EnumerateDataPointPeers(Type type)
        {
            foreach (var visual in this.EnumerateDataPointVisuals())
            {
                FrameworkElementAutomationPeer result;
                result = GetOrCreatePeerForElement(visual, () => (FrameworkElementAutomationPeer)Activator.CreateInstance(type, new object[] { visual }));
                yield return result;
            }
        }
        
        /// <summary>
        /// Enumerates all data point visuals contained in the visual series
        /// </summary>
        private IEnumerable<UIElement> EnumerateDataPointVisuals()
        {
            // Only a PointTemplateSeries owner has data point visuals; for any other owner both
            // blocks are skipped and the sequence is empty.
            PointTemplateSeries series = this.Owner as PointTemplateSeries;
            if (series != null)
            {
                // Default shapes come first. Collapsed ones are skipped, and so are shapes that
                // are not IXamlShape, since only those expose a WPF Shape to yield.
                foreach (Controls.ChartView.AbstractShapes.IShape item in series.realizedDataPointDefaultVisuals)
                {
                    if (item.Visibility == Visibility.Collapsed) continue;
                    IXamlShape xamlShape = item as IXamlShape;
                    if (xamlShape == null) continue;
                    yield return xamlShape.Shape;
                }
            }
            if (series != null)
            {
                // Content presenters of templated points follow the default shapes, again leaving
                // out collapsed ones.
                foreach (ContentPresenter item in series.realizedDataPointContentPresenters)
                {
                    if (item.Visibility == Visibility.Collapsed) continue;
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Gets a list of LabelPeers for the labels of the series owner.
        /// </summary>
        protected virtual List<AutomationPeer> GetLabelsPeers()
        {
            List<AutomationPeer> labelPeers = new List<AutomationPeer>();
            var seriesOwner = this.Owner as ChartSeries;

            if (seriesOwner != null)
            {
                // TextBlock and ContentPresenter are unrelated types, so each label entry adds
                // exactly one peer. A default TextBlock label gets a text peer; anything else gets
                // a generic framework element peer.
                for (int i = 0; i < seriesOwner.LabelPositionInfoList.Count; i++)
                {
                    var element = seriesOwner.LabelPositionInfoList[i].Visual;
                    var defaultLabel = element as TextBlock;
                    if (defaultLabel != null)
                    {
                        labelPeers.Add(GetOrCreatePeerForElement(defaultLabel, () => new System.Windows.Automation.Peers.TextBlockAutomationPeer(defaultLabel)));
                    }
                    var contentPresenter = element as ContentPresenter;
                    if (contentPresenter != null)
                    {
                        labelPeers.Add(GetOrCreatePeerForElement(contentPresenter, () => new System.Windows.Automation.Peers.FrameworkElementAutomationPeer(contentPresenter)));
                    }
                    if (defaultLabel == null && contentPresenter == null)
                    {
                        labelPeers.Add(GetOrCreatePeerForElement(element, () => new System.Windows.Automation.Peers.FrameworkElementAutomationPeer(element)));
                    }
                }
            }

            return labelPeers;
        }

        /// <summary>
        /// Derived peers such as the funnel peer replace this with their own series name.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "ChartSeries";
        }
    }
}
