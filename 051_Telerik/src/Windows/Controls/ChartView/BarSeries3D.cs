using System.Linq;
using Telerik.Charting;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a bar series
    /// </summary>
    public class BarSeries3D : XyzSeries3D
    {
        #region Fields

        /// <summary>
        /// Identifies the <see cref="DisplayDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayDirectionProperty;

        /// <summary>
        /// Identifies the <see cref="OriginValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OriginValueProperty;

        /// <summary>
        /// A typed view of the model's point collection. The constructor cast throws unless the
        /// model exposes a DataPoint3DCollection&lt;XyzDataPoint3D&gt;.
        /// </summary>
        private DataPoint3DCollection<XyzDataPoint3D> dataPoints;

        #endregion

        #region Ctor/Initialization

        /// <summary>
        /// The properties are registered in the static constructor. DisplayDirection defaults to
        /// null, meaning the direction comes from the axes. OriginValue has no explicit default, so
        /// it starts as null.
        /// </summary>
        static BarSeries3D()
        {
            DisplayDirectionProperty = DependencyProperty.Register("DisplayDirection",
                                         typeof(Axis3DType?),
                                         typeof(BarSeries3D),
                                         new PropertyMetadata(null, new PropertyChangedCallback(DisplayDirectionChanged)));
            OriginValueProperty = DependencyProperty.Register("OriginValue",
                                                typeof(object),
                                                typeof(BarSeries3D),
                                                new PropertyMetadata(new PropertyChangedCallback(OriginValueChanged)));
            // Makes theme lookup find the style keyed by BarSeries3D rather than the base type's
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BarSeries3D), new FrameworkPropertyMetadata(typeof(BarSeries3D)));
        }

        /// <summary>
        /// Initializes a new instance of the BarSeries3D class.
        /// </summary>
        public BarSeries3D()
        {
            // The base constructors have already run at this point, so the model and its
            // collection are in place.
            ISeriesModel seriesModel = this.model;
            this.dataPoints = (DataPoint3DCollection<XyzDataPoint3D>)seriesModel.DataPoints;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a display direction of the bars. By default this property is null and the direction is defined from the horizontal axis and the vertical axis.
        /// If an invalid direction is provided, that is the direction isn't one of the horizontal and vertical directions, the value is ignored.
        /// </summary>
        public Axis3DType? DisplayDirection
        {
            get
            {
                return (Axis3DType?)GetValue(DisplayDirectionProperty);
            }
            set
            {
                this.SetValue(DisplayDirectionProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the origin value of the data points in this series
        /// </summary>
        public object OriginValue
        {
            get
            {
                return GetValue(OriginValueProperty);
            }
            set
            {
                SetValue(OriginValueProperty, value);
            }
        }

        /// <summary>
        /// Gets the collection of data points that are associated with this series. 
        /// If there are no available data points, the collection is empty. The default value is an empty collection.
        /// </summary>
        public DataPoint3DCollection<XyzDataPoint3D> DataPoints
        {
            get
            {
                return this.dataPoints;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The property handlers cast the model to BarSeries3DModel, so this must return that type.
        /// </summary>
        internal override Telerik.Charting.CartesianSeries3DModel CreateModel()
        {
            return new BarSeries3DModel(this);
        }

        /// <summary>
        /// Runs during the XyzSeries3D constructor, so BarRenderer3D receives a series whose own
        /// constructor body has not run yet.
        /// </summary>
        internal override XyzSeries3DRenderer CreateSeriesRenderer()
        {
            return new BarRenderer3D(this);
        }

        /// <summary>
        /// Create appropriate Automation peer object that will be used to expose this instance to the Automation subsystem.
        /// </summary>
        /// <returns>Instance of proper automation peer.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled means no peer, Basic means the generic base peer, and any other mode gets
            // the bar-specific peer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new BarSeries3DAutomationPeer(this);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The value, including null, goes to the model as-is.
        /// </summary>
        private static void DisplayDirectionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            BarSeries3D series = (BarSeries3D)target;
            ((BarSeries3DModel)series.model).DisplayDirection = (Axis3DType?)args.NewValue;
        }


        /// <summary>
        /// OriginValue is an untyped object and is handed to the model without conversion.
        /// </summary>
        private static void OriginValueChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            BarSeries3D series = (BarSeries3D)target;
            ((BarSeries3DModel)series.model).OriginValue = args.NewValue;
        }
        #endregion
    }
}
