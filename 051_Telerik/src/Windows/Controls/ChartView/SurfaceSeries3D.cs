/*
 * Defines a 3D surface series whose dependency properties feed the chart model and the surface
 * renderer. PointSize is copied into the model, TriangleIndices and Colorizer go to the renderer
 * that CreateSeriesRenderer stores, and DisplayDirection and colorizer edits mark the model's
 * arrangement invalid. Every change except PointSize schedules a UI update.
 * GenerateTriangleIndices is a standalone helper that builds mesh indices for a row-major grid of
 * points. The series also supplies its own model, data sources and automation peer through
 * overrides.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.ChartView
{
    public class SurfaceSeries3D : XyzSeries3D
    {
        public static readonly DependencyProperty PointSizeProperty;
        public static readonly DependencyProperty DisplayDirectionProperty;
        public static readonly DependencyProperty TriangleIndicesProperty;
        public static readonly DependencyProperty ColorizerProperty;
        /// <summary>
        /// Set by CreateSeriesRenderer; the TriangleIndices and Colorizer change handlers write
        /// through it, so they depend on it having been created.
        /// </summary>
        internal SurfaceRenderer3D surfaceRenderer;
        private DataPoint3DCollection<SurfaceDataPoint3D> dataPoints;

        static SurfaceSeries3D()
        {
            // The default size is 0 along X and 20 along Y and Z; the converter on PointSize lets
            // XAML give one number for all three.
            PointSizeProperty = DependencyProperty.Register(
                "PointSize",
                typeof(Size3D),
                typeof(SurfaceSeries3D),
                new PropertyMetadata(new Size3D(0, 20, 20), PointSizeChanged));

            DisplayDirectionProperty = DependencyProperty.Register(
                "DisplayDirection",
                typeof(Axis3DType?),
                typeof(SurfaceSeries3D),
                new PropertyMetadata(null, DisplayDirectionChanged));

            TriangleIndicesProperty = DependencyProperty.Register(
                "TriangleIndices",
                typeof(Int32Collection),
                typeof(SurfaceSeries3D),
                new PropertyMetadata(null, TriangleIndicesChanged));

            ColorizerProperty = DependencyProperty.Register(
                "Colorizer",
                typeof(SurfaceSeries3DColorizer),
                typeof(SurfaceSeries3D),
                new PropertyMetadata(ColorizerChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SurfaceSeries3D), new FrameworkPropertyMetadata(typeof(SurfaceSeries3D)));
        }

        public SurfaceSeries3D()
        {
            ISeriesModel sm = this.model;
            // The model's point collection is cast once to the surface point type and cached, so
            // DataPoints returns it typed without casting on each access.
            this.dataPoints = (DataPoint3DCollection<SurfaceDataPoint3D>)(object)sm.DataPoints;
        }

        [System.ComponentModel.TypeConverter(typeof(ChartSize3DConverter))]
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

        public Axis3DType? DisplayDirection
        {
            get
            {
                return (Axis3DType?)this.GetValue(DisplayDirectionProperty);
            }

            set
            {
                this.SetValue(DisplayDirectionProperty, value);
            }
        }

        public Int32Collection TriangleIndices
        {
            get
            {
                return (Int32Collection)this.GetValue(TriangleIndicesProperty);
            }

            set
            {
                this.SetValue(TriangleIndicesProperty, value);
            }
        }

        public SurfaceSeries3DColorizer Colorizer
        {
            get
            {
                return (SurfaceSeries3DColorizer)this.GetValue(ColorizerProperty);
            }

            set
            {
                this.SetValue(ColorizerProperty, value);
            }
        }

        public DataPoint3DCollection<SurfaceDataPoint3D> DataPoints
        {
            get
            {
                return this.dataPoints;
            }
        }

        /// <summary>
        /// Builds indices for a grid stored row by row, where point (i, j) has index i *
        /// columnsCount + j. Each cell yields two triangles, (top-left, top-right, bottom-left) and
        /// (top-right, bottom-right, bottom-left). Example: 2 rows by 3 columns gives (0,1,3),
        /// (1,4,3), (1,2,4), (2,5,4). Fewer than two rows or columns gives an empty collection.
        /// </summary>
        public static Int32Collection GenerateTriangleIndices(int rowsCount, int columnsCount)
        {
            // Used only as the initial capacity; the final count is (rowsCount - 1) *
            // (columnsCount - 1) * 6 indices, and the collection grows as needed.
            int estimatedTrianglesCount = rowsCount * columnsCount;
            Int32Collection triangleIndices = new Int32Collection(estimatedTrianglesCount);
            for (int i = 0; i < rowsCount - 1; i++)
            {
                for (int j = 0; j < columnsCount - 1; j++)
                {
                    int index0 = i * columnsCount + j;
                    int index1 = index0 + 1;
                    int index2 = index0 + columnsCount;
                    int index3 = index2 + 1;
                    AddTriangleIndexes(triangleIndices, index0, index1, index2);
                    AddTriangleIndexes(triangleIndices, index1, index3, index2);
                }
            }

            return triangleIndices;
        }

        internal override CartesianSeries3DModel CreateModel()
        {
            return new SurfaceSeries3DModel(this);
        }

        internal override XyzSeries3DRenderer CreateSeriesRenderer()
        {
            this.surfaceRenderer = new SurfaceRenderer3D(this);
            return this.surfaceRenderer;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic uses the base series peer, and any other mode
            // gets the surface-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;

                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
            }

            return new SurfaceSeries3DAutomationPeer(this);
        }

        private static void AddTriangleIndexes(Int32Collection triangleIndexes, int index1, int index2, int index3)
        {
            triangleIndexes.Add(index1);
            triangleIndexes.Add(index2);
            triangleIndexes.Add(index3);
        }

        private static void PointSizeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            SurfaceSeries3D series = (SurfaceSeries3D)target;
            // The WPF Size3D is copied into the chart model's RadSize3D; this handler schedules no
            // UI update itself.
            Size3D size = (Size3D)args.NewValue;
            ((SurfaceSeries3DModel)series.model).PointSize = new RadSize3D(size.X, size.Y, size.Z);
        }

        private static void DisplayDirectionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            SurfaceSeries3D series = (SurfaceSeries3D)target;
            // Clearing the arrange flag, not just scheduling an update, marks the existing
            // arrangement as stale for the next update.
            series.model.isArrangeValid = false;
            series.ScheduleUpdateUI();
        }

        private static void TriangleIndicesChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            SurfaceSeries3D series = (SurfaceSeries3D)target;
            series.surfaceRenderer.TriangleIndices = (Int32Collection)args.NewValue;
            series.ScheduleUpdateUI();
        }

        private static void ColorizerChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            SurfaceSeries3D series = (SurfaceSeries3D)target;
            series.OnColorizerChanged((SurfaceSeries3DColorizer)args.NewValue);
        }

        private void OnColorizerChanged(SurfaceSeries3DColorizer newColorizer)
        {
            // The handler is removed from the old colorizer before it is replaced; otherwise the
            // old one would keep invalidating this series and keep it referenced from its event.
            if (this.surfaceRenderer.Colorizer != null)
            {
                this.surfaceRenderer.Colorizer.PropertyChanged -= new PropertyChangedEventHandler(this.Colorizer_PropertyChanged);
            }

            this.surfaceRenderer.Colorizer = newColorizer;
            if (this.surfaceRenderer.Colorizer != null)
            {
                this.surfaceRenderer.Colorizer.PropertyChanged += new PropertyChangedEventHandler(this.Colorizer_PropertyChanged);
            }

            this.ScheduleUpdateUI();
        }

        private void Colorizer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the current colorizer marks the arrangement stale and queues
            // a redraw.
            this.model.isArrangeValid = false;
            this.ScheduleUpdateUI();
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new SurfaceSeriesDataSource3D();
        }

        internal override XyzSeriesSamplingDataSource3D CreateXyzSeriesSamplingDataSource3D(ChartDataSource chartDataSource)
        {
            return new SurfaceSeriesSamplingDataSource3D(chartDataSource, this);
        }
    }
}
