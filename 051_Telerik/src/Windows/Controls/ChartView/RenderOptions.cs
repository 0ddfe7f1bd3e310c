/*
 * Render option classes choose and configure the render target for chart series. Each option
 * object holds settable values, records in propertyStore which keys have been set along with a
 * handled flag, and notifies registered series by property name whenever a value is set.
 * CreateRenderTargetForSeries gives all bitmap series of one chart a single shared
 * BitmapRenderTarget, while each XAML series receives its own XamlRenderTarget.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System;
using Telerik.Charting;
using Telerik.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Stores and manages configuration options for the different render targets. The instances of the class derived from <see cref="ChartRenderOptions"/>
    /// are used by the different implementations of the render target class: <see cref="XamlRenderTarget"/>, <see cref="BitmapRenderTarget"/>.
    /// </summary>
    public abstract class ChartRenderOptions
    {
        internal static readonly string DefaultVisualsRenderModePropertyName = "DefaultVisualsRenderMode";

        /// <summary>
        /// Holds one entry per key that has been set at least once; entries are never removed here,
        /// and only their IsHandled flags change.
        /// </summary>
        internal Dictionary<int, RenderOptionPropertyInfo> propertyStore;
        /// <summary>
        /// Series that receive change notifications; they are added by AddListener and removed by
        /// RemoveListener.
        /// </summary>
        WeakReferenceList<PointTemplateSeries> series;

        internal abstract IRenderTarget CreateRenderTargetForSeries(PointTemplateSeries pointTemplateSeries);

        internal ChartRenderOptions()
        {
            this.propertyStore = new Dictionary<int, RenderOptionPropertyInfo>();
            this.series = new WeakReferenceList<PointTemplateSeries>();
        }

        /// <summary>
        /// Returns false in the base class; the two option classes shown return true only in Batch
        /// mode.
        /// </summary>
        internal virtual bool UseShapeBatchingIntern
        {
            get { return false; }
        }
        /// <summary>
        /// Creates the store entry the first time a key is set, naming it through PropertyKeys,
        /// then notifies listeners even when the entry already existed, so every set reaches the
        /// series.
        /// </summary>
        internal void SetValue(int key)
        {
            if (!this.propertyStore.ContainsKey(key))
                this.propertyStore.Add(key, new RenderOptionPropertyInfo(key, PropertyKeys.GetNameByKey(this.GetType(), key)));

            this.NotifyListeners(key);
        }

        /// <summary>
        /// Resets every stored entry so a later pass can mark again which properties it handled;
        /// keys that were never set have no entry and are unaffected.
        /// </summary>
        internal void ClearPropertyHandledFlags()
        {
            foreach (var info in this.propertyStore.Values)
            {
                info.IsHandled = false;
            }
        }

        /// <summary>
        /// Keys without an entry are ignored rather than added.
        /// </summary>
        internal void MarkPropertyAsHandled(int key)
        {
            RenderOptionPropertyInfo info = this.GetPropertyInfo(key);
            if (info != null)
            {
                info.IsHandled = true;
            }
        }

        internal void MarkPropertyAsHandled(string propertyName)
        {
            int key = PropertyKeys.GetKeyByName(this.GetType(), propertyName);
            this.MarkPropertyAsHandled(key);
        }

        /// <summary>
        /// Entries that come back null are skipped rather than notified.
        /// </summary>
        internal void NotifyListeners(string propertyName)
        {
            foreach (PointTemplateSeries pointTemplateSeries in this.series)
            {
                if (pointTemplateSeries != null)
                {
                    pointTemplateSeries.OnRenderOptionsPropertyChanged(propertyName);
                }
            }
            
            this.series.CleanUp();
        }

        internal void NotifyListeners(int propertyKey)
        {
            string key = PropertyKeys.GetNameByKey(this.GetType(), propertyKey);
            this.NotifyListeners(key);
        }

        /// <summary>
        /// CleanUp also runs before each addition, so the list is tidied on both registration and
        /// notification.
        /// </summary>
        internal void AddListener(PointTemplateSeries listener)
        {
            this.series.CleanUp();
            this.series.Add(listener);
        }

        internal void RemoveListener(PointTemplateSeries listener)
        {
            this.series.Remove(listener);
        }

        /// <summary>
        /// Returns a separate list, so callers can iterate over it while listeners are added or
        /// removed.
        /// </summary>
        internal List<PointTemplateSeries> CreateCopyOfListenerSeries()
        {
            return new List<PointTemplateSeries>(this.series);
        }

        private RenderOptionPropertyInfo GetPropertyInfo(int key)
        {
            RenderOptionPropertyInfo info = null;
            this.propertyStore.TryGetValue(key, out info);
            return info;
        }
    }

    /// <summary>
    /// Defines the attribute values set to the <see cref="ChartRenderOptions"/> used by the <see cref="BitmapRenderTarget"/>.
    /// </summary>
    public sealed class BitmapRenderOptions : ChartRenderOptions
    {
        /// <summary>
        /// Defaults to Batch, so a new BitmapRenderOptions reports shape batching as on.
        /// </summary>
        internal DefaultVisualsRenderMode defaultVisualsRenderMode = DefaultVisualsRenderMode.Batch;

        public BitmapRenderOptions()
        {
        }

        public DefaultVisualsRenderMode DefaultVisualsRenderMode
        {
            get { return this.defaultVisualsRenderMode; }
            set
            {
                this.defaultVisualsRenderMode = value;
                // The setter stores the value and notifies listeners even when the value is
                // unchanged.
                this.SetValue(DefaultVisualsRenderModePropertyKey);
            }
        }

        internal override bool UseShapeBatchingIntern
        {
            get { return this.defaultVisualsRenderMode == DefaultVisualsRenderMode.Batch; }
        }

        /// <summary>
        /// Keeps one BitmapRenderTarget per chart in renderTargetCache, keyed by the
        /// BitmapRenderOptions type, so every bitmap series of that chart draws into the same
        /// bitmap. BitmapRenderTarget removes this entry when its last series detaches.
        /// </summary>
        internal override IRenderTarget CreateRenderTargetForSeries(PointTemplateSeries pointTemplateSeries)
        {
            var chart = pointTemplateSeries.chart;

            Type type = typeof(BitmapRenderOptions);
            if (!chart.renderTargetCache.ContainsKey(type))
            {                
                var renderTarget = new BitmapRenderTarget() { chart = pointTemplateSeries.chart };
                chart.renderTargetCache.Add(type, renderTarget);
            }

            return chart.renderTargetCache[type];
        }

        /// <summary>
        /// Both option types register the same name, each under its own type.
        /// </summary>
        internal static readonly int DefaultVisualsRenderModePropertyKey = PropertyKeys.Register(typeof(BitmapRenderOptions), DefaultVisualsRenderModePropertyName);
    }

    /// <summary>
    /// Tracks one set property of an option object: its key, its registered name, and whether the
    /// current pass has handled it.
    /// </summary>
    internal class RenderOptionPropertyInfo
    {
        public readonly int PropertyKey;

        public readonly string PropertyName;

        public bool IsHandled;

        public RenderOptionPropertyInfo(int propertyKey, string propertyName)
        {
            this.PropertyKey = propertyKey;
            this.PropertyName = propertyName;
        }
    }

    /// <summary>
    /// Defines the attribute values set to the <see cref="ChartRenderOptions"/> used by the <see cref="XamlRenderTarget"/>.
    /// </summary>
    public sealed class XamlRenderOptions : ChartRenderOptions
    {
        /// <summary>
        /// The defaults are unspecified edge mode, batched default visuals and stream geometry.
        /// </summary>
        internal EdgeMode edgeMode = EdgeMode.Unspecified;
        internal DefaultVisualsRenderMode defaultVisualsRenderMode = DefaultVisualsRenderMode.Batch;
        internal XamlGeometryType geometryType = XamlGeometryType.StreamGeometry;

        /// <summary>
        /// Keys are registered per type, so these keys are separate from the bitmap option keys
        /// even where the name is shared.
        /// </summary>
        internal static readonly int DefaultVisualsRenderModePropertyKey = PropertyKeys.Register(typeof(XamlRenderOptions), ChartRenderOptions.DefaultVisualsRenderModePropertyName);
        internal static readonly int GeometryTypePropertyKey = PropertyKeys.Register(typeof(XamlRenderOptions), "GeometryType");
        internal static readonly int EdgeModePropertyKey = PropertyKeys.Register(typeof(XamlRenderOptions), "EdgeMode");

        public XamlRenderOptions()
        {
        }

        public DefaultVisualsRenderMode DefaultVisualsRenderMode
        {
            get { return this.defaultVisualsRenderMode; }
            set
            {
                this.defaultVisualsRenderMode = value;
                this.SetValue(DefaultVisualsRenderModePropertyKey);
            }
        }

        public XamlGeometryType GeometryType
        {
            get
            {
                return this.geometryType;
            }
            set
            {
                this.geometryType = value;
                this.SetValue(GeometryTypePropertyKey);
            }
        }

        public EdgeMode EdgeMode
        {
            get
            {
                return this.edgeMode;
            }
            set
            {
                this.edgeMode = value;
                this.SetValue(EdgeModePropertyKey);
            }
        }

        internal override bool UseShapeBatchingIntern
        {
            get { return this.defaultVisualsRenderMode == DefaultVisualsRenderMode.Batch; }
        }

        /// <summary>
        /// Unlike the bitmap options, each call returns a new target, so XAML series do not share a
        /// render target.
        /// </summary>
        internal override IRenderTarget CreateRenderTargetForSeries(PointTemplateSeries pointTemplateSeries)
        {
            return new XamlRenderTarget()
            {
                chart = pointTemplateSeries.chart
            };
        }
    }
}
