using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a marked zone <see cref="CartesianChartAnnotation"/> which depicts an area in the <see cref="RadCartesianChart"/>.
    /// It is defined in terms of <see cref="CartesianAxis"/> units and is rendered over the plot area of the chart.
    /// </summary>
    public class CartesianMarkedZoneAnnotation : CartesianChartAnnotation
    {
        /// <summary>
        /// Identifies the <see cref="Stroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            nameof(Stroke),
            typeof(Brush),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnStrokePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="StrokeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(
            nameof(StrokeThickness),
            typeof(double),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(0d, OnStrokeThicknessPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DashArrayProperty = DependencyProperty.Register(
            nameof(DashArray),
            typeof(DoubleCollection),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnDashArrayPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Fill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register(
            nameof(Fill),
            typeof(Brush),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnFillPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalAxisProperty = DependencyProperty.Register(
            nameof(HorizontalAxis),
            typeof(CartesianAxis),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnHorizontalAxisPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="VerticalAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalAxisProperty = DependencyProperty.Register(
            nameof(VerticalAxis),
            typeof(CartesianAxis),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnVerticalAxisPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalFrom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalFromProperty = DependencyProperty.Register(
            nameof(HorizontalFrom),
            typeof(object),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnHorizontalFromPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalTo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalToProperty = DependencyProperty.Register(
            nameof(HorizontalTo),
            typeof(object),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnHorizontalToPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="VerticalFrom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalFromProperty = DependencyProperty.Register(
            nameof(VerticalFrom),
            typeof(object),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnVerticalFromPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="VerticalTo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalToProperty = DependencyProperty.Register(
            nameof(VerticalTo),
            typeof(object),
            typeof(CartesianMarkedZoneAnnotation),
            new PropertyMetadata(null, OnVerticalToPropertyChanged));

        /// <summary>
        /// The single rectangle that draws the zone; it is created once in the constructor and
        /// reused across template applications, so property callbacks can write to it before any
        /// template exists.
        /// </summary>
        private Rectangle presenter;
        /// <summary>
        /// Holds the axis references and the four From/To values; the layout pass fills its rect,
        /// which UpdatePresenters copies onto the rectangle.
        /// </summary>
        private CartesianMarkedZoneAnnotationModel model;

        static CartesianMarkedZoneAnnotation()
        {
            // Points the default style lookup at this type so the theme template that supplies the
            // render surface is found instead of the base annotation's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CartesianMarkedZoneAnnotation), new FrameworkPropertyMetadata(typeof(CartesianMarkedZoneAnnotation)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianMarkedZoneAnnotation"/> class.
        /// </summary>
        public CartesianMarkedZoneAnnotation()
        {
            // Both objects are built here rather than lazily because the property-changed
            // callbacks dereference them without null checks.
            this.model = new CartesianMarkedZoneAnnotationModel();
            this.presenter = new Rectangle();
            // Snapping keeps the zone's edges on whole device pixels so a thin stroke does not
            // blur across two pixels.
            this.presenter.SnapsToDevicePixels = true;
        }

        /// <summary>
        /// Gets or sets the stroke <see cref="Brush"/> used to paint the zone.
        /// </summary>
        public Brush Stroke
        {
            get
            {
                return (Brush)this.GetValue(StrokeProperty);
            }
            set
            {
                this.SetValue(StrokeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the zone.
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return (double)this.GetValue(StrokeThicknessProperty);
            }
            set
            {
                this.SetValue(StrokeThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dash array <see cref="DoubleCollection"/> which specifies whether the zone's border are dashed.
        /// </summary>
        public DoubleCollection DashArray
        {
            get
            {
                return (DoubleCollection)this.GetValue(DashArrayProperty);
            }
            set
            {
                this.SetValue(DashArrayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the fill <see cref="Brush"/> used to paint the zone.
        /// </summary>
        public Brush Fill
        {
            get
            {
                return (Brush)this.GetValue(FillProperty);
            }
            set
            {
                this.SetValue(FillProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CartesianAxis"/> on which the horizontal zone-values are determined.
        /// </summary>
        public CartesianAxis HorizontalAxis
        {
            get
            {
                return (CartesianAxis)this.GetValue(HorizontalAxisProperty);
            }
            set
            {
                this.SetValue(HorizontalAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CartesianAxis"/> on which the vertical zone-values are determined.
        /// </summary>
        public CartesianAxis VerticalAxis
        {
            get
            {
                return (CartesianAxis)this.GetValue(VerticalAxisProperty);
            }
            set
            {
                this.SetValue(VerticalAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the start horizontal value of the zone. Must be convertible using the <see cref="HorizontalAxis"/> or the horizontal axis of the chart.
        /// </summary>
        public object HorizontalFrom
        {
            get
            {
                return this.GetValue(HorizontalFromProperty);
            }
            set
            {
                this.SetValue(HorizontalFromProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the end horizontal value of the zone. Must be convertible using the <see cref="HorizontalAxis"/> or the horizontal axis of the chart.
        /// </summary>
        public object HorizontalTo
        {
            get
            {
                return this.GetValue(HorizontalToProperty);
            }
            set
            {
                this.SetValue(HorizontalToProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the start vertical value of the zone. Must be convertible using the <see cref="VerticalAxis"/> or the vertical axis of the chart.
        /// </summary>
        public object VerticalFrom
        {
            get
            {
                return this.GetValue(VerticalFromProperty);
            }
            set
            {
                this.SetValue(VerticalFromProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the end vertical value of the zone. Must be convertible using the <see cref="VerticalAxis"/> or the vertical axis of the chart.
        /// </summary>
        public object VerticalTo
        {
            get
            {
                return this.GetValue(VerticalToProperty);
            }
            set
            {
                this.SetValue(VerticalToProperty, value);
            }
        }

        internal override ChartAnnotationModel Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />.
        /// In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A reapplied template brings a new render surface; the existing rectangle is detached
            // from any previous canvas first, because a WPF element can have only one visual
            // parent.
            this.renderSurface.Children.Add(this.presenter.DisconnectIfChildOfAnotherCanvas());
        }

        internal override void UpdatePresenters(ChartLayoutContext context)
        {
            base.UpdatePresenters(context);

            // The model rect is in plot pixels; position and size are copied verbatim, so a zone
            // of X 40, Width 120 spans canvas pixels 40 to 160.
            Canvas.SetLeft(this.presenter, this.model.rect.X);
            Canvas.SetTop(this.presenter, this.model.rect.Y);
            this.presenter.Width = this.model.rect.Width;
            this.presenter.Height = this.model.rect.Height;
        }

        internal override void UpdateVisibility(ChartLayoutContext context)
        {
            // Until the model has computed a rect, the base visibility rules are skipped and the
            // zone stays collapsed, so a stale or zero-size rectangle is never shown.
            if (this.model.IsUpdated)
            {
                base.UpdateVisibility(context);
                return;
            }

            this.SetPresentersVisibility(Visibility.Collapsed);
        }

        internal override void SetPresentersVisibility(Visibility annotationVisibility)
        {
            // Guarded although the constructor always creates the presenter, since base-class code
            // may call this during construction.
            if (this.presenter != null)
            {
                this.presenter.Visibility = annotationVisibility;
            }
        }

        internal override Visibility GetPresentersVisibility()
        {
            if (this.presenter != null)
            {
                return this.presenter.Visibility;
            }

            // Falls back to the control's own visibility when no rectangle exists.
            return this.Visibility;
        }

        internal override void OnChartAxisChanged()
        {
            base.OnChartAxisChanged();
            // A chart axis swap must be re-read here, but UpdateAxesFromChart only fills axes the
            // user left unset, so explicit axes survive.
            this.UpdateAxesFromChart();
        }

        /// <summary>
        /// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> 
        /// subclass to associate with the <see cref="T:Telerik.Windows.Controls.ChartView.CartesianMarkedZoneAnnotation" />.
        /// </summary>
        /// <returns>
        /// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />. 
        /// It is up to each control to create the appropriate subclass that covers the specific control type.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic mode uses the generic base peer, and any other
            // mode gets the zone-specific peer.
            switch (Telerik.Windows.Automation.Peers.AutomationManager.AutomationMode)
            {
                case Telerik.Windows.Automation.Peers.AutomationMode.Disabled:
                    return null;
                case Telerik.Windows.Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
            }

            return new CartesianMarkedZoneAnnotationAutomationPeer(this);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Attachment is the first point where the owning chart is known, so the chart's own
            // axes are taken as defaults here.
            this.UpdateAxesFromChart();
        }

        private static void OnHorizontalAxisPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            // An explicit axis always wins; clearing it falls back to the chart's axis rather than
            // leaving the model without one.
            if (instance.HorizontalAxis != null)
            {
                instance.model.FirstAxis = instance.HorizontalAxis.model;
            }
            else
            {
                instance.model.FirstAxis = null;
                instance.UpdateAxesFromChart();
            }
        }

        private static void OnVerticalAxisPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            if (instance.VerticalAxis != null)
            {
                instance.model.SecondAxis = instance.VerticalAxis.model;
            }
            else
            {
                instance.model.SecondAxis = null;
                instance.UpdateAxesFromChart();
            }
        }

        private static void OnHorizontalFromPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            // The raw object is passed through unconverted; converting it to a coordinate on the
            // chosen axis happens in the model.
            instance.model.HorizontalFrom = instance.HorizontalFrom;
        }

        private static void OnHorizontalToPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            instance.model.HorizontalTo = instance.HorizontalTo;
        }

        private static void OnVerticalFromPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            instance.model.VerticalFrom = instance.VerticalFrom;
        }

        private static void OnVerticalToPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            instance.model.VerticalTo = instance.VerticalTo;
        }

        private static void OnStrokePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            // Non-Brush values become null, which leaves the rectangle unstroked.
            instance.presenter.Stroke = e.NewValue as Brush;
        }

        private static void OnStrokeThicknessPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            instance.presenter.StrokeThickness = (double)e.NewValue;
        }

        private static void OnDashArrayPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            // Dash handling goes through the shared helper so zones dash the same way as other
            // chart presenters.
            PresenterBase.ApplyDashArray(instance.presenter, e.NewValue as DoubleCollection);
        }

        private static void OnFillPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CartesianMarkedZoneAnnotation instance = sender as CartesianMarkedZoneAnnotation;
            instance.presenter.Fill = e.NewValue as Brush;
        }

        private void UpdateAxesFromChart()
        {
            // Only a cartesian chart has horizontal and vertical axes; on any other chart, or
            // before attachment, nothing changes.
            RadCartesianChart chart = this.chart as RadCartesianChart;
            if (chart != null)
            {
                // Each axis is filled independently, so one explicit axis can be combined with the
                // chart's default for the other.
                if (this.HorizontalAxis == null && chart.HorizontalAxis != null)
                {
                    this.model.FirstAxis = chart.HorizontalAxis.model;
                }

                if (this.VerticalAxis == null && chart.VerticalAxis != null)
                {
                    this.model.SecondAxis = chart.VerticalAxis.model;
                }
            }
        }
    }
}
