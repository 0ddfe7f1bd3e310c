using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
namespace Telerik.Windows.Controls.ChartView {
    /// <summary>
    /// Represents the grid of a <see cref="RadCartesianChart3D"/>.
    /// </summary>    
    public class CartesianChart3DGrid : Control, IChart3DPart {
        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.XYGridLinesVisibility" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty XYGridLinesVisibilityProperty = DependencyProperty.Register("XYGridLinesVisibility",
            typeof(global::Telerik.Charting.CartesianChart3DGridLinesVisibility), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridLinesVisibility.All, XYGridLinesVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.XZGridLinesVisibility" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty XZGridLinesVisibilityProperty = DependencyProperty.Register("XZGridLinesVisibility",
            typeof(global::Telerik.Charting.CartesianChart3DGridLinesVisibility), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridLinesVisibility.All, XZGridLinesVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.YZGridLinesVisibility" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty YZGridLinesVisibilityProperty = DependencyProperty.Register("YZGridLinesVisibility",
            typeof(global::Telerik.Charting.CartesianChart3DGridLinesVisibility), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridLinesVisibility.All, YZGridLinesVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.GridLineThickness" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty GridLineThicknessProperty = DependencyProperty.Register("GridLineThickness",
            typeof(double), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridModel.DefaultGridLineThickness, GridLineThicknessChanged));
        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.XYStripLinesVisibilityProperty" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty XYStripLinesVisibilityProperty = DependencyProperty.Register("XYStripLinesVisibility",
            typeof(global::Telerik.Charting.CartesianChart3DGridLinesVisibility), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridLinesVisibility.None, XYStripLinesVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.XZStripLinesVisibilityProperty" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty XZStripLinesVisibilityProperty = DependencyProperty.Register("XZStripLinesVisibility",
            typeof(global::Telerik.Charting.CartesianChart3DGridLinesVisibility), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridLinesVisibility.None, XZStripLinesVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.YZStripLinesVisibilityProperty" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty YZStripLinesVisibilityProperty = DependencyProperty.Register("YZStripLinesVisibility",
            typeof(global::Telerik.Charting.CartesianChart3DGridLinesVisibility), typeof(CartesianChart3DGrid),
            new PropertyMetadata(CartesianChart3DGridLinesVisibility.None, YZStripLinesVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.XGridLinesMaterials" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty XGridLinesMaterialsProperty = DependencyProperty.Register("XGridLinesMaterials",
            typeof(System.Windows.Media.Media3D.MaterialCollection), typeof(CartesianChart3DGrid),
            new PropertyMetadata(MaterialsChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.YGridLinesMaterials" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty YGridLinesMaterialsProperty = DependencyProperty.Register("YGridLinesMaterials",
            typeof(System.Windows.Media.Media3D.MaterialCollection), typeof(CartesianChart3DGrid),
            new PropertyMetadata(MaterialsChanged));
        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.ZGridLinesMaterials" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZGridLinesMaterialsProperty = DependencyProperty.Register("ZGridLinesMaterials",
            typeof(System.Windows.Media.Media3D.MaterialCollection), typeof(CartesianChart3DGrid),
            new PropertyMetadata(MaterialsChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.XStripLinesMaterials" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty XStripLinesMaterialsProperty = DependencyProperty.Register("XStripLinesMaterials",
            typeof(System.Windows.Media.Media3D.MaterialCollection), typeof(CartesianChart3DGrid),
            new PropertyMetadata(MaterialsChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.YStripLinesMaterials" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty YStripLinesMaterialsProperty = DependencyProperty.Register("YStripLinesMaterials",
            typeof(System.Windows.Media.Media3D.MaterialCollection), typeof(CartesianChart3DGrid),
            new PropertyMetadata(MaterialsChanged));

        /// <summary>
        /// Identifies the <see cref="CartesianChart3DGrid.ZStripLinesMaterials" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZStripLinesMaterialsProperty = DependencyProperty.Register("ZStripLinesMaterials",
            typeof(System.Windows.Media.Media3D.MaterialCollection), typeof(CartesianChart3DGrid),
            new PropertyMetadata(MaterialsChanged));

        /// <summary>
        /// The chart this grid belongs to, set through IChart3DPart.OnChartChanged. It stays null
        /// until the grid is attached, and ScheduleUpdateUI checks for that before asking the chart
        /// to redraw.
        /// </summary>
        internal RadCartesianChart3D chart;
        /// <summary>
        /// Holds the state that the change callbacks write into: plane visibilities, line thickness
        /// and IsVisible. It is created in the constructor, and this class never reassigns it.
        /// </summary>
        internal global::Telerik.Charting.CartesianChart3DGridModel model;
        /// <summary>
        /// Created in the constructor and never reassigned in this class, so the interface methods
        /// and UpdateUI call it without a null check.
        /// </summary>
        CartesianGridRenderer3D renderer;

        #region IChart3DPart Members

        /// <summary>
        /// Only stores the reference and requests no redraw. A null argument detaches the grid,
        /// after which material changes stop scheduling updates.
        /// </summary>
        void IChart3DPart.OnChartChanged(RadCartesianChart3D chart3D) {
            this.chart = chart3D;
        }

        /// <summary>
        /// Surface changes go straight to the renderer. The grid itself keeps no reference to
        /// either canvas.
        /// </summary>
        void IChart3DPart.OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface) {
            this.renderer.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
        }

        #endregion

        /// <summary>
        /// Points the default style key at this type, so the theme style for CartesianChart3DGrid
        /// is used rather than the one for Control.
        /// </summary>
        static CartesianChart3DGrid() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CartesianChart3DGrid), new FrameworkPropertyMetadata(typeof(CartesianChart3DGrid)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CartesianChart3DGrid"/> class.
        /// </summary>
        public CartesianChart3DGrid() {
            // The model is created before the renderer, which receives the grid. The renderer can
            // therefore reach a non-null Model from its first use.
            this.model = new CartesianChart3DGridModel();
            this.renderer = new CartesianGridRenderer3D(this);
        }

        /// <summary>
        /// Gets or sets the visibility of the grid lines that are projected on to the XY plane.
        /// </summary>
        public global::Telerik.Charting.CartesianChart3DGridLinesVisibility XYGridLinesVisibility {
            get { return (global::Telerik.Charting.CartesianChart3DGridLinesVisibility)this.GetValue(XYGridLinesVisibilityProperty); }
            set { this.SetValue(XYGridLinesVisibilityProperty, value); }
        }
        /// <summary>
        /// Gets or sets the visibility of the grid lines that are projected on to the XZ plane.
        /// </summary>
        public global::Telerik.Charting.CartesianChart3DGridLinesVisibility XZGridLinesVisibility {
            get { return (global::Telerik.Charting.CartesianChart3DGridLinesVisibility)this.GetValue(XZGridLinesVisibilityProperty); }
            set { this.SetValue(XZGridLinesVisibilityProperty, value); }
        }
        /// <summary>
        /// Gets or sets the visibility of the grid lines that are projected on to the YZ plane.
        /// </summary>
        public global::Telerik.Charting.CartesianChart3DGridLinesVisibility YZGridLinesVisibility {
            get { return (global::Telerik.Charting.CartesianChart3DGridLinesVisibility)this.GetValue(YZGridLinesVisibilityProperty); }
            set { this.SetValue(YZGridLinesVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the strip lines that are projected on to the XY plane.
        /// </summary>
        public global::Telerik.Charting.CartesianChart3DGridLinesVisibility XYStripLinesVisibility {
            get { return (global::Telerik.Charting.CartesianChart3DGridLinesVisibility)this.GetValue(XYStripLinesVisibilityProperty); }
            set { this.SetValue(XYStripLinesVisibilityProperty, value); }
        }
        /// <summary>
        /// Gets or sets the visibility of the stip lines that are projected on to the XZ plane.
        /// </summary>
        public global::Telerik.Charting.CartesianChart3DGridLinesVisibility XZStripLinesVisibility {
            get { return (global::Telerik.Charting.CartesianChart3DGridLinesVisibility)this.GetValue(XZStripLinesVisibilityProperty); }
            set { this.SetValue(XZStripLinesVisibilityProperty, value); }
        }
        /// <summary>
        /// Gets or sets the visibility of the strip lines that are projected on to the YZ plane.
        /// </summary>
        public global::Telerik.Charting.CartesianChart3DGridLinesVisibility YZStripLinesVisibility {
            get { return (global::Telerik.Charting.CartesianChart3DGridLinesVisibility)this.GetValue(YZStripLinesVisibilityProperty); }
            set { this.SetValue(YZStripLinesVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaterialCollection that is used to make X grid lines appearance.
        /// </summary>
        public System.Windows.Media.Media3D.MaterialCollection XGridLinesMaterials {
            get { return (System.Windows.Media.Media3D.MaterialCollection)this.GetValue(XGridLinesMaterialsProperty); }
            set { this.SetValue(XGridLinesMaterialsProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaterialCollection that is used to make Y grid lines appearance.
        /// </summary>
        public System.Windows.Media.Media3D.MaterialCollection YGridLinesMaterials {
            get { return (System.Windows.Media.Media3D.MaterialCollection)this.GetValue(YGridLinesMaterialsProperty); }
            set { this.SetValue(YGridLinesMaterialsProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaterialCollection that is used to make Z grid lines appearance.
        /// </summary>
        public System.Windows.Media.Media3D.MaterialCollection ZGridLinesMaterials {
            get { return (System.Windows.Media.Media3D.MaterialCollection)this.GetValue(ZGridLinesMaterialsProperty); }
            set { this.SetValue(ZGridLinesMaterialsProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaterialCollection that is used to make X strip lines appearance.
        /// </summary>
        public System.Windows.Media.Media3D.MaterialCollection XStripLinesMaterials {
            get { return (System.Windows.Media.Media3D.MaterialCollection)this.GetValue(XStripLinesMaterialsProperty); }
            set { this.SetValue(XStripLinesMaterialsProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaterialCollection that is used to make Y strip lines appearance.
        /// </summary>
        public System.Windows.Media.Media3D.MaterialCollection YStripLinesMaterials {
            get { return (System.Windows.Media.Media3D.MaterialCollection)this.GetValue(YStripLinesMaterialsProperty); }
            set { this.SetValue(YStripLinesMaterialsProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaterialCollection that is used to make Z strip lines appearance.
        /// </summary>
        public System.Windows.Media.Media3D.MaterialCollection ZStripLinesMaterials {
            get { return (System.Windows.Media.Media3D.MaterialCollection)this.GetValue(ZStripLinesMaterialsProperty); }
            set { this.SetValue(ZStripLinesMaterialsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the grid lines.
        /// </summary>
        public double GridLineThickness {
            get { return (double)this.GetValue(GridLineThicknessProperty); }
            set { this.SetValue(GridLineThicknessProperty, value); }
        }



        /// <summary>
        /// Read by the static property-changed callbacks to forward each new value into the model.
        /// </summary>
        internal global::Telerik.Charting.CartesianChart3DGridModel Model {
            get { return this.model; }
        }

        /// <summary>
        /// Rendering always goes through the renderer. The model's IsVisible flag, kept in step
        /// with Visibility, is passed along, so a hidden grid is left to the renderer rather than
        /// skipped here.
        /// </summary>
        internal void UpdateUI(ChartUpdateContext3D context) {
            this.renderer.Render(context, this.model.IsVisible);
        }
        /// <summary>
        /// Called when a property of this object changes.
        /// </summary>
        /// <param name="e">An instance of <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> passed to the event handler that provides the information about the event.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            // The base call runs first, so Visibility already holds the new value when it is read.
            base.OnPropertyChanged(e);
            // Visibility comes from UIElement and has no callback in this class, so its changes
            // are caught here.
            if (e.Property == VisibilityProperty) {
                this.OnVisibilityChangedInternal();
            }
        }
        /// <summary>
        /// The visibility and thickness callbacks only copy the new value into the model. Unlike
        /// the material callback, they neither invalidate the renderer nor schedule an update
        /// themselves.
        /// </summary>
        static void XYGridLinesVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.PlaneXYGridLinesVisibility = (CartesianChart3DGridLinesVisibility)args.NewValue;
        }

        static void XZGridLinesVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.PlaneXZGridLinesVisibility = (CartesianChart3DGridLinesVisibility)args.NewValue;
        }

        static void YZGridLinesVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.PlaneYZGridLinesVisibility = (CartesianChart3DGridLinesVisibility)args.NewValue;
        }



        /// <summary>
        /// Strip lines default to None, while grid lines default to All. Until these are set, only
        /// grid lines show on the three planes.
        /// </summary>
        static void XYStripLinesVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.PlaneXYStripLinesVisibility = (CartesianChart3DGridLinesVisibility)args.NewValue;
        }

        static void XZStripLinesVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.PlaneXZStripLinesVisibility = (CartesianChart3DGridLinesVisibility)args.NewValue;
        }

        static void YZStripLinesVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.PlaneYZStripLinesVisibility = (CartesianChart3DGridLinesVisibility)args.NewValue;
        }

        /// <summary>
        /// The default comes from CartesianChart3DGridModel.DefaultGridLineThickness, so the
        /// control and a fresh model start from the same value.
        /// </summary>
        static void GridLineThicknessChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.Model.GridLineThickness = (double)args.NewValue;
        }

        /// <summary>
        /// All six material properties share this callback. It does not say which collection
        /// changed, so the renderer's whole arrangement is invalidated.
        /// </summary>
        static void MaterialsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args) {
            CartesianChart3DGrid chart = (target as CartesianChart3DGrid);
            chart.OnMaterialsChanged();
        }
        /// <summary>
        /// Both Hidden and Collapsed make the model invisible, and only Visible shows the grid.
        /// CartesianSeries3D hides only on Collapsed.
        /// </summary>
        private void OnVisibilityChangedInternal() {
            this.Model.IsVisible = this.Visibility == Visibility.Visible;
        }

        void OnMaterialsChanged() {
            // The arrangement is invalidated before the update is scheduled, so the next render
            // pass cannot reuse the arrangement built with the previous materials.
            this.renderer.MarkArrangeAsInvalid();
            this.ScheduleUpdateUI();
        }

        /// <summary>
        /// When the grid is not attached to a chart, this does nothing. The invalid mark set by the
        /// caller stays on the renderer.
        /// </summary>
        void ScheduleUpdateUI() {
            if (this.chart != null) {
                this.chart.ScheduleUpdateUI();
            }
        }
    }
}
