using System;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a palette (<see cref="ThemePalette" />) for the <c>Green Theme</c>.
    /// </summary>
    public sealed class GreenPalette : ThemePalette
    {
        /// <summary>
        /// Identifies the <see cref="MouseOverColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MouseOverColorProperty =
            RegisterColor<GreenPalette>("MouseOverColor", 4284913971L);

        /// <summary>
        /// Identifies the <see cref="AccentHighColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AccentHighColorProperty =
            RegisterColor<GreenPalette>("AccentHighColor", 4281037826L);

        /// <summary>
        /// Identifies the <see cref="AccentLowColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AccentLowColorProperty =
             RegisterColor<GreenPalette>("AccentLowColor", 4287019278L);

        /// <summary>
        /// Identifies the <see cref="ValidationColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValidationColorProperty =
             RegisterColor<GreenPalette>("ValidationColor", 4293263360L);

        /// <summary>
        /// Identifies the <see cref="BasicColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BasicColorProperty =
            RegisterColor<GreenPalette>("BasicColor", 4282861383L);

        /// <summary>
        /// Identifies the <see cref="PrimaryColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PrimaryColorProperty =
            RegisterColor<GreenPalette>("PrimaryColor", 4281019438L);

        /// <summary>
        /// Identifies the <see cref="MarkerColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerColorProperty =
            RegisterColor<GreenPalette>("MarkerColor", 4294046193L);

        /// <summary>
        /// Identifies the <see cref="StrongColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrongColorProperty =
             RegisterColor<GreenPalette>("StrongColor", 4284769380L);

        /// <summary>
        /// Identifies the <see cref="AlternativeColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlternativeColorProperty =
            RegisterColor<GreenPalette>("AlternativeColor", 4280098337L);

        /// <summary>
        /// Identifies the <see cref="SelectedColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            RegisterColor<GreenPalette>("SelectedColor", 4294967295L);

        /// <summary>
        /// Identifies the <see cref="HighColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighColorProperty =
            RegisterColor<GreenPalette>("HighColor", 4279440147L);

        /// <summary>
        /// Identifies the <see cref="LowColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LowColorProperty =
            RegisterColor<GreenPalette>("LowColor", 4281611316L);

        /// <summary>
        /// Identifies the <see cref="ComplementaryColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ComplementaryColorProperty =
            RegisterColor<GreenPalette>("ComplementaryColor", 4282664006L);

        /// <summary>
        /// Identifies the <see cref="MainColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MainColorProperty =
            RegisterColor<GreenPalette>("MainColor", 4279966495L);

        /// <summary>
        /// Identifies the <see cref="SemiAccentLowColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SemiAccentLowColorProperty =
             RegisterColor<GreenPalette>("SemiAccentLowColor", 1502001422L);

        /// <summary>
        /// Identifies the <see cref="FixedColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FixedColorProperty =
             RegisterColor<GreenPalette>("FixedColor", 4294967295L);

        /// <summary>
        /// Identifies the <see cref="ReadOnlyBackgroundColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyBackgroundColorProperty =
             RegisterColor<GreenPalette>("ReadOnlyBackgroundColor", 0L);

        /// <summary>
        /// Identifies the <see cref="FontSizeXS"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeXSProperty =
             RegisterDouble<GreenPalette>("FontSizeXS", 10d);

        /// <summary>
        /// Identifies the <see cref="FontSizeS"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeSProperty =
             RegisterDouble<GreenPalette>("FontSizeS", 11d);

        /// <summary>
        /// Identifies the <see cref="FontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty =
             RegisterDouble<GreenPalette>("FontSize", 12d);

        /// <summary>
        /// Identifies the <see cref="FontSizeL"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeLProperty =
             RegisterDouble<GreenPalette>("FontSizeL", 13d);

        /// <summary>
        /// Identifies the <see cref="FontSizeXL"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeXLProperty =
             RegisterDouble<GreenPalette>("FontSizeXL", 14d);

        /// <summary>
        /// Identifies the <see cref="FontFamily"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty =
             RegisterFontFamily<GreenPalette>("FontFamily", "Segoe UI");

        /// <summary>
        /// Identifies the <see cref="CornerRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
             RegisterCornerRadius<GreenPalette>("CornerRadius", 1d, 1d, 1d, 1d);

        /// <summary>
        /// Identifies the <see cref="CornerRadiusTop"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusTopProperty =
             RegisterCornerRadius<GreenPalette>("CornerRadiusTop", 1d, 1d, 0d, 0d);

        /// <summary>
        /// Identifies the <see cref="CornerRadiusBottom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusBottomProperty =
             RegisterCornerRadius<GreenPalette>("CornerRadiusBottom", 0d, 0d, 1d, 1d);

        /// <summary>
        /// Identifies the <see cref="CornerRadiusLeft"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusLeftProperty =
             RegisterCornerRadius<GreenPalette>("CornerRadiusLeft", 1d, 0d, 0d, 1d);

        /// <summary>
        /// Identifies the <see cref="CornerRadiusRight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusRightProperty =
             RegisterCornerRadius<GreenPalette>("CornerRadiusRight", 0d, 1d, 1d, 0d);

        /// <summary>
        /// Identifies the <see cref="DisabledOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisabledOpacityProperty =
             RegisterDouble<GreenPalette>("DisabledOpacity", 0.2d);

        /// <summary>
        /// Identifies the <see cref="ReadOnlyOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyOpacityProperty =
             RegisterDouble<GreenPalette>("ReadOnlyOpacity", 1d);

        /// <summary>
        /// Identifies the IsFreezable attached property.
        /// </summary>
        public static readonly DependencyProperty IsFreezableProperty = DependencyProperty.RegisterAttached("IsFreezable", typeof(bool), typeof(GreenPalette), new PropertyMetadata(false, OnIsFreezablePropertyChanged));

        /// <summary>
        /// Identifies the IsFrozen attached property.
        /// </summary>
        private static readonly DependencyProperty IsFrozenProperty = DependencyProperty.RegisterAttached("IsFrozen", typeof(bool), typeof(GreenPalette), new PropertyMetadata(false, OnIsFrozenChanged));

        /// <summary>
        /// Declares possible color variations.
        /// </summary>
        public enum ColorVariation
        {
            /// <summary>
            /// Variation for dark theme.
            /// </summary>
            Dark,

            /// <summary>
            /// Variation for light theme.
            /// </summary>
            Light,
        }


        /// <summary>
        /// Gets the current instance of <see cref="GreenPalette"/>.
        /// </summary>
        public static GreenPalette Palette
        {
            // Returns the frozen palette, once one exists, on every thread. Until then each thread
            // builds and keeps its own instance lazily.
            get
            {
                // A frozen palette takes precedence, so callers on any thread see the same
                // instance after FreezeOverride has run.
                if (frozenPalette != null)
                {
                    return frozenPalette;
                }
                // Assigns the per-thread field on first access. Later calls on the same thread
                // return that instance.
                return palette ?? (palette = new GreenPalette());
            }
        }


        /// <summary>
        /// Per-thread storage. An instance created on one thread is not seen by another, and each
        /// thread starts with null.
        /// </summary>
        [ThreadStatic]
        private static GreenPalette palette;

        /// <summary>
        /// Per-thread like the palette, so each thread gets its own dictionary filled from that
        /// thread's Palette.
        /// </summary>
        [ThreadStatic]
        private static ResourceDictionary resourceDictionary;
        /// <summary>
        /// Not thread-static. Once set, it is shared by all threads and overrides the per-thread
        /// palette in the Palette getter.
        /// </summary>
        private static GreenPalette frozenPalette;
        /// <summary>
        /// Private, so instances come only from the Palette getter.
        /// </summary>
        private GreenPalette()
        {
        }

        /// <summary>
        /// Loads the specified preset.
        /// </summary>
        /// <param name="preset">The preset to load.</param>
        public static void LoadPreset(ColorVariation preset)
        {
            // Every assignment goes through Palette, so it targets the frozen palette if there is
            // one, otherwise the calling thread's palette. Setting a dependency property to the
            // value it already holds raises no change notification, so only colours that actually
            // change rewrite dictionary entries.
            switch (preset)
            {
                // These values match the defaults registered on the dependency properties. Loading
                // Dark on a fresh palette therefore changes nothing.
                case ColorVariation.Dark:
                    // The preset covers only colours. Font sizes, font family, corner radii and
                    // opacities keep whatever values they currently have.
                    Palette.MouseOverColor = ColorFromLongValue(4284913971L);
                    Palette.AccentHighColor = ColorFromLongValue(4281037826L);
                    Palette.AccentLowColor = ColorFromLongValue(4287019278L);
                    Palette.ValidationColor = ColorFromLongValue(4293263360L);
                    Palette.BasicColor = ColorFromLongValue(4282861383L);
                    Palette.PrimaryColor = ColorFromLongValue(4281019438L);
                    Palette.MarkerColor = ColorFromLongValue(4294046193L);
                    Palette.StrongColor = ColorFromLongValue(4284769380L);
                    Palette.AlternativeColor = ColorFromLongValue(4280098337L);
                    Palette.SelectedColor = ColorFromLongValue(4294967295L);
                    Palette.LowColor = ColorFromLongValue(4281611316L);
                    Palette.HighColor = ColorFromLongValue(4279440147L);
                    Palette.ComplementaryColor = ColorFromLongValue(4282664006L);
                    Palette.MainColor = ColorFromLongValue(4279966495L);
                    Palette.SemiAccentLowColor = ColorFromLongValue(1502001422L);
                    Palette.FixedColor = ColorFromLongValue(4294967295L);
                    Palette.ReadOnlyBackgroundColor = ColorFromLongValue(0L);
                    break;
                // Light is also the fallback. Any value outside the enum, such as a cast integer,
                // loads the Light colours.
                case ColorVariation.Light:
                default:
                    // The same set of colours as the Dark branch. A new colour property has to be
                    // added to both branches, or switching presets leaves it unchanged.
                    Palette.MouseOverColor =  ColorFromLongValue(4287544320L);
                    Palette.AccentHighColor = ColorFromLongValue(4283409696L);
                    Palette.AccentLowColor = ColorFromLongValue(4278223878L);
                    Palette.ValidationColor = ColorFromLongValue(4293263360L);
                    Palette.BasicColor = ColorFromLongValue(4288256409L);
                    Palette.PrimaryColor = ColorFromLongValue(4293454056L);
                    Palette.MarkerColor = ColorFromLongValue(4278190080L);
                    Palette.StrongColor = ColorFromLongValue(4284769380L);
                    Palette.AlternativeColor = ColorFromLongValue(4292927712L);
                    Palette.SelectedColor = ColorFromLongValue(4281677109L);
                    Palette.HighColor = ColorFromLongValue(4293717228L);
                    Palette.LowColor = ColorFromLongValue(4287466893L);
                    Palette.ComplementaryColor = ColorFromLongValue(4291480266L);
                    Palette.MainColor = ColorFromLongValue(4294046193L);
                    Palette.SemiAccentLowColor = ColorFromLongValue(1493206022L);
                    // Same in both presets.
                    Palette.FixedColor = ColorFromLongValue(4294967295L);
                    Palette.ReadOnlyBackgroundColor = ColorFromLongValue(0L);
                    break;
            }
        }

        /// <summary>
        /// Gets or sets the color in the MouseOver element state.
        /// </summary>
        public Color MouseOverColor
        {
            get { return (Color)this.GetValue(MouseOverColorProperty); }
            set { this.SetValue(MouseOverColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color for the elements that are parents of the mouse cursor and are required to be highlighted.
        /// </summary>
        public Color AccentHighColor
        {
            get { return (Color)this.GetValue(AccentHighColorProperty); }
            set { this.SetValue(AccentHighColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the accent color.
        /// </summary>
        public Color AccentLowColor
        {
            get { return (Color)this.GetValue(AccentLowColorProperty); }
            set { this.SetValue(AccentLowColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color from the Validation element state.
        /// </summary>
        public Color ValidationColor
        {
            get { return (Color)this.GetValue(ValidationColorProperty); }
            set { this.SetValue(ValidationColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the classic color for background.
        /// </summary>
        public Color BasicColor
        {
            get { return (Color)this.GetValue(BasicColorProperty); }
            set { this.SetValue(BasicColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the hot track.
        /// </summary>
        public Color LowColor
        {
            get { return (Color)this.GetValue(LowColorProperty); }
            set { this.SetValue(LowColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the primary color.
        /// </summary>
        public Color PrimaryColor
        {
            get { return (Color)this.GetValue(PrimaryColorProperty); }
            set { this.SetValue(PrimaryColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color for the distinguishing connection lines.
        /// </summary>
        public Color MarkerColor
        {
            get { return (Color)this.GetValue(MarkerColorProperty); }
            set { this.SetValue(MarkerColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the strong color.
        /// </summary>
        public Color StrongColor
        {
            get { return (Color)this.GetValue(StrongColorProperty); }
            set { this.SetValue(StrongColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alternative color for the background.
        /// </summary>
        public Color AlternativeColor
        {
            get { return (Color)this.GetValue(AlternativeColorProperty); }
            set { this.SetValue(AlternativeColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color for solid backgrounds, selection and pop-up panels.
        /// </summary>
        public Color SelectedColor
        {
            get { return (Color)this.GetValue(SelectedColorProperty); }
            set { this.SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the ActiveMark and SelectedCell.
        /// </summary>
        public Color HighColor
        {
            get { return (Color)this.GetValue(HighColorProperty); }
            set { this.SetValue(HighColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color for interactive items.
        /// </summary>
        public Color ComplementaryColor
        {
            get { return (Color)this.GetValue(ComplementaryColorProperty); }
            set { this.SetValue(ComplementaryColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the main color.
        /// </summary>
        public Color MainColor
        {
            get { return (Color)this.GetValue(MainColorProperty); }
            set { this.SetValue(MainColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the semi accent low color.
        /// </summary>
        /// <value>The semi accent low color.</value>
        public Color SemiAccentLowColor
        {
            get { return (Color)this.GetValue(SemiAccentLowColorProperty); }
            set { this.SetValue(SemiAccentLowColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the Fixed element.
        /// </summary>
        /// <value>The color of the fixed.</value>
        public Color FixedColor
        {
            get { return (Color)this.GetValue(FixedColorProperty); }
            set { this.SetValue(FixedColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the ReadOnly element.
        /// </summary>
        public Color ReadOnlyBackgroundColor
        {
            get { return (Color)this.GetValue(ReadOnlyBackgroundColorProperty); }
            set { this.SetValue(ReadOnlyBackgroundColorProperty, value); }
        }


        /// <summary>
        /// Gets or sets the XS font size value.
        /// </summary>
        public double FontSizeXS
        {
            get { return (double)this.GetValue(FontSizeXSProperty); }
            set { this.SetValue(FontSizeXSProperty, value); }
        }

        /// <summary>
        /// Gets or sets the S font size value.
        /// </summary>
        public double FontSizeS
        {
            get { return (double)this.GetValue(FontSizeSProperty); }
            set { this.SetValue(FontSizeSProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Default font size value.
        /// </summary>
        public double FontSize
        {
            get { return (double)this.GetValue(FontSizeProperty); }
            set { this.SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the L font size value.
        /// </summary>
        public double FontSizeL
        {
            get { return (double)this.GetValue(FontSizeLProperty); }
            set { this.SetValue(FontSizeLProperty, value); }
        }

        /// <summary>
        /// Gets or sets the XL font size value.
        /// </summary>
        public double FontSizeXL
        {
            get { return (double)this.GetValue(FontSizeXLProperty); }
            set { this.SetValue(FontSizeXLProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default font family.
        /// </summary>
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the corner radius of all four corners.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets a CornerRadius with a value for the top sides and value 0 for the bottom sides.
        /// </summary>
        public CornerRadius CornerRadiusTop
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusTopProperty); }
            set { this.SetValue(CornerRadiusTopProperty, value); }
        }

        /// <summary>
        /// Gets or sets a CornerRadius with a value for the bottom sides and value 0 for the top sides.
        /// </summary>
        public CornerRadius CornerRadiusBottom
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusBottomProperty); }
            set { this.SetValue(CornerRadiusBottomProperty, value); }
        }

        /// <summary>
        /// Gets or sets a CornerRadius with a value for the left sides and value 0 for the right sides.
        /// </summary>
        public CornerRadius CornerRadiusLeft
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusLeftProperty); }
            set { this.SetValue(CornerRadiusLeftProperty, value); }
        }

        /// <summary>
        /// Gets or sets a CornerRadius with a value for the right sides and value 0 for the left sides.
        /// </summary>
        public CornerRadius CornerRadiusRight
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusRightProperty); }
            set { this.SetValue(CornerRadiusRightProperty, value); }
        }


        /// <summary>
        /// Gets or sets the opacity applied to elements in Disabled state.
        /// </summary>
        public double DisabledOpacity
        {
            get { return (double)this.GetValue(DisabledOpacityProperty); }
            set { this.SetValue(DisabledOpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity applied to elements in ReadOnly state.
        /// </summary>
        public double ReadOnlyOpacity
        {
            get { return (double)this.GetValue(ReadOnlyOpacityProperty); }
            set { this.SetValue(ReadOnlyOpacityProperty, value); }
        }


        /// <summary>
        /// Created lazily, once per thread, on first access.
        /// </summary>
        internal static ResourceDictionary ResourceDictionary
        {
            get
            {
                if (resourceDictionary == null)
                {
                    // Assigned before InitializeThemeDictionary runs. That method reads this
                    // property again, and if the field were still null, creation would recurse
                    // without end.
                    resourceDictionary = new ResourceDictionary();
                    InitializeThemeDictionary();
                }
                return resourceDictionary;
            }
        }

        /// <summary>
        /// Keeps one dictionary entry in step with the changed property. Values are read from
        /// Palette rather than from this or e.NewValue, so the entry reflects whichever instance
        /// Palette currently returns. Properties that match no branch are ignored.
        /// </summary>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Brushes
            if (e.Property == MouseOverColorProperty)
            {
                // Each change stores a newly created brush; the existing brush is not modified.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.MouseOverBrush, new SolidColorBrush(Palette.MouseOverColor));
            }
            else if (e.Property == AccentHighColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.AccentHighBrush, new SolidColorBrush(Palette.AccentHighColor));
            }
            else if (e.Property == AccentLowColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.AccentLowBrush, new SolidColorBrush(Palette.AccentLowColor));
            }
            else if (e.Property == ValidationColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            }
            else if (e.Property == BasicColorProperty)
            {
                // BasicColor feeds two entries. The Satisfactory quality brush is derived from it
                // and must be refreshed here, or it keeps the old colour.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.BasicBrush, new SolidColorBrush(Palette.BasicColor));
                // Uses the same TransformAlpha argument as InitializeThemeDictionary. If one
                // changes, the other must change too, or the initial and updated brushes differ.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(TransformAlpha(Palette.BasicColor, 229)));
            }
            else if (e.Property == LowColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.LowBrush, new SolidColorBrush(Palette.LowColor));
            }
            else if (e.Property == PrimaryColorProperty)
            {
                // PrimaryColor also drives the Good quality brush, which uses the colour
                // unchanged.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.PrimaryBrush, new SolidColorBrush(Palette.PrimaryColor));
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.QualityGoodBrush, new SolidColorBrush(Palette.PrimaryColor));
            }
            else if (e.Property == StrongColorProperty)
            {
                // StrongColor also drives the Poor quality brush, derived through TransformAlpha.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.StrongBrush, new SolidColorBrush(Palette.StrongColor));
                // This argument must stay the same as the one in InitializeThemeDictionary.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.QualityPoorBrush, new SolidColorBrush(TransformAlpha(Palette.StrongColor, 204)));
            }
            else if (e.Property == SelectedColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.SelectedBrush, new SolidColorBrush(Palette.SelectedColor));
            }
            else if (e.Property == AlternativeColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.AlternativeBrush, new SolidColorBrush(Palette.AlternativeColor));
            }
            else if (e.Property == HighColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.HighBrush, new SolidColorBrush(Palette.HighColor));
            }
            else if (e.Property == ComplementaryColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ComplementaryBrush, new SolidColorBrush(Palette.ComplementaryColor));
            }
            else if (e.Property == MainColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
            }
            else if (e.Property == MarkerColorProperty)
            {
                // MarkerColor feeds both a brush and DefaultForegroundColor. The second entry
                // holds a Color, not a brush, so anything that reads it must expect a Color.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.MarkerBrush, new SolidColorBrush(Palette.MarkerColor));
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.DefaultForegroundColor, Palette.MarkerColor);
            }
            else if (e.Property == SemiAccentLowColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.SemiAccentLowBrush, new SolidColorBrush(Palette.SemiAccentLowColor));
            }
            else if (e.Property == FixedColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FixedBrush, new SolidColorBrush(Palette.FixedColor));
            }
            else if (e.Property == ReadOnlyBackgroundColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ReadOnlyBackgroundBrush, new SolidColorBrush(Palette.ReadOnlyBackgroundColor));
            }

            // Fonts
            else if (e.Property == FontSizeXSProperty)
            {
                // Non-brush values are stored as they are. Whatever FreezeAndSetResource does with
                // them, the key matches the property name.
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeXS, Palette.FontSizeXS);
            }
            else if (e.Property == FontSizeSProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeS, Palette.FontSizeS);
            }
            else if (e.Property == FontSizeProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSize, Palette.FontSize);
            }
            else if (e.Property == FontSizeLProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeL, Palette.FontSizeL);
            }
            else if (e.Property == FontSizeXLProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeXL, Palette.FontSizeXL);
            }
            else if (e.Property == FontFamilyProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontFamily, Palette.FontFamily);
            }

            // Radius
            else if (e.Property == CornerRadiusProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadius, Palette.CornerRadius);
            }
            else if (e.Property == CornerRadiusTopProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusTop, Palette.CornerRadiusTop);
            }
            else if (e.Property == CornerRadiusBottomProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusBottom, Palette.CornerRadiusBottom);
            }
            else if (e.Property == CornerRadiusLeftProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusLeft, Palette.CornerRadiusLeft);
            }
            else if (e.Property == CornerRadiusRightProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusRight, Palette.CornerRadiusRight);
            }

            // Opacities
            else if (e.Property == DisabledOpacityProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.DisabledOpacity, Palette.DisabledOpacity);
            }
            else if (e.Property == ReadOnlyOpacityProperty)
            {
                FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ReadOnlyOpacity, Palette.ReadOnlyOpacity);
            }
        }

        /// <summary>
        /// Fills every entry once for the calling thread. Each key written by
        /// OnResourcePropertyChanged has to be written here too, or it is missing until the
        /// matching property changes.
        /// </summary>
        private static void InitializeThemeDictionary()
        {
            // Brushes
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.MouseOverBrush, new SolidColorBrush(Palette.MouseOverColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.AccentHighBrush, new SolidColorBrush(Palette.AccentHighColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.AccentLowBrush, new SolidColorBrush(Palette.AccentLowColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.BasicBrush, new SolidColorBrush(Palette.BasicColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.PrimaryBrush, new SolidColorBrush(Palette.PrimaryColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.MarkerBrush, new SolidColorBrush(Palette.MarkerColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.DefaultForegroundColor, Palette.MarkerColor);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.StrongBrush, new SolidColorBrush(Palette.StrongColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.AlternativeBrush, new SolidColorBrush(Palette.AlternativeColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.SelectedBrush, new SolidColorBrush(Palette.SelectedColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.LowBrush, new SolidColorBrush(Palette.LowColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.HighBrush, new SolidColorBrush(Palette.HighColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ComplementaryBrush, new SolidColorBrush(Palette.ComplementaryColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.SemiAccentLowBrush, new SolidColorBrush(Palette.SemiAccentLowColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FixedBrush, new SolidColorBrush(Palette.FixedColor));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ReadOnlyBackgroundBrush, new SolidColorBrush(Palette.ReadOnlyBackgroundColor));

            // Quality Brushes
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.QualityPoorBrush, new SolidColorBrush(TransformAlpha(Palette.StrongColor, 204)));
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(TransformAlpha(Palette.BasicColor, 229)));
            // Good uses PrimaryColor without an alpha change, unlike Poor and Satisfactory.
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.QualityGoodBrush, new SolidColorBrush(Palette.PrimaryColor));

            // Fonts
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeXS, Palette.FontSizeXS);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeS, Palette.FontSizeS);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSize, Palette.FontSize);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeL, Palette.FontSizeL);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontSizeXL, Palette.FontSizeXL);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.FontFamily, Palette.FontFamily);

            // Corner radiuses
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadius, Palette.CornerRadius);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusTop, Palette.CornerRadiusTop);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusBottom, Palette.CornerRadiusBottom);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusLeft, Palette.CornerRadiusLeft);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.CornerRadiusRight, Palette.CornerRadiusRight);

            // Opacities
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.DisabledOpacity, Palette.DisabledOpacity);
            FreezeAndSetResource(ResourceDictionary, GreenResourceKey.ReadOnlyOpacity, Palette.ReadOnlyOpacity);
        }
        
        private static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Passes IsFrozenProperty and the current Palette to the shared handler in the base
            // class.
            OnIsFreezableChanged(d, e, IsFrozenProperty, Palette);
        }
        
        private static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFrozenChanged(d, e);
        }


        /// <summary>
        /// Gets the value indicating whether the element has IsFreezable attached property.
        /// </summary>
        /// <param name="dependencyObject">The element from which to get the property value.</param>
        public static bool GetIsFreezable(DependencyObject dependencyObject)
        {
            // Throws NullReferenceException on a null element; there is no guard.
            return (bool)dependencyObject.GetValue(IsFreezableProperty);
        }

        /// <summary>
        /// Sets the value indicating whether the element has IsFreezable attached property.
        /// </summary>
        /// <param name="dependencyObject">The element to apply the attached property to.</param>
        /// <param name="value">The attached property value.</param>
        public static void SetIsFreezable(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsFreezableProperty, value);
        }

        /// <summary>
        /// Makes this instance the process-wide palette for all threads.
        /// </summary>
        internal override void FreezeOverride()
        {
            // Set before IsFrozenProperty, so the Palette getter already returns this instance
            // when the property-changed callback runs.
            frozenPalette = this;
            // Marks this instance itself as frozen; the property is private and is set only here.
            SetValue(IsFrozenProperty, true);
        }
    }
}
