namespace Telerik.Windows.Controls.HeatMap
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Provides options that control how <see cref="HeatMap.RadHeatMap"/> tooltips behave.
    /// </summary>
    public class HeatMapToolTipSettings : InheritanceContextPropagator
    {
        /// <summary>
        /// Identifies the <see cref="ToolTipTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipTemplateProperty =
            DependencyProperty.Register("ToolTipTemplate", typeof(DataTemplate), typeof(HeatMapToolTipSettings), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ShowDuration"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowDurationProperty =
            DependencyProperty.Register("ShowDuration", typeof(int), typeof(HeatMapToolTipSettings), new PropertyMetadata(5000));

        /// <summary>
        /// Identifies the <see cref="InitialShowDelay"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InitialShowDelayProperty =
            DependencyPropertyExtensions.Register(
            "InitialShowDelay",
            typeof(int),
            typeof(HeatMapToolTipSettings),
            new FrameworkPropertyMetadata(400, null, HeatMapToolTipSettings.CoerceToNonNegative));

        /// <summary>
        /// Identifies the <see cref="Placement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyPropertyExtensions.Register("Placement", typeof(PlacementMode), typeof(HeatMapToolTipSettings), new FrameworkPropertyMetadata(PlacementMode.Mouse, null));

        /// <summary>
        /// Identifies the <see cref="PlacementRectangle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlacementRectangleProperty =
            DependencyPropertyExtensions.Register("PlacementRectangle", typeof(Rect), typeof(HeatMapToolTipSettings), new FrameworkPropertyMetadata(Rect.Empty, null));

        /// <summary>
        /// Identifies the <see cref="PlacementTarget"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyPropertyExtensions.Register("PlacementTarget", typeof(UIElement), typeof(HeatMapToolTipSettings), new FrameworkPropertyMetadata(null, null));

        /// <summary>
        /// Identifies the <see cref="HorizontalOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyPropertyExtensions.Register("HorizontalOffset", typeof(double), typeof(HeatMapToolTipSettings), new FrameworkPropertyMetadata(0.0, null));

        /// <summary>
        /// Identifies the <see cref="VerticalOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyPropertyExtensions.Register("VerticalOffset", typeof(double), typeof(HeatMapToolTipSettings), new FrameworkPropertyMetadata(0.0, null));

        /// <summary>
        /// Identifies the <see cref="ToolTipFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipFormatProperty =
            DependencyPropertyExtensions.Register("ToolTipFormat", typeof(string), typeof(HeatMapToolTipSettings), new FrameworkPropertyMetadata(null, null));

        /// <summary>
        /// These names match the strings passed to Register above. Keep each pair identical when a
        /// property is renamed, since lookups by name depend on them.
        /// </summary>
        internal const string ToolTipTemplatePropertyName = "ToolTipTemplate";
        internal const string PlacementPropertyName = "Placement";
        internal const string PlacementRectanglePropertyName = "PlacementRectangle";
        internal const string PlacementTargetPropertyName = "PlacementTarget";
        internal const string HorizontalOffsetPropertyName = "HorizontalOffset";
        internal const string VerticalOffsetPropertyName = "VerticalOffset";
        internal const string ToolTipFormatPropertyName = "ToolTipFormat";

        /// <summary>
        /// These repeat the metadata defaults of ShowDurationProperty (5000) and
        /// InitialShowDelayProperty (400). Change both places together or they drift apart.
        /// </summary>
        private static int defaultShowDuration = 5000;
        private static int defaultInitialShowDelay = 400;

        /// <summary>
        /// Gets or sets the tool tip template.
        /// </summary>
        [Description("Gets or sets the tool tip template.")]
        public DataTemplate ToolTipTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ToolTipTemplateProperty);
            }
            set
            {
                this.SetValue(ToolTipTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines how long should the tooltip stay visible before disappearing.
        /// </summary>
        [Description("Gets or sets a value that determines how long should the tooltip stay visible before disappearing.")]
        public int ShowDuration
        {
            get
            {
                return (int)this.GetValue(ShowDurationProperty);
            }
            set
            {
                this.SetValue(ShowDurationProperty, value);
            }
        }        

        /// <summary>
        /// Gets or sets the length of time before a tooltip opens.
        /// </summary>
        [Description("Gets or sets the length of time before a tooltip opens.")]
        public int InitialShowDelay
        {
            get
            {
                return (int)this.GetValue(InitialShowDelayProperty);
            }
            set
            {
                this.SetValue(InitialShowDelayProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the orientation of the tooltip when it opens, and specifies how the tooltip behaves when it overlaps screen boundaries.
        /// </summary>
        [Description("Gets or sets the orientation of the tooltip when it opens, and specifies how the tooltip behaves when it overlaps screen boundaries.")]
        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)this.GetValue(PlacementProperty);
            }
            set
            {
                this.SetValue(PlacementProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the rectangular area relative to which the tooltip is positioned.
        /// </summary>
        [Description("Gets or sets the rectangular area relative to which the tooltip is positioned.")]
        public Rect PlacementRectangle
        {
            get
            {
                return (Rect)this.GetValue(PlacementRectangleProperty);
            }
            set
            {
                this.SetValue(PlacementRectangleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the object relative to which the tooltip is positioned.
        /// </summary>
        [Description("Gets or sets the object relative to which the tooltip is positioned.")]
        public UIElement PlacementTarget
        {
            get
            {
                return (UIElement)this.GetValue(PlacementTargetProperty);
            }
            set
            {
                this.SetValue(PlacementTargetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the offset from the left of the area that is specified for the tooltip 
        /// by the PlacementRectangle and PlacementTarget properties.
        /// </summary>
        [Description("Gets or sets the offset from the left of the area that is specified for the tooltip" + /* separation */ 
            " by the PlacementRectangle and PlacementTarget properties.")]
        public double HorizontalOffset
        {
            get
            {
                return (double)this.GetValue(HorizontalOffsetProperty);
            }
            set
            {
                this.SetValue(HorizontalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the distance from the top of the area that is specified for the tooltip 
        /// by the PlacementRectangle and PlacementTarget properties.
        /// </summary>
        [Description("Gets or sets the distance from the top of the area that is specified for the tooltip" +  /* separation */
            " by the PlacementRectangle and PlacementTarget properties.")]
        public double VerticalOffset
        {
            get
            {
                return (double)this.GetValue(VerticalOffsetProperty);
            }
            set
            {
                this.SetValue(VerticalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the tool tip format string.
        /// </summary>
        [Description("Gets or sets the tool tip format string.")]
        public string ToolTipFormat
        {
            get
            {
                return (string)this.GetValue(ToolTipFormatProperty);
            }
            set
            {
                this.SetValue(ToolTipFormatProperty, value);
            }
        }

        /// <summary>
        /// This reports the registered default, not the value set on any instance.
        /// </summary>
        internal static int DefaultShowDuration
        {
            get
            {
                return defaultShowDuration;
            }
        }

        internal static int DefaultInitialShowDelay
        {
            get
            {
                return defaultInitialShowDelay;
            }
        }

        /// <summary>
        /// Coerce callback for InitialShowDelay. A negative value is clamped to zero, so -50 is
        /// stored as 0 and 250 stays 250. The double branch only runs when a boxed double comes in.
        /// Any other type throws InvalidCastException.
        /// </summary>
        private static object CoerceToNonNegative(DependencyObject element, object baseValue)
        {
            if (baseValue is int)
            {
                int val = (int)baseValue;
                // Math.Max returns an int here. The boxed result keeps the property's registered
                // type, so the cast in the getter succeeds.
                int res = Math.Max(0, val);

                return res;
            }
            else
            {
                double val = (double)baseValue;
                double res = Math.Max(0, val);

                return res;
            }
        }
    }
}
