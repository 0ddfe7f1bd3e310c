using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;


namespace Telerik.Windows.Controls.RadialMenu
{
    /// <summary>
    /// Represents a control which is a item representation for Radial menu.
    /// </summary>
    public class VisualStatesItemPresenter : Control, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="ThicknessFactor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThicknessFactorProperty =
            DependencyProperty.Register("ThicknessFactor", typeof(double), typeof(VisualStatesItemPresenter), new PropertyMetadata(0.2, OnThicknessFactorPropertyChanged));


        /// <summary>
        /// Identifies the <see cref="ArrowThicknessFactor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowThicknessFactorProperty =
            DependencyProperty.Register("ArrowThicknessFactor", typeof(double), typeof(VisualStatesItemPresenter), new PropertyMetadata(0.2, OnArrowThicknessFactorPropertyChanged));

        /// <summary>
        /// The arrow path element<see cref="Path"/> instance.
        /// </summary>
        private Path arrowGlyph;

        /// <summary>
        /// The hover arrow path element<see cref="Path"/> instance.
        /// </summary>
        private Path arrowHoverGlyph;

        /// <summary>
        /// The selected path element<see cref="Path"/> instance.
        /// </summary>
        private Path selectedPath;

        /// <summary>
        /// The mouse over path element<see cref="Path"/> instance.
        /// </summary>
        private Path mouseOverPath;

        /// <summary>
        /// The segment <see cref="RadialSegment"/> instance.
        /// </summary>
        private RadialSegment segment;

        /// <summary>
        /// The layout slot <see cref="RadialLayoutSlot"/> instance.
        /// </summary>
        private RadialLayoutSlot layoutSlot;

        /// <summary>
        /// The mouse over internal flag.
        /// </summary>
        private bool isMouseOverInternal;

        /// <summary>
        /// The is template applied.
        /// </summary>
        private bool isTemplateApplied;

        /// <summary>
        /// The parent RadialMenu instance.
        /// </summary>
        private RadRadialMenu parentRadialMenu;

        /// <summary>
        /// The thickness factor cache.
        /// </summary>
        private double thicknessFactorCache = 0.2;

        /// <summary>
        /// The arrow thickness factor cache.
        /// </summary>
        private double arrowThicknessFactorCache = 0.2;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStatesItemPresenter"/> class.
        /// </summary>
        public VisualStatesItemPresenter()
        {
            this.DefaultStyleKey = typeof(VisualStatesItemPresenter);
            this.layoutSlot = new RadialLayoutSlot();
        }

        /// <summary>
        /// Gets or sets the thickness factor which defines the thickness of the radial segment.
        /// Allowed values are in the range[0, 1].
        /// </summary>
        public double ThicknessFactor
        {
            get
            {
                // Returns the clamped copy, not GetValue: after setting 1.5 the property store
                // holds 1.5 but this getter returns 1. The cache starts at 0.2, matching the
                // metadata default, because the change callback does not run for the default.
                return this.thicknessFactorCache;
            }

            set
            {
                this.SetValue(ThicknessFactorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the thickness factor which defines the width of the arrow.
        /// Allowed values are in the range[0, 1].
        /// </summary>
        public double ArrowThicknessFactor
        {
            get
            {
                // Clamped copy, as for ThicknessFactor; the 0.2 start value matches the metadata
                // default.
                return this.arrowThicknessFactorCache;
            }

            set
            {
                this.SetValue(ArrowThicknessFactorProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mouse is over internal.
        /// </summary>
        internal bool IsMouseOverInternal
        {
            get
            {
                return this.isMouseOverInternal;
            }

            set
            {
                // Setting re-applies the visual state even when the value is unchanged. Nothing
                // happens until the template is applied.
                this.isMouseOverInternal = value;
                this.UpdateVisualState(true);
            }
        }

        /// <summary>
        /// Gets or sets the layout slot.
        /// </summary>
        internal RadialLayoutSlot LayoutSlot
        {
            get
            {
                return this.layoutSlot;
            }

            set
            {
                this.layoutSlot = value;
            }
        }

        /// <summary>
        /// Gets or sets the Segment.
        /// </summary>
        internal RadialSegment Segment
        {
            get
            {
                return this.segment;
            }

            set
            {
                this.segment = value;
            }
        }

        /// <summary>
        /// Gets the parent RadialMenu.
        /// </summary>
        internal RadRadialMenu ParentRadialMenu
        {
            get
            {
                // The lookup is retried on each read until a parent menu is found, then kept.
                if (this.parentRadialMenu == null)
                {
                    this.parentRadialMenu = this.ParentOfType<RadRadialMenu>();
                }
                return this.parentRadialMenu;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is template applied.
        /// </summary>
        protected internal bool IsTemplateApplied
        {
            get
            {
                return this.isTemplateApplied;
            }
        }

        /// <summary>
        /// Called when the template has been applied to the <see cref="VisualStatesItemPresenter"/>.
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.isTemplateApplied = this.ApplyTemplateCore();
            if (this.isTemplateApplied)
            {
                this.OnTemplateApplied();
            }

            base.OnApplyTemplate();
            // Runs on every template application, so a re-templated presenter takes the parent
            // menu's theme again.
            StyleManager.SetThemeFromParent(this, this.ParentRadialMenu);
        }

        /// <summary>
        /// Resets the theme.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(VisualStatesItemPresenter));
        }

        /// <summary>
        /// Gets the custom arc point.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <param name="center">The center.</param>
        /// <param name="radius">The radius.</param>
        /// <returns>Returns <see cref="Point"/> instance.</returns>
        internal static Point GetArcPoint(double angle, Point center, double radius)
        {
            // Angle is in degrees, counterclockwise from the positive x axis. y is subtracted
            // because screen y grows downward; e.g. 90°, centre (50, 50) and radius 10 give (50,
            // 40).
            double rad = angle * Math.PI / 180.0;
            double x = center.X + (Math.Cos(rad) * radius);
            double y = center.Y - (Math.Sin(rad) * radius);
            return new Point(x, y);
        }


        internal T GetTemplatePartField<T>(string name) where T : DependencyObject
        {
            // Null when the part is missing or of another type.
            T instance = this.GetTemplateChild(name) as T;
            return instance;
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        internal void Update()
        {
            if (this.IsTemplateApplied)
            {
                // Geometry first, then the state for the current hover and selection.
                this.UpdateGeometry();
                this.UpdateVisualState(true);
            }
        }

        /// <summary>
        /// Updates the visual state.
        /// </summary>
        /// <param name="animate">The animate.</param>
        protected internal virtual void UpdateVisualState(bool animate)
        {
            if (!this.CanUpdateVisualState())
            {
                return;
            }

            // May hold two comma-separated names, which SetVisualState applies one by one.
            string state = this.ComposeVisualStateName();
            this.SetVisualState(state, animate);
        }

        /// <summary>
        /// Called when control is initialized.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(VisualStatesItemPresenter));
        }

        /// <summary>
        /// Applies the template.
        /// </summary>
        /// <returns>Returns<see cref="bool"/> instance.</returns>
        protected bool ApplyTemplateCore()
        {
            this.selectedPath = GetTemplatePartField<Path>("PART_SelectedPathElement");
            this.mouseOverPath = GetTemplatePartField<Path>("PART_MouseOverPathElement");
            this.arrowGlyph = GetTemplatePartField<Path>("PART_ArrowElement");
            this.arrowHoverGlyph = GetTemplatePartField<Path>("PART_HoverArrowElement");
            return this.selectedPath != null &&
           this.arrowGlyph != null && this.mouseOverPath != null;
        }

        /// <summary>
        /// Called when template has been apllied.
        /// </summary>
        protected void OnTemplateApplied()
        {
            this.UpdateVisualState(false);
            // Rendering reads Segment's layout slot, so geometry waits until a segment is
            // assigned; Update draws it once called.
            if (this.Segment == null)
            {
                return;
            }

            this.UpdateGeometry();
        }

        /// <summary>
        /// Composes the name of the visual state.
        /// </summary>
        /// <returns>Returns <see cref="string"/> instance.</returns>
        protected string ComposeVisualStateName()
        {
            // Requires Segment and its TargetItem. Hover states are single names, so the
            // Normal/Disabled group keeps its last state while hovered. Otherwise the result is a
            // pair such as "Selected,Disabled".
            if (this.IsMouseOverInternal && this.Segment.TargetItem.IsSelected) { return "SelectedMouseOver"; }
            if (this.IsMouseOverInternal) { return "MouseOver"; }
            if (this.Segment.TargetItem.IsSelected) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Selected{0}{1}",',', this.ComposeVisualStateNameBase()); }
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unselected{0}{1}", ',', this.ComposeVisualStateNameBase());
        }

        /// <summary>
        /// Composes the name of the visual state, independent of the state of ThicknessFactor/ArrowThicknessFactor
        /// </summary>
        /// <returns>Returns <see cref="string"/> instance.</returns>
        protected string ComposeVisualStateNameBase()
        {
            if (!this.IsEnabled)
            {
                return "Disabled";
            }

            return "Normal";
        }

        /// <summary>
        /// Sets the state of the visual.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="animate">The animate.</param>
        protected virtual void SetVisualState(string state, bool animate)
        {
            if (string.IsNullOrEmpty(state))
            {
                return;
            }
            // Each name goes to its own state group. GoToState's result is ignored, so names the
            // template lacks are skipped silently.
            var states = state.Split(new char[] { ',' });
            foreach (string stateName in states)
            {
                VisualStateManager.GoToState(this, stateName, animate);
            }
        }

        /// <summary>
        /// Determines whether this instance [can update visual state].
        /// </summary>
        /// <returns>Returns <see cref="bool"/> instance.</returns>
        protected virtual bool CanUpdateVisualState()
        {
            // Before the template is applied there are no states to go to, and before a segment
            // is assigned there is no item whose state to show.
            return this.isTemplateApplied && this.segment != null;
        }

        /// <summary>
        /// Called when [thickness factor property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The e.</param>
        private static void OnThicknessFactorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualStatesItemPresenter presenter = (VisualStatesItemPresenter)d;
            double newThicknessFactor = (double)e.NewValue;
            double value = newThicknessFactor;

            // Clamped to [0, 1] for rendering; e.g. -0.3 draws as 0. The raw value stays in the
            // property store.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 1)
            {
                value = 1;
            }

            presenter.thicknessFactorCache = value;
            // No-op until the template is applied.
            presenter.UpdateGeometry();
        }

        private static void OnArrowThicknessFactorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualStatesItemPresenter presenter = (VisualStatesItemPresenter)d;
            double newThicknessFactor = (double)e.NewValue;
            double value = newThicknessFactor;

            // Same clamping as ThicknessFactor.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 1)
            {
                value = 1;
            }

            presenter.arrowThicknessFactorCache = value;
            presenter.UpdateGeometry();
        }


        /// <summary>
        /// Triangular pointer: a short arc just outside the segment's outer edge, with its tip on
        /// the segment's mid-angle pointing toward the centre.
        /// </summary>
        private PathGeometry RenderArrow()
        {
            if (this.LayoutSlot == null)
            {
                return null;
            }

            // Copies the segment's angles and uses its outer radius as this slot's inner radius.
            // This slot's OuterRadius is left as is. The other render methods repeat the same
            // copy.
            this.LayoutSlot.StartAngle = this.Segment.LayoutSlot.StartAngle;
            this.LayoutSlot.SweepAngle = this.Segment.LayoutSlot.SweepAngle;
            this.LayoutSlot.InnerRadius = this.Segment.LayoutSlot.OuterRadius;

            // A centre at (R, R) places the circle in a 2R square whose top-left corner is the
            // origin.
            Point center = new Point(this.layoutSlot.InnerRadius, this.layoutSlot.InnerRadius);
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            pathFigure.IsFilled = true;

            // E.g. a sweep of 45° and a factor of 0.2 give 3°, so the base spans 6° around the
            // mid-angle, start + 22.5°.
            double angleStep = this.layoutSlot.SweepAngle * (this.arrowThicknessFactorCache / 3);
            // The base sits 1.1 units outside the edge.
            double innerRadius = this.layoutSlot.InnerRadius + 1.1;

            double a = this.layoutSlot.StartAngle + (this.layoutSlot.SweepAngle / 2) - angleStep;
            // Equals start + sweep/2 + angleStep, mirroring a.
            double b = this.layoutSlot.StartAngle + this.layoutSlot.SweepAngle - (this.layoutSlot.SweepAngle / 2) + angleStep;

            Point startPoint = GetArcPoint(a, center, innerRadius);
            pathFigure.StartPoint = new Point(startPoint.X, startPoint.Y);

            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Size = new Size(innerRadius, innerRadius);
            arcSegment.IsLargeArc = this.layoutSlot.SweepAngle > 180.0;
            arcSegment.SweepDirection = SweepDirection.Counterclockwise;
            Point arcPoint = GetArcPoint(b, center, innerRadius);
            arcSegment.Point = new Point(arcPoint.X, arcPoint.Y);
            pathFigure.Segments.Add(arcSegment);

            LineSegment lineSegment = new LineSegment();

            RadRadialMenu menu = this.segment.TargetItem.Menu;            
            // Tip depth scales with the panel width: rd is 1.32% of it. E.g. a panel 300 wide
            // gives 3.96, so the tip lies 6.336 inside the edge. Requires the item's menu and its
            // panel.
            var rd = menu.RadialMenuPanel.ActualWidth * 0.0132;

            Point linePoint = GetArcPoint((a + b) / 2, center, this.layoutSlot.InnerRadius - rd * 1.6);

            lineSegment.Point = new Point(linePoint.X, linePoint.Y);
            pathFigure.Segments.Add(lineSegment);

            // IsClosed adds the side from the tip back to the start point.
            return new PathGeometry() { Figures = { pathFigure } };
        }

        /// <summary>
        /// Same pointer, but its base lies inside the edge by the band width times ThicknessFactor,
        /// plus 1, so it meets the selected arc.
        /// </summary>
        private PathGeometry RenderSelectedArrow()
        {
            if (this.LayoutSlot == null)
            {
                return null;
            }

            this.LayoutSlot.StartAngle = this.Segment.LayoutSlot.StartAngle;
            this.LayoutSlot.SweepAngle = this.Segment.LayoutSlot.SweepAngle;
            this.LayoutSlot.InnerRadius = this.Segment.LayoutSlot.OuterRadius;

            Point center = new Point(this.layoutSlot.InnerRadius, this.layoutSlot.InnerRadius);
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            pathFigure.IsFilled = true;

            double angleStep = this.layoutSlot.SweepAngle * (this.arrowThicknessFactorCache / 3);
            // E.g. R 100, OuterRadius 130 and factor 0.2 give 100 − 6 + 1 = 95.
            double innerRadius = this.layoutSlot.InnerRadius - (((this.layoutSlot.OuterRadius - this.layoutSlot.InnerRadius)  * thicknessFactorCache)) + 1.0;

            double a = this.layoutSlot.StartAngle + (this.layoutSlot.SweepAngle / 2) - angleStep;
            double b = this.layoutSlot.StartAngle + this.layoutSlot.SweepAngle - (this.layoutSlot.SweepAngle / 2) + angleStep;

            Point startPoint = GetArcPoint(a, center, innerRadius);
            pathFigure.StartPoint = new Point(startPoint.X, startPoint.Y);

            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Size = new Size(innerRadius, innerRadius);
            arcSegment.IsLargeArc = this.layoutSlot.SweepAngle > 180.0;
            arcSegment.SweepDirection = SweepDirection.Counterclockwise;
            Point arcPoint = GetArcPoint(b, center, innerRadius);
            arcSegment.Point = new Point(arcPoint.X, arcPoint.Y);
            pathFigure.Segments.Add(arcSegment);

            LineSegment lineSegment = new LineSegment();
            RadRadialMenu menu = this.segment.TargetItem.Menu; 
            var rd = menu.RadialMenuPanel.ActualWidth * 0.0132;

            // The tip goes 1.9 × rd below the base, deeper than the plain arrow's 1.6.
            Point linePoint = GetArcPoint((a + b) / 2, center, innerRadius - rd * 1.9);

            lineSegment.Point = new Point(linePoint.X, linePoint.Y);
            pathFigure.Segments.Add(lineSegment);

            return new PathGeometry() { Figures = { pathFigure } };
        }

        /// <summary>
        /// Closed ring section: an arc along innerRadius from the start angle to the end angle, a
        /// line out to outerRadius, then an arc back. Selected: a ring from R outward by band ×
        /// factor. Otherwise: from R + 1 inward by band × factor × 1.1, minus 1.
        /// </summary>
        private PathGeometry RenderArc(bool selected)
        {
            if (this.LayoutSlot == null)
            {
                return null;
            }

            this.LayoutSlot.StartAngle = this.Segment.LayoutSlot.StartAngle;
            this.LayoutSlot.SweepAngle = this.Segment.LayoutSlot.SweepAngle;
            this.LayoutSlot.InnerRadius = this.Segment.LayoutSlot.OuterRadius;

            Point center = new Point(this.layoutSlot.InnerRadius, this.layoutSlot.InnerRadius);
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            pathFigure.IsFilled = true;

            double innerRadius = this.layoutSlot.InnerRadius - (((this.layoutSlot.OuterRadius - this.layoutSlot.InnerRadius))) * thicknessFactorCache *1.1 + 1.0;
            double outerRadius = (LayoutSlot.InnerRadius) + 1.0;
            if (selected) 
            {
                // E.g. R 100, OuterRadius 130 and factor 0.2: selected runs from 100 to 106; not
                // selected runs from 94.4 to 101.
                innerRadius = this.layoutSlot.InnerRadius + (((this.layoutSlot.OuterRadius - this.layoutSlot.InnerRadius))) * thicknessFactorCache;
                outerRadius = this.LayoutSlot.InnerRadius;
            }      

            Point startPoint = GetArcPoint(this.layoutSlot.StartAngle, center, innerRadius);
            pathFigure.StartPoint = new Point(startPoint.X, startPoint.Y);

            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Size = new Size(innerRadius, innerRadius);
            // IsLargeArc must be true above 180°, or WPF draws the shorter of the two possible
            // arcs.
            arcSegment.IsLargeArc = this.layoutSlot.SweepAngle > 180.0;
            arcSegment.SweepDirection = SweepDirection.Counterclockwise;
            Point arcPoint = GetArcPoint(this.layoutSlot.StartAngle + this.layoutSlot.SweepAngle, center, innerRadius);
            arcSegment.Point = new Point(arcPoint.X, arcPoint.Y);
            pathFigure.Segments.Add(arcSegment);

            LineSegment lineSegment = new LineSegment();
            Point linePoint = GetArcPoint(this.layoutSlot.StartAngle + this.layoutSlot.SweepAngle, center, outerRadius);
            lineSegment.Point = new Point(linePoint.X, linePoint.Y);
            pathFigure.Segments.Add(lineSegment);

            ArcSegment arcSegment1 = new ArcSegment();
            arcSegment1.Size = new Size(this.layoutSlot.InnerRadius, this.layoutSlot.InnerRadius);
            arcSegment1.IsLargeArc = this.layoutSlot.SweepAngle > 180.0;
            // The return arc runs clockwise so the outline does not cross itself.
            arcSegment1.SweepDirection = SweepDirection.Clockwise;
            Point arcPoint1 = GetArcPoint(this.layoutSlot.StartAngle, center, outerRadius);
            arcSegment1.Point = new Point(arcPoint1.X, arcPoint1.Y);
            pathFigure.Segments.Add(arcSegment1);

            return new PathGeometry() { Figures = { pathFigure } };
        }

        /// <summary>
        /// Updates the geometry.
        /// </summary>
        private void UpdateGeometry()
        {
            // Requires Segment to be set. Each render overwrites LayoutSlot's angles and inner
            // radius, and each path gets new geometry; the hover arrow only when the template has one.
            if (this.IsTemplateApplied)
            {
                this.selectedPath.Data = RenderArc(true);
                this.mouseOverPath.Data = RenderArc(false);
                this.arrowGlyph.Data = RenderArrow();
                if (this.arrowHoverGlyph != null)
                {
                    this.arrowHoverGlyph.Data = RenderSelectedArrow();
                }
            }
        }

    }
}
