using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterAreaSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterAreaSeriesAutomationPeer : ScatterLineSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterAreaSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public ScatterAreaSeriesAutomationPeer(ScatterAreaSeries owner)
            : base(owner)
        {
        } 

        /// <summary>
        /// Returns a collection of properties which are specific only for this type of series.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Fill is appended after everything ScatterLineSeriesAutomationPeer contributes.
            // ScatterSplineAreaSeriesAutomationPeer does not override this method, so spline area
            // series report the same list.
            List<PropertyValuePair> properties = base.GetCustomPropertyValuesCore();

            var scatterAreaSeries = this.Owner as ScatterAreaSeries;
            if (scatterAreaSeries != null)
            {
                properties.Add(new PropertyValuePair("Fill", scatterAreaSeries.Fill));                
            }

            return properties;
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter area series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // This replaces the scatter line implementation. The children are the stroke Path,
            // then the area Path, then data points and labels in Semantic mode only. The shape
            // peers appear in every mode.
            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            ScatterAreaSeries areaSeries = this.Owner as ScatterAreaSeries;
            Path strokeVisual = null;
            Path areaVisual = null;
            // Both shapes are looked up only for XamlRenderTarget. Any other render target yields
            // no shape peers.
            if (areaSeries != null && areaSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var xamlStrokeShape = areaSeries.strokeShape as IXamlShape;
                // Each lookup matches the exact Path instance behind its shape. The result is null
                // when that Path is absent, and an exception is thrown if more than one child
                // matches.
                strokeVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault();
                var xamlAreaShape = areaSeries.areaShape as IXamlShape;
                areaVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlAreaShape.Shape)).SingleOrDefault();
            }

            if (strokeVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(strokeVisual,
                    () => new LineAutomationPeer(strokeVisual)));
            }

            if (areaVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(areaVisual,
                    () => new AreaAutomationPeer(areaVisual)));
            }

            if (AutomationManager.AutomationMode == AutomationMode.Semantic)
            {
                // Data points are wrapped as ScatterPointAutomationPeer, the same point type that
                // ScatterSeriesAutomationPeer uses.
                listPeers.AddRange(this.EnumerateDataPointPeers(typeof(ScatterPointAutomationPeer)));
                listPeers.AddRange(GetLabelsPeers());
            }
            return listPeers;
        }

        protected override string GetHelpTextCore()
        {
            return "ScatterAreaSeries";
        }
    }

    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterPointDataPointVisual"/> type.
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterPointAutomationPeer : SelectableSeriesItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterPointAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related Path element.</param>
        public ScatterPointAutomationPeer(System.Windows.Shapes.Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterPointAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related ContentPresenter element.</param>
        public ScatterPointAutomationPeer(System.Windows.Controls.ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Clears IsSelected on every data point of the owning series, not only on the point this
        /// peer represents.
        /// </summary>
        internal override void ClearSelection()
        {
            ScatterPointSeries series = this.OwningSeries as ScatterPointSeries;
            foreach (Telerik.Charting.DataPoint point in series.DataPoints)
            {
                point.IsSelected = false;
            }
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter point";
        }
    }

    /// <summary>
    /// Represents a <see cref="FrameworkElementAutomationPeer"/> implementation for the <see cref="ScatterSplineAreaSeries"/> type. 
    /// Can be used by chart accessibility providers to expose chart information to Microsoft UI Automation.
    /// </summary>
    public class ScatterSplineAreaSeriesAutomationPeer : ScatterAreaSeriesAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterSplineAreaSeriesAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The related chart series.</param>
        public ScatterSplineAreaSeriesAutomationPeer(ScatterSplineAreaSeries owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets name of the control that is associated with this automation peer.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "scatter spline area series";
        }

        /// <summary>
        /// Provides a collection of child element automation peers.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Uses the same lookup and ordering as ScatterAreaSeriesAutomationPeer, but the shapes
            // are exposed as SplineAutomationPeer and SplineAreaAutomationPeer. This type
            // overrides no help text, so it reports the inherited ScatterAreaSeries.
            List<AutomationPeer> listPeers = new List<AutomationPeer>();
            ScatterSplineAreaSeries areaSeries = this.Owner as ScatterSplineAreaSeries;
            Path strokeVisual = null;
            Path areaVisual = null;
            if (areaSeries != null && areaSeries.sharedRenderTarget is XamlRenderTarget)
            {
                var xamlStrokeShape = areaSeries.strokeShape as IXamlShape;
                strokeVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlStrokeShape.Shape)).SingleOrDefault();
                var xamlAreaShape = areaSeries.areaShape as IXamlShape;
                areaVisual = areaSeries.ChildrenOfType<Path>().Where(path => path.Equals(xamlAreaShape.Shape)).SingleOrDefault();
            }

            if (strokeVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(strokeVisual,
                    () => new SplineAutomationPeer(strokeVisual)));
            }

            if (areaVisual != null)
            {
                listPeers.Add(ChartElementAutomationPeer.GetOrCreatePeerForElement(areaVisual,
                    () => new SplineAreaAutomationPeer(areaVisual)));
            }

            if (AutomationManager.AutomationMode == AutomationMode.Semantic)
            {
                listPeers.AddRange(this.EnumerateDataPointPeers(typeof(ScatterPointAutomationPeer)));
                listPeers.AddRange(GetLabelsPeers());
            }
            return listPeers;
        }
    }
}
