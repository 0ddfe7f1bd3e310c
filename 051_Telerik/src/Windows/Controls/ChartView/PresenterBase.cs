using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Base of the chart's visual parts (the chart itself, its series, axes and annotations): the canvas of its
    /// template on which it draws, whether it is loaded, templated and out of date, the palette it has applied, and
    /// the update of its UI in the chart's layout passes.
    /// </summary>
    public abstract class PresenterBase : Control
    {
        internal const string RenderSurfaceTemplatePartName = "renderSurface";

        /// <summary>
        /// The size a visual is measured in to take the size it wants.
        /// </summary>
        internal static readonly Size InfinitySize = new Size(double.PositiveInfinity, double.PositiveInfinity);

        internal Canvas renderSurface;
        internal bool isPaletteApplied;
        internal bool changePropertySilently;

        private bool isLoaded;
        private bool isTemplateApplied;
        private bool isInvalidated;

        protected PresenterBase()
        {
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        /// <summary>
        /// True between the Loaded and the Unloaded events of the presenter.
        /// </summary>
        internal new bool IsLoaded
        {
            get
            {
                return this.isLoaded;
            }
        }

        internal bool IsTemplateApplied
        {
            get
            {
                return this.isTemplateApplied;
            }
        }

        /// <summary>
        /// True from an invalidation until the next layout pass begins.
        /// </summary>
        internal bool IsInvalidated
        {
            get
            {
                return this.isInvalidated;
            }
        }

        /// <summary>
        /// Takes the render surface out of the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.renderSurface = this.GetTemplateChild(RenderSurfaceTemplatePartName) as Canvas;
            this.isTemplateApplied = true;
        }

        /// <summary>
        /// The size the visual asks for when nothing limits it.
        /// </summary>
        internal static RadSize MeasureVisual(FrameworkElement visual)
        {
            visual.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new RadSize(visual.DesiredSize.Width, visual.DesiredSize.Height);
        }

        /// <summary>
        /// Places the element on its canvas at the slot's corner; with setSize, also gives it the slot's size.
        /// </summary>
        internal void ArrangeUIElement(FrameworkElement element, RadRect layoutSlot, bool setSize)
        {
            if (element == null)
            {
                return;
            }

            Canvas.SetLeft(element, layoutSlot.X);
            Canvas.SetTop(element, layoutSlot.Y);

            if (setSize)
            {
                element.Width = layoutSlot.Width;
                element.Height = layoutSlot.Height;
            }
        }

        /// <summary>
        /// Sets the property while changePropertySilently tells its change handler that the presenter itself set it.
        /// </summary>
        internal void ChangePropertySilently(DependencyProperty property, object value)
        {
            this.changePropertySilently = true;
            try
            {
                this.SetValue(property, value);
            }
            finally
            {
                this.changePropertySilently = false;
            }
        }

        internal virtual void Invalidate()
        {
            this.isInvalidated = true;
        }

        /// <summary>
        /// Starts a layout pass: an invalidation made from here on counts for the next pass.
        /// </summary>
        internal void BeginUpdateUI(ChartLayoutContext context)
        {
            this.isInvalidated = false;
        }

        /// <summary>
        /// Lays the presenter out for the pass and applies the palette, unless it is applied already.
        /// </summary>
        internal void UpdateUI(ChartLayoutContext context)
        {
            this.UpdateUICore(context);
            this.UpdatePalette(false);
        }

        /// <summary>
        /// The shape takes a copy of the dashes (a frozen collection can't be shared); none clears its own.
        /// </summary>
        internal static void ApplyDashArray(System.Windows.Shapes.Shape shape, System.Windows.Media.DoubleCollection dashArray)
        {
            if (dashArray == null)
            {
                shape.ClearValue(System.Windows.Shapes.Shape.StrokeDashArrayProperty);
            }
            else
            {
                shape.StrokeDashArray = dashArray.Clone();
            }
        }

        internal virtual void UpdateUICore(ChartLayoutContext context)
        {
        }

        internal virtual void OnPanOffsetChanged(ChartLayoutContext context)
        {
        }

        /// <summary>
        /// Applies the palette when it may be applied and, unless forced, has not been applied yet.
        /// </summary>
        internal void UpdatePalette(bool force)
        {
            if (!this.CanApplyPalette() || (this.isPaletteApplied && !force))
            {
                return;
            }

            this.ApplyPaletteCore();
            this.isPaletteApplied = true;
            this.OnAppliedPalette();
        }

        /// <summary>
        /// Marks the palette as not applied, so the presenter takes it again.
        /// </summary>
        internal void InvalidatePalette()
        {
            this.isPaletteApplied = false;
            this.OnPaletteInvalidated();
        }

        internal virtual void OnPaletteInvalidated()
        {
            if (this.isTemplateApplied)
            {
                this.UpdatePalette(false);
            }
        }

        internal virtual bool CanApplyPalette()
        {
            return this.isTemplateApplied;
        }

        internal virtual void ApplyPaletteCore()
        {
        }

        internal virtual void OnAppliedPalette()
        {
        }

        /// <summary>
        /// Text sizes change with the font, so the presenter is laid out again.
        /// </summary>
        internal virtual void OnFontPropertyChanged()
        {
            this.Invalidate();
        }

        internal virtual void UpdateModelsVisibility()
        {
        }

        internal virtual void OnVisibilityChangedInternal()
        {
            this.Invalidate();
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.isLoaded = true;
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.isLoaded = false;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == UIElement.VisibilityProperty)
            {
                this.UpdateModelsVisibility();
                this.OnVisibilityChangedInternal();
            }
            else if (e.Property == TextElement.FontSizeProperty ||
                     e.Property == TextElement.FontFamilyProperty ||
                     e.Property == TextElement.FontStyleProperty ||
                     e.Property == TextElement.FontWeightProperty ||
                     e.Property == TextElement.FontStretchProperty)
            {
                this.OnFontPropertyChanged();
            }
        }
    }
}
