using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using System.Windows.Media.Media3D;
using System.ComponentModel;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a 3D series that visualizes its data points as separate points.
    /// </summary>
    public class PointSeries3D : XyzSeries3D
    {
        #region Dependency properties

        /// <summary>
        /// Identifies the <see cref="PointSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PointSizeProperty =
            DependencyProperty.Register("PointSize", typeof(Size3D), typeof(PointSeries3D), new PropertyMetadata(new Size3D(20, 20, 20), PointSizeChanged));
        
        #endregion

        #region Fields

        private DataPoint3DCollection<XyzDataPoint3D> dataPoints;

        #endregion

        static PointSeries3D()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PointSeries3D), new FrameworkPropertyMetadata(typeof(PointSeries3D)));
        }

        #region Initialization 

        /// <summary>
        /// Initializes a new instance of the <see cref="PointSeries3D"/> class.
        /// </summary>
        public PointSeries3D()
        {
            // The model is read through ISeriesModel so its DataPoints member can be reached.
            ISeriesModel series3DModel = this.model;

            // The cast assumes the model built by CreateModel exposes a
            // DataPoint3DCollection<XyzDataPoint3D>. The collection is cached once at
            // construction.
            this.dataPoints = (DataPoint3DCollection<XyzDataPoint3D>)series3DModel.DataPoints;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the size of each point along the three axes.
        /// </summary>
        [TypeConverter(typeof(ChartSize3DConverter))]
        public Size3D PointSize
        {
            get
            {
                return (Size3D)this.GetValue(PointSizeProperty);
            }

            set
            {
                this.SetValue(PointSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets the DataPoints collection of the series.
        /// </summary>
        public DataPoint3DCollection<XyzDataPoint3D> DataPoints
        {
            get
            {
                return this.dataPoints;
            }
        }
        #endregion

        #region Virtual methods

        /// <exclude/>
        internal override CartesianSeries3DModel CreateModel()
        {
            return new PointSeries3DModel(this);
        }

        /// <exclude/>
        internal override XyzSeries3DRenderer CreateSeriesRenderer()
        {
            // Points are drawn by the bubble renderer.
            return new BubbleRenderer3D(this);
        }

        /// <summary>
        /// Called when the <see cref="T:System.Windows.UIElement"/> is created.
        /// </summary>
        /// <returns>
        /// The object to return infrastructure information for the <see cref="T:System.Windows.UIElement"/> derived type.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer. Basic mode uses the base peer. Every other mode
            // exposes the point-series-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled: return null;
                case AutomationMode.Basic: return base.OnCreateAutomationPeer();
                default: return new PointSeries3DAutomationPeer(this);
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Forwards the WPF Size3D to the model as a RadSize3D, keeping the same X, Y and Z order.
        /// The cast assumes the model is a PointSeries3DModel, which CreateModel provides.
        /// </summary>
        private static void PointSizeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PointSeries3D pointSeries = (PointSeries3D)target;
            Size3D newSize = (Size3D)args.NewValue;
            ((PointSeries3DModel)pointSeries.model).PointSize = new RadSize3D(newSize.X, newSize.Y, newSize.Z);
        }
        #endregion
    }
}
