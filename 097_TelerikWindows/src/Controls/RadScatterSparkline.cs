using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Sparklines;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a control that visualizes a set of scatter data points.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    [TelerikToolboxCategory("Data Visualization")]
    [System.Windows.TemplatePartAttribute(Name = "PART_IndicatorsContainer", Type = typeof(Telerik.Windows.Controls.Sparklines.IndicatorsContainer))]
    public class RadScatterSparkline : RadItemDrawnSparklineBase, ISupportsNormalRange
    {
        /// <summary>
        /// Identifies the <see cref="NormalRangeBottom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NormalRangeBottomProperty =
            DependencyProperty.Register("NormalRangeBottom", typeof(double), typeof(RadScatterSparkline), new PropertyMetadata(double.NaN, OnNormalRangePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="NormalRangeFill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NormalRangeFillProperty =
            DependencyProperty.Register("NormalRangeFill", typeof(Brush), typeof(RadScatterSparkline), new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="NormalRangeRect"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NormalRangeRectProperty =
            DependencyProperty.Register("NormalRangeRect", typeof(Rect), typeof(RadScatterSparkline), new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="NormalRangeTop"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NormalRangeTopProperty =
            DependencyProperty.Register("NormalRangeTop", typeof(double), typeof(RadScatterSparkline), new PropertyMetadata(double.NaN, OnNormalRangePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="NormalRangeVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NormalRangeVisibilityProperty =
           DependencyProperty.Register("NormalRangeVisibility", typeof(Visibility), typeof(RadScatterSparkline), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Identifies the <see cref="ShowNormalRange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowNormalRangeProperty =
            DependencyProperty.Register("ShowNormalRange", typeof(bool), typeof(RadScatterSparkline), new PropertyMetadata(true, OnShowNormalRangeChanged));

        /// <summary>
        /// Initializes static members of the <see cref="RadScatterSparkline"/> class.
        /// </summary>
        static RadScatterSparkline()
        {
            // Ties the default style key to this type so WPF looks up the RadScatterSparkline
            // theme style, not the one for the base sparkline.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadScatterSparkline), new FrameworkPropertyMetadata(typeof(RadScatterSparkline)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadScatterSparkline"/> class.
        /// </summary>
        public RadScatterSparkline()
        {
        }

        /// <summary>
        /// Gets or sets the normal range bottom.
        /// </summary>
        [Description("Gets or sets the normal range bottom")]
        public double NormalRangeBottom
        {
            get { return (double)this.GetValue(RadScatterSparkline.NormalRangeBottomProperty); }
            set { this.SetValue(RadScatterSparkline.NormalRangeBottomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the normal range brush.
        /// </summary>
        [Description("Gets or sets the normal range brush")]
        public Brush NormalRangeFill
        {
            get { return (Brush)this.GetValue(RadScatterSparkline.NormalRangeFillProperty); }
            set { this.SetValue(RadScatterSparkline.NormalRangeFillProperty, value); }
        }

        /// <summary>
        /// Gets or sets the normal range top.
        /// </summary>
        [Description("Gets or sets the normal range top")]
        public double NormalRangeTop
        {
            get
            {
                return (double)this.GetValue(RadScatterSparkline.NormalRangeTopProperty);
            }
            set
            {
                this.SetValue(RadScatterSparkline.NormalRangeTopProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show normal range.
        /// </summary>
        [Description("Gets or sets a value indicating whether to show normal range")]
        public bool ShowNormalRange
        {
            get { return (bool)this.GetValue(RadScatterSparkline.ShowNormalRangeProperty); }
            set { this.SetValue(RadScatterSparkline.ShowNormalRangeProperty, value); }
        }

        /// <summary>
        /// Gets the normal range rect that represents the normal range for the control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Rect NormalRangeRect
        {
            get { return (Rect)this.GetValue(RadScatterSparkline.NormalRangeRectProperty); }
            private set { this.SetValue(RadScatterSparkline.NormalRangeRectProperty, value); }
        }

        /// <summary>
        /// Gets the visibility of the normal range rectangle represented by the visibility of the NormalRangeRectangle element.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Visibility NormalRangeVisibility
        {
            get { return (Visibility)this.GetValue(RadScatterSparkline.NormalRangeVisibilityProperty); }
            protected set { this.SetValue(RadScatterSparkline.NormalRangeVisibilityProperty, value); }
        }

        /// <summary>
        /// Null until the template supplies an indicators container. If the container is something
        /// other than a ScatterContainer, the cast yields null and the property access throws.
        /// </summary>
        private ScatterPanel ScatterPanel
        {
            get
            {
                if (this.IndicatorsContainer != null)
                {
                    return (this.IndicatorsContainer as ScatterContainer).ScatterPanel;
                }

                return null;
            }
        }

        /// <summary>
        /// Generates a new data view.
        /// </summary>
        /// <param name="newSource">The new data source.</param>
        /// <returns>
        /// The new data view.
        /// </returns>
        internal override IDataPointsCollectionView<SparkDataPoint> GenerateDataPointsView(System.Collections.IEnumerable newSource)
        {
            return new DataPointsCollectionView<SparklineScatterDataPoint>(newSource);
        }

        /// <summary>
        /// Updates the settings for IndicatorsPanel related to the zoom state.
        /// </summary>
        internal override void UpdateItemsPanelsZoomSettings()
        {
            base.UpdateItemsPanelsZoomSettings();

            var scatterPanel = this.ScatterPanel;
            if (scatterPanel != null)
            {
                // The panel keeps its own copy of the zoom state and reads it in ArrangeOverride,
                // so it must be pushed here every time the zoom changes.
                scatterPanel.ZoomFactor = this.ZoomFactor;
                scatterPanel.PanelOffset = this.VisibleXRangeOrigin;
            }
        }

        /// <summary>
        /// Called when the data has changed.
        /// </summary>
        protected override void OnDataChanged()
        {
            base.OnDataChanged();
            // The normal range rectangle depends on YRange, so new data that moves the Y range
            // must recompute it in the same step.
            this.NormalRangeRect = SparklineExtensions.CalculateNormalRect(this, this.RenderSize, this.YRange);
        }

        /// <summary>
        /// Raises the Initialized event and applies the default style key.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains event data.</param>
        [Description("Raises the E:System.Windows.FrameworkElement.Initialized event. This method is invoked whenever P:System.Windows.FrameworkElement.IsInitialized is set to true internally.")]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadScatterSparkline));
        }

        /// <summary>
        /// The normal range is laid out in pixels from RenderSize, so a resize needs a fresh
        /// rectangle even when the data stays the same.
        /// </summary>
        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.OnSizeChanged(sender, e);

            this.NormalRangeRect = SparklineExtensions.CalculateNormalRect(this, this.RenderSize, this.YRange);
        }

        /// <summary>
        /// Runs for both NormalRangeTop and NormalRangeBottom. It recomputes the rectangle first
        /// and then updates visibility, because setting a bound can make the band appear.
        /// </summary>
        private static void OnNormalRangePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var sparkline = sender as RadScatterSparkline;
            sparkline.NormalRangeRect = SparklineExtensions.CalculateNormalRect(sparkline, sparkline.RenderSize, sparkline.YRange);
            sparkline.ToggleNormalRangeVisibility();
        }

        private static void OnShowNormalRangeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var sparkline = sender as RadScatterSparkline;
            sparkline.ToggleNormalRangeVisibility();
        }

        /// <summary>
        /// The band is visible only when ShowNormalRange is true and at least one bound is not NaN.
        /// With both bounds at their NaN default it stays collapsed.
        /// </summary>
        private void ToggleNormalRangeVisibility()
        {
            // One set bound is enough; presumably CalculateNormalRect handles the NaN side.
            bool shouldBeVisible = this.ShowNormalRange && (!double.IsNaN(this.NormalRangeTop) || !double.IsNaN(this.NormalRangeBottom));
            if (shouldBeVisible)
            {
                this.NormalRangeVisibility = Visibility.Visible;
            }
            else
            {
                this.NormalRangeVisibility = Visibility.Collapsed;
            }
        }
    }
}
