/*
 * Base control for the axes of a 3D Cartesian chart. It keeps a model, created by the subclass, in
 * step with its dependency properties and draws through three renderers: one for the axis line,
 * one for titles and one for labels. Most property callbacks copy the new value into the model,
 * while label and title appearance changes also refresh the renderers and call
 * OnLabelAppearanceChanged on the model. OnApplyTemplate finds the PART_RenderSurface canvas,
 * hands it to the renderers, refreshes model visibility and asks the owning chart to schedule an
 * update. UpdateUI then renders the model's axis presentations, titles and labels. The chart
 * attaches itself through IChart3DPart, and the model calls back through IModelOwner3D to measure
 * labels and schedule updates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the axis metadata for a particular <c>Chart</c>.
    /// </summary>
    [TemplatePart(Name = "PART_RenderSurface", Type = typeof(Canvas))]
    public abstract class ChartAxis3D : Control, IModelOwner3D, IChart3DPart
    {
        #region ShowLabels

        /// <summary>
        /// Represents the DependencyProperty backing the ShowLabels property.
        /// </summary>
        public static readonly DependencyProperty ShowLabelsProperty = DependencyProperty.Register(
            "ShowLabels",
            typeof(bool),
            typeof(ChartAxis3D),
            new PropertyMetadata(true, ShowLabelsChanged));

        #endregion

        #region LabelStyle

        /// <summary>
        /// Represents the DependencyProperty backing the LabelStyle property.
        /// </summary>
        public static readonly DependencyProperty LabelStyleProperty = DependencyProperty.Register(
            "LabelStyle",
            typeof(Style),
            typeof(ChartAxis3D),
            new PropertyMetadata(null, LabelStyleChanged));

        #endregion

        #region LabelTemplate

        /// <summary>
        /// Represents the DependencyProperty backing the LabelTemplate property.
        /// </summary>
        public static readonly DependencyProperty LabelTemplateProperty = DependencyProperty.Register(
            "LabelTemplate",
            typeof(DataTemplate),
            typeof(ChartAxis3D),
            new PropertyMetadata(null, LabelTemplateChanged));

        #endregion

        #region LabelInterval

        /// <summary>
        /// Represents the DependencyProperty backing the LabelInterval property.
        /// </summary>
        public static readonly DependencyProperty LabelIntervalProperty = DependencyProperty.Register(
            "LabelInterval",
            typeof(int),
            typeof(ChartAxis3D),
            new PropertyMetadata(1, LabelIntervalChanged));

        #endregion

        #region Title

        /// <summary>
        /// Represents the DependencyProperty backing the Title property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title",
            typeof(object),
            typeof(ChartAxis3D),
            new PropertyMetadata(null, TitleChanged));

        #endregion

        #region TitleTemplate

        /// <summary>
        /// Represents the DependencyProperty backing the TitleTemplate property.
        /// </summary>
        public static readonly DependencyProperty TitleTemplateProperty = DependencyProperty.Register(
            "TitleTemplate",
            typeof(DataTemplate),
            typeof(ChartAxis3D),
            new PropertyMetadata(null, TitleTemplateChanged));

        #endregion

        #region LineStyle

        /// <summary>
        /// Depedency property definition which backs the <see cref="LineStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty LineStyleProperty = DependencyProperty.Register(
            "LineStyle",
            typeof(Style),
            typeof(ChartAxis3D),
            new PropertyMetadata(null, LineStyleChanged));

        #endregion

        #region MajorTick

        /// <summary>
        /// Depedency property definition which backs the MajorTickLength property.
        /// </summary>
        public static readonly DependencyProperty MajorTickLengthProperty = DependencyProperty.Register(
            "MajorTickLength",
            typeof(double),
            typeof(ChartAxis3D),
            new PropertyMetadata(7d, MajorTickLengthChanged));

        #endregion

        #region PlotMode

        /// <summary>
        /// Backing dependency property definition for the Series PlotMode.
        /// </summary>
        public static readonly DependencyProperty PlotModeProperty = DependencyProperty.Register(
            "PlotMode", typeof(AxisPlotMode), typeof(ChartAxis3D), new PropertyMetadata(ChartAxis3DModel.DefaultPlotMode, PlotModeChanged));

        #endregion

        /// <summary>
        /// Created once in the constructor by the subclass's CreateModel. It holds what the
        /// renderers draw: axis presentations, labels, title, visibility and the label settings.
        /// </summary>
        internal ChartAxis3DModel model;

        /// <summary>
        /// Titles and labels use separate renderers. Titles take the control's own font values,
        /// while labels take values from LabelStyle setters first, and MeasureLabel picks a
        /// renderer by label model type.
        /// </summary>
        internal CombinedLabelsRenderer titleRenderer;
        internal CombinedLabelsRenderer labelsRenderer;

        /// <summary>
        /// Set when the chart calls OnChartChanged. Until then ScheduleUpdateUI does nothing.
        /// </summary>
        private RadCartesianChart3D chart;
        /// <summary>
        /// The template's PART_RenderSurface canvas. It stays null before the template is applied
        /// or when the part is absent, and while it is null the model is kept invisible.
        /// </summary>
        private Canvas renderSurface;
        private AxisLineRenderer3D lineRenderer;

        static ChartAxis3D()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ChartAxis3D), new FrameworkPropertyMetadata(typeof(ChartAxis3D)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartAxis3D"/> class.
        /// </summary>
        protected ChartAxis3D()
        {
            // CreateModel is abstract and runs here, inside the base constructor, before any
            // subclass constructor body. An override therefore sees none of its own
            // constructor-set state.
            this.model = this.CreateModel();

            this.lineRenderer = new AxisLineRenderer3D();

            this.titleRenderer = new CombinedLabelsRenderer();

            this.labelsRenderer = new CombinedLabelsRenderer();
            // SetUpLabelsRenderer writes into both renderers, so it must follow their creation.
            // LabelStyle is still null here, so labels start with the control's own font values.
            this.SetUpLabelsRenderer();

            // The control's IsVisible feeds the model's visibility through UpdateModelVisibility.
            this.IsVisibleChanged += this.OnIsVisibleChanged;
        }

        /// <summary>
        /// Gets or sets whether the axis labels will be shown. The property is set to True by default.
        /// </summary>
        public bool ShowLabels
        {
            get
            {
                return (bool)this.GetValue(ShowLabelsProperty);
            }
            set
            {
                this.SetValue(ShowLabelsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Style that is applied to the axis labels.
        /// </summary>
        public Style LabelStyle
        {
            get
            {
                return (Style)this.GetValue(LabelStyleProperty);
            }
            set
            {
                this.SetValue(LabelStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the template of the axis labels.
        /// </summary>
        public DataTemplate LabelTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(LabelTemplateProperty);
            }
            set
            {
                this.SetValue(LabelTemplateProperty, value);
            }
        }

        /// <summary>
        /// An interval at which labels should be displayed.
        /// </summary>
        public int LabelInterval
        {
            get
            {
                return (int)this.GetValue(LabelIntervalProperty);
            }
            set
            {
                this.SetValue(LabelIntervalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Title of the ChartAxis.
        /// </summary>
        public object Title
        {
            get
            {
                return this.GetValue(TitleProperty);
            }
            set
            {
                this.SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the TitleTemplate property of the ChartAxis.
        /// </summary>
        public DataTemplate TitleTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(TitleTemplateProperty);
            }
            set
            {
                this.SetValue(TitleTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style of the axis line.
        /// </summary>
        public Style LineStyle
        {
            get
            {
                return (Style)this.GetValue(LineStyleProperty);
            }
            set
            {
                this.SetValue(LineStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the length of the major tick.
        /// </summary>
        public double MajorTickLength
        {
            get
            {
                return (double)this.GetValue(MajorTickLengthProperty);
            }
            set
            {
                this.SetValue(MajorTickLengthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the plot mode for a <see cref="ChartAxis"/>.
        /// This property controls the distance between the data points (and, for the <see cref="DateTimeCategoricalAxis" />, the forming categories).
        /// </summary>
        public AxisPlotMode PlotMode
        {
            // The getter reads the model, not the dependency property. The two agree because
            // PlotModeChanged copies every set value into the model, and the property's default is
            // the model's DefaultPlotMode.
            get
            {
                return this.model.PlotMode;
            }
            set
            {
                this.SetValue(PlotModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SmartLabelsMode.
        /// </summary>
        public AxisSmartLabelsMode SmartLabelsMode
        {
            // This has no dependency property behind it; both get and set go straight to the
            // model.
            get
            {
                return this.model.SmartLabelsMode;
            }
            set
            {
                this.model.SmartLabelsMode = value;
            }
        }

        internal ChartAxis3DModel Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// Builds the visual tree for the <see cref="ChartAxis3D"/>.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var oldRenderSurface = this.renderSurface;
            // A missing part, or one that is not a Canvas, yields null.
            this.renderSurface = this.GetTemplateChild("PART_RenderSurface") as Canvas;

            // The renderers are told only when the surface reference actually differs from the
            // previous one.
            if (this.renderSurface != oldRenderSurface)
            {
                this.OnRenderSurfaceChanged(oldRenderSurface, this.renderSurface);
            }

            // Must run after renderSurface is assigned, because model visibility depends on
            // whether a surface exists.
            this.UpdateModelVisibility();

            // The update is routed through the chart. Before a chart is attached, nothing is
            // scheduled.
            this.ScheduleUpdateUI();
        }

        internal void OnRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            this.lineRenderer.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.titleRenderer.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.labelsRenderer.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
        }

        internal void UpdateUI()
        {
            // All three renderers receive the same visibility flag from the model. Titles come
            // from EnumerateTitles, which may yield nothing.
            this.lineRenderer.Render(this.model.axisPresentations, this.model.IsVisible);
            this.titleRenderer.Render(this.EnumerateTitles(), this.model.IsVisible);
            this.labelsRenderer.Render(this.model.GetLabels(), this.model.IsVisible);
        }

        /// <summary>
        /// Called when one of this instance's properties has changed.
        /// </summary>
        /// <param name="e">Event arguments containing information which dependency property has changed and how.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // All five font-related properties lead to the same refresh, because titles use these
            // values directly and labels fall back to them.
            if (e.Property == Control.ForegroundProperty)
            {
                this.OnFontPropertyChanged();
            }
            else if (e.Property == Control.FontFamilyProperty)
            {
                this.OnFontPropertyChanged();
            }
            else if (e.Property == Control.FontSizeProperty)
            {
                this.OnFontPropertyChanged();
            }
            else if (e.Property == Control.FontStyleProperty)
            {
                this.OnFontPropertyChanged();
            }
            else if (e.Property == Control.FontWeightProperty)
            {
                this.OnFontPropertyChanged();
            }
        }

        internal abstract ChartAxis3DModel CreateModel();

        #region IChart3DPart implementation

        /// <summary>
        /// Gives the axis a ZIndex of 300, so within its parent panel it draws above siblings with
        /// a lower ZIndex.
        /// </summary>
        void IChart3DPart.OnChartChanged(RadCartesianChart3D chart3D)
        {
            this.chart = chart3D;

            Canvas.SetZIndex(this, 300);
        }

        /// <summary>
        /// The chart's render surface reaches the renderers through this separate hook; the axis's
        /// own PART_RenderSurface goes through OnRenderSurfaceChanged.
        /// </summary>
        void IChart3DPart.OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            this.lineRenderer.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.titleRenderer.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.labelsRenderer.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
        }

        #endregion

        #region Property changes

        private static void ShowLabelsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            axis.model.ShowLabels = (bool)args.NewValue;
        }

        private static void LabelStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            // LabelStyle is read setter by setter, so every label renderer value is recomputed
            // from the new style before the model is notified.
            axis.SetUpLabelsRenderer();
            axis.model.OnLabelAppearanceChanged();
        }

        private static void LabelTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;

            // The template goes straight to the label renderer; the model only learns that label
            // appearance changed.
            axis.labelsRenderer.LabelTemplate = (DataTemplate)args.NewValue;

            axis.model.OnLabelAppearanceChanged();
        }

        private static void LabelIntervalChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            axis.model.LabelInterval = (int)args.NewValue;
        }

        private static void TitleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            axis.model.Title = args.NewValue;
        }

        private static void TitleTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            DataTemplate newTemplate = (DataTemplate)args.NewValue;
            // HasTitleTemplate lets EnumerateTitles yield titles even when Title is null, so a
            // template alone can show a title.
            axis.model.HasTitleTemplate = newTemplate != null;

            axis.titleRenderer.LabelTemplate = newTemplate;
            // The title margin depends on whether a template is set, so it is recomputed whenever
            // the template changes.
            axis.UpdateTitleMargin();

            axis.model.OnLabelAppearanceChanged();
        }

        private static void LineStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            // The line style only affects the line renderer; the model is not notified.
            axis.lineRenderer.LineStyle = (Style)args.NewValue;
        }

        private static void MajorTickLengthChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            axis.model.MajorTickLength = (double)args.NewValue;
        }

        private static void PlotModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAxis3D axis = (ChartAxis3D)target;
            axis.model.PlotMode = (AxisPlotMode)args.NewValue;
        }

        #endregion

        private IEnumerable<AxisTitleModel3D> EnumerateTitles()
        {
            // With neither a Title nor a TitleTemplate there is nothing to show, so no titles are
            // yielded.
            if (this.model.Title == null && !this.model.HasTitleTemplate)
            {
                yield break;
            }

            foreach (AxisPresentation3D axis in this.model.axisPresentations)
            {
                // Only presentations flagged for display give a title. For example, three
                // presentations with one hidden yield two titles.
                if (!axis.ShouldDisplayAxis)
                {
                    continue;
                }

                yield return axis.Title;
            }
        }

        /// <summary>
        /// Titles copy the control's font values directly. Each label value comes from a matching
        /// LabelStyle setter when one exists and has the right type, otherwise from the control.
        /// </summary>
        private void SetUpLabelsRenderer()
        {
            this.titleRenderer.Foreground = this.Foreground;
            this.titleRenderer.FontFamily = this.FontFamily;
            this.titleRenderer.FontSize = this.FontSize;
            this.titleRenderer.FontStyle = this.FontStyle;
            this.titleRenderer.FontWeight = this.FontWeight;
            this.UpdateTitleMargin();

            this.labelsRenderer.Foreground = this.GetLabelForeground();
            this.labelsRenderer.FontFamily = this.GetLabelFontFamily();
            this.labelsRenderer.FontSize = this.GetLabelFontSize();
            this.labelsRenderer.FontStyle = this.GetLabelFontStyle();
            this.labelsRenderer.FontWeight = this.GetLabelFontWeight();
            this.labelsRenderer.Margin = this.GetLabelDefaultMargin();
        }

        private Brush GetLabelForeground()
        {
            object value = this.GetValueFromLabelStyle(TextBlock.ForegroundProperty);
            Brush foreground = value as Brush;
            // A missing setter, or a setter value that is not a Brush, falls back to the axis
            // Foreground.
            return foreground ?? this.Foreground;
        }

        private FontFamily GetLabelFontFamily()
        {
            object value = this.GetValueFromLabelStyle(TextBlock.FontFamilyProperty);
            FontFamily fontFamily = value as FontFamily;
            return fontFamily ?? this.FontFamily;
        }

        private double GetLabelFontSize()
        {
            object value = this.GetValueFromLabelStyle(TextBlock.FontSizeProperty);
            // The type check means a missing or differently typed setter value falls back to the
            // axis FontSize.
            if (value is double)
            {
                return (double)value;
            }
            else
            {
                return this.FontSize;
            }
        }

        private FontStyle GetLabelFontStyle()
        {
            object value = this.GetValueFromLabelStyle(TextBlock.FontStyleProperty);
            if (value is FontStyle)
            {
                return (FontStyle)value;
            }
            else
            {
                return this.FontStyle;
            }
        }

        private FontWeight GetLabelFontWeight()
        {
            object value = this.GetValueFromLabelStyle(TextBlock.FontWeightProperty);
            if (value is FontWeight)
            {
                return (FontWeight)value;
            }
            else
            {
                return this.FontWeight;
            }
        }

        private Thickness GetLabelDefaultMargin()
        {
            object value = this.GetValueFromLabelStyle(FrameworkElement.MarginProperty);
            if (value is Thickness)
            {
                return (Thickness)value;
            }
            else
            {
                // Without a Margin setter in LabelStyle, labels get zero margin on every side, not
                // the axis's own Margin.
                return new Thickness();
            }
        }

        /// <summary>
        /// Scans only the style's own Setters collection, so BasedOn styles and triggers are not
        /// consulted. The first Setter targeting the property wins, and the method returns null
        /// when there is no style or no match.
        /// </summary>
        private object GetValueFromLabelStyle(DependencyProperty dependencyProperty)
        {
            Style style = this.LabelStyle;
            if (style != null)
            {
                foreach (SetterBase setterBase in style.Setters)
                {
                    Setter setter = setterBase as Setter;
                    if (setter != null)
                    {
                        if (setter.Property == dependencyProperty)
                        {
                            return setter.Value;
                        }
                    }
                }
            }

            return null;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateModelVisibility();
        }

        private void UpdateModelVisibility()
        {
            // The model is visible only when the control is visible and a render surface exists.
            // For example, before the template is applied it stays false even if IsVisible is
            // true.
            this.model.IsVisible = this.IsVisible && (this.renderSurface != null);
        }

        private void OnFontPropertyChanged()
        {
            // Reapplies font values to both renderers, then tells the model that label appearance,
            // and possibly label sizes, changed.
            this.SetUpLabelsRenderer();
            this.model.OnLabelAppearanceChanged();
        }

        private void UpdateTitleMargin()
        {
            // Without a TitleTemplate the title gets a uniform margin of 2; with a template the
            // margin is 0.
            int margin = this.TitleTemplate == null ? 2 : 0;
            this.titleRenderer.Margin = new Thickness(margin);
        }

        private void ScheduleUpdateUI()
        {
            if (this.chart != null)
            {
                this.chart.ScheduleUpdateUI();
            }
        }

        #region IModelOwner3D

        void IModelOwner3D.ScheduleUpdateUI()
        {
            this.ScheduleUpdateUI();
        }

        RadSize IModelOwner3D.MeasureLabel(ILabelModel3D labelModel)
        {
            // Titles are measured by the title renderer so its font and margin apply; every other
            // label model goes to the label renderer.
            if (labelModel is AxisTitleModel3D)
            {
                return this.titleRenderer.Measure(labelModel);
            }

            return this.labelsRenderer.Measure(labelModel);
        }

        #endregion
    }
}
