/*
 * Holds a palette of colors, font sizes, a font family, corner radii and opacities as dependency
 * properties with defaults, and copies each value into a resource dictionary under a matching key.
 * The static Palette getter gives each thread its own instance until FreezeOverride stores one
 * instance in a field shared by all threads; from then on, every thread gets that instance. The
 * ResourceDictionary getter builds the dictionary lazily, once per thread, and
 * InitializeThemeDictionary fills every key from Palette. After that, OnResourcePropertyChanged
 * rewrites only the entry or entries tied to the property that changed. A change to DividerColor
 * first recomputes DividerSolidColor against MainColor and then refreshes the divider brush.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    /// <summary>
    /// The private constructor means the Palette getter is the only way to get an instance. A new
    /// palette value needs four things to stay in step: a registered property, a CLR wrapper, a
    /// branch in OnResourcePropertyChanged and a line in InitializeThemeDictionary. Without the
    /// last two, this class never writes its key on the first build or never rewrites it when the
    /// value changes.
    /// </summary>
    public sealed class MaterialPalette : ThemePalette
    {
        /// <summary>
        /// This is an attached property with a default of false. WPF runs the change callback only
        /// when the effective value changes, so setting false on an object that was never set does
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty IsFreezableProperty = DependencyProperty.RegisterAttached("IsFreezable", typeof(bool), typeof(MaterialPalette), new PropertyMetadata(false, OnIsFreezablePropertyChanged));
        /// <summary>
        /// This property is private, so only this class, or base helpers that are handed the
        /// property object, can set it. FreezeOverride sets it to true after it has stored
        /// frozenPalette.
        /// </summary>
        private static readonly DependencyProperty IsFrozenProperty = DependencyProperty.RegisterAttached("IsFrozen", typeof(bool), typeof(MaterialPalette), new PropertyMetadata(false, ThemePalette.OnIsFrozenChanged));

        /// <summary>
        /// Each base Register helper registers a property on MaterialPalette with the given name
        /// and default. By WPF convention, the name string matches the field minus the Property
        /// suffix and also matches the wrapper, so keep all three the same when renaming.
        /// </summary>
        public static readonly DependencyProperty AccentNormalColorProperty = ThemePalette.RegisterColor<MaterialPalette>("AccentNormalColor", 0xFFFFAB40);
        public static readonly DependencyProperty AccentHoverColorProperty = ThemePalette.RegisterColor<MaterialPalette>("AccentHoverColor", 0xFFFFD180);
        public static readonly DependencyProperty AccentPressedColorProperty = ThemePalette.RegisterColor<MaterialPalette>("AccentPressedColor", 0xFFFF9100);
        /// <summary>
        /// DividerColor is the only property here registered through the master dynamic helper with
        /// its own callback. That callback derives DividerSolidColor, so the default just below is
        /// only a starting value and is overwritten on the first DividerColor change.
        /// </summary>
        public static readonly DependencyProperty DividerColorProperty = ThemePalette.RegisterMasterDynamicColor<MaterialPalette>("DividerColor", 0x1E000000, OnDividerDynamicColorChanged);
        /// <summary>
        /// This default stays in effect until DividerColor changes for the first time. After that,
        /// OnDividerDynamicColorChanged recomputes it.
        /// </summary>
        public static readonly DependencyProperty DividerSolidColorProperty = ThemePalette.RegisterColor<MaterialPalette>("DividerSolidColor", 0xFFE1E1E1);
        public static readonly DependencyProperty IconColorProperty = ThemePalette.RegisterColor<MaterialPalette>("IconColor", 0xFF000000);
        public static readonly DependencyProperty MainColorProperty = ThemePalette.RegisterColor<MaterialPalette>("MainColor", 0xFFFFFFFF);
        public static readonly DependencyProperty MarkerColorProperty = ThemePalette.RegisterColor<MaterialPalette>("MarkerColor", 0xFF000000);
        public static readonly DependencyProperty ValidationColorProperty = ThemePalette.RegisterColor<MaterialPalette>("ValidationColor", 0xFFD50000);
        public static readonly DependencyProperty ComplementaryColorProperty = ThemePalette.RegisterColor<MaterialPalette>("ComplementaryColor", 0xFFE0E0E0);
        public static readonly DependencyProperty AlternativeColorProperty = ThemePalette.RegisterColor<MaterialPalette>("AlternativeColor", 0xFFF5F5F5);
        public static readonly DependencyProperty MarkerInvertedColorProperty = ThemePalette.RegisterColor<MaterialPalette>("MarkerInvertedColor", 0xFFFFFFFF);
        public static readonly DependencyProperty PrimaryColorProperty = ThemePalette.RegisterColor<MaterialPalette>("PrimaryColor", 0xFFFAFAFA);
        public static readonly DependencyProperty PrimaryNormalColorProperty = ThemePalette.RegisterColor<MaterialPalette>("PrimaryNormalColor", 0xFF3F51B5);
        public static readonly DependencyProperty PrimaryFocusColorProperty = ThemePalette.RegisterColor<MaterialPalette>("PrimaryFocusColor", 0xFF9FA8DA);
        public static readonly DependencyProperty PrimaryHoverColorProperty = ThemePalette.RegisterColor<MaterialPalette>("PrimaryHoverColor", 0xFF303F9F);
        public static readonly DependencyProperty PrimaryPressedColorProperty = ThemePalette.RegisterColor<MaterialPalette>("PrimaryPressedColor", 0xFF1A237E);
        public static readonly DependencyProperty RippleColorProperty = ThemePalette.RegisterColor<MaterialPalette>("RippleColor", 0xFFFFFFFF);
        public static readonly DependencyProperty ReadOnlyBackgroundColorProperty = ThemePalette.RegisterColor<MaterialPalette>("ReadOnlyBackgroundColor", 0x00FFFFFF);
        public static readonly DependencyProperty ReadOnlyBorderColorProperty = ThemePalette.RegisterColor<MaterialPalette>("ReadOnlyBorderColor", 0xFFABABAB);

        /// <summary>
        /// These defaults ascend: FontSizeS is 12, FontSize is 14 and FontSizeL is 18. They reach
        /// the dictionary as plain doubles, with no brush wrapping.
        /// </summary>
        public static readonly DependencyProperty FontSizeSProperty = ThemePalette.RegisterDouble<MaterialPalette>("FontSizeS", 12.0);
        public static readonly DependencyProperty FontSizeProperty = ThemePalette.RegisterDouble<MaterialPalette>("FontSize", 14.0);
        public static readonly DependencyProperty FontSizeLProperty = ThemePalette.RegisterDouble<MaterialPalette>("FontSizeL", 18.0);
        /// <summary>
        /// The family name is resolved against the pack URI base, which points at the Themes/Fonts
        /// folder of a referenced assembly. In the WPF "./#Name" form, the part after # picks a
        /// family among the font files in that folder. Renaming that assembly or moving the folder
        /// breaks the lookup.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = ThemePalette.RegisterExternalFontFamily<MaterialPalette>("FontFamily", "./#Roboto", new Uri("pack://application:,,,/Telerik.Windows.Controls.2017.3.1116.1145;component/Themes/Fonts/", UriKind.RelativeOrAbsolute));

        /// <summary>
        /// The four numbers follow the same order in every corner registration. Top (2,2,0,0) and
        /// Bottom (0,0,2,2) are complements of each other, and so are Left (2,0,0,2) and Right
        /// (0,2,2,0). Only the all-round radius goes through the dynamic helper.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = ThemePalette.RegisterDynamicCornerRadius<MaterialPalette>("CornerRadius", 2.0, 2.0, 2.0, 2.0);
        public static readonly DependencyProperty CornerRadiusTopProperty = ThemePalette.RegisterCornerRadius<MaterialPalette>("CornerRadiusTop", 2, 2, 0, 0);
        public static readonly DependencyProperty CornerRadiusBottomProperty = ThemePalette.RegisterCornerRadius<MaterialPalette>("CornerRadiusBottom", 0, 0, 2, 2);
        public static readonly DependencyProperty CornerRadiusLeftProperty = ThemePalette.RegisterCornerRadius<MaterialPalette>("CornerRadiusLeft", 2, 0, 0, 2);
        public static readonly DependencyProperty CornerRadiusRightProperty = ThemePalette.RegisterCornerRadius<MaterialPalette>("CornerRadiusRight", 0, 2, 2, 0);

        /// <summary>
        /// These opacities are published to the dictionary as plain doubles. Nothing in this class
        /// applies them to a brush or a color.
        /// </summary>
        public static readonly DependencyProperty PrimaryOpacityProperty = ThemePalette.RegisterDouble<MaterialPalette>("PrimaryOpacity", 0.87);
        public static readonly DependencyProperty SecondaryOpacityProperty = ThemePalette.RegisterDouble<MaterialPalette>("SecondaryOpacity", 0.54);
        public static readonly DependencyProperty DisabledOpacityProperty = ThemePalette.RegisterDouble<MaterialPalette>("DisabledOpacity", 0.26);
        public static readonly DependencyProperty DividerOpacityProperty = ThemePalette.RegisterDouble<MaterialPalette>("DividerOpacity", 0.38);

        /// <summary>
        /// This passes the private IsFrozenProperty and the current Palette to the base helper.
        /// Reading Palette here may create the calling thread's instance if none is frozen yet.
        /// </summary>
        private static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemePalette.OnIsFreezableChanged(d, e, MaterialPalette.IsFrozenProperty, MaterialPalette.Palette);
        }

        private static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemePalette.OnIsFrozenChanged(d, e);
        }

        /// <summary>
        /// An object that has never been set returns the default, false.
        /// </summary>
        public static bool GetIsFreezable(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(MaterialPalette.IsFreezableProperty);
        }

        /// <summary>
        /// Setting the value that is already in effect raises no change callback, so repeated calls
        /// with true act only once.
        /// </summary>
        public static void SetIsFreezable(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(MaterialPalette.IsFreezableProperty, value);
        }

        /// <summary>
        /// This field is shared by every thread, unlike the per-thread field below. Only
        /// FreezeOverride assigns it, and nothing in this class clears it, so once it is non-null
        /// it takes precedence in Palette for good.
        /// </summary>
        private static MaterialPalette frozenPalette;

        /// <summary>
        /// Because of ThreadStatic, each thread sees its own copy of this field, starting as null,
        /// and the field has no initializer. A DependencyObject belongs to the thread that created
        /// it, so each thread builds and uses its own palette.
        /// </summary>
        [ThreadStatic]
        private static MaterialPalette palette;

        /// <summary>
        /// The field is assigned before IsFrozen is set, so any code run by the IsFrozen change
        /// callback that reads Palette already gets this instance.
        /// </summary>
        internal override void FreezeOverride()
        {
            MaterialPalette.frozenPalette = this;
            this.SetValue(IsFrozenProperty, true);
        }

        /// <summary>
        /// The frozen check comes first, so it wins over any per-thread instance that already
        /// exists. For example, thread A reads Palette and gets its own new instance, and thread B
        /// gets a different one. Once A's instance is frozen, both threads get A's instance.
        /// </summary>
        public static MaterialPalette Palette
        {
            get
            {
                if (MaterialPalette.frozenPalette != null)
                {
                    return MaterialPalette.frozenPalette;
                }

                // The instance is created lazily on the first read on each thread. Later reads on
                // the same thread reuse it until a frozen palette takes over.
                if (MaterialPalette.palette == null)
                {
                    MaterialPalette.palette = new MaterialPalette();
                }

                return MaterialPalette.palette;
            }
        }

        /// <summary>
        /// Instances come only from the Palette getter.
        /// </summary>
        private MaterialPalette()
        {
        }

        /// <summary>
        /// The wrappers go through GetValue and SetValue, so a value set here, in XAML or by a
        /// binding runs the same registered callbacks. The cast expects the stored value to have
        /// the registered type.
        /// </summary>
        public Color AccentNormalColor
        {
            get { return (Color)this.GetValue(AccentNormalColorProperty); }
            set { this.SetValue(AccentNormalColorProperty, value); }
        }

        public Color AccentHoverColor
        {
            get { return (Color)this.GetValue(AccentHoverColorProperty); }
            set { this.SetValue(AccentHoverColorProperty, value); }
        }

        public Color AccentPressedColor
        {
            get { return (Color)this.GetValue(AccentPressedColorProperty); }
            set { this.SetValue(AccentPressedColorProperty, value); }
        }

        /// <summary>
        /// Setting this also overwrites DividerSolidColor through OnDividerDynamicColorChanged. If
        /// both must be set, set DividerColor first, or the solid value will be replaced.
        /// </summary>
        public Color DividerColor
        {
            get { return (Color)this.GetValue(DividerColorProperty); }
            set { this.SetValue(DividerColorProperty, value); }
        }

        /// <summary>
        /// Any later change to DividerColor recomputes and overwrites this value.
        /// </summary>
        public Color DividerSolidColor
        {
            get { return (Color)this.GetValue(DividerSolidColorProperty); }
            set { this.SetValue(DividerSolidColorProperty, value); }
        }

        /// <summary>
        /// Besides IconBrush, this color feeds QualityPoorBrush directly and two more Quality
        /// brushes through TransformAlpha.
        /// </summary>
        public Color IconColor
        {
            get { return (Color)this.GetValue(IconColorProperty); }
            set { this.SetValue(IconColorProperty, value); }
        }

        /// <summary>
        /// MainColor is read as the background when DividerSolidColor is derived. That derivation
        /// runs only on a DividerColor change, so changing MainColor alone leaves DividerSolidColor
        /// as it was.
        /// </summary>
        public Color MainColor
        {
            get { return (Color)this.GetValue(MainColorProperty); }
            set { this.SetValue(MainColorProperty, value); }
        }

        public Color MarkerColor
        {
            get { return (Color)this.GetValue(MarkerColorProperty); }
            set { this.SetValue(MarkerColorProperty, value); }
        }

        public Color ValidationColor
        {
            get { return (Color)this.GetValue(ValidationColorProperty); }
            set { this.SetValue(ValidationColorProperty, value); }
        }

        public Color ComplementaryColor
        {
            get { return (Color)this.GetValue(ComplementaryColorProperty); }
            set { this.SetValue(ComplementaryColorProperty, value); }
        }

        public Color AlternativeColor
        {
            get { return (Color)this.GetValue(AlternativeColorProperty); }
            set { this.SetValue(AlternativeColorProperty, value); }
        }

        public Color MarkerInvertedColor
        {
            get { return (Color)this.GetValue(MarkerInvertedColorProperty); }
            set { this.SetValue(MarkerInvertedColorProperty, value); }
        }

        public Color PrimaryColor
        {
            get { return (Color)this.GetValue(PrimaryColorProperty); }
            set { this.SetValue(PrimaryColorProperty, value); }
        }

        public Color PrimaryNormalColor
        {
            get { return (Color)this.GetValue(PrimaryNormalColorProperty); }
            set { this.SetValue(PrimaryNormalColorProperty, value); }
        }

        public Color PrimaryFocusColor
        {
            get { return (Color)this.GetValue(PrimaryFocusColorProperty); }
            set { this.SetValue(PrimaryFocusColorProperty, value); }
        }

        public Color PrimaryHoverColor
        {
            get { return (Color)this.GetValue(PrimaryHoverColorProperty); }
            set { this.SetValue(PrimaryHoverColorProperty, value); }
        }

        public Color PrimaryPressedColor
        {
            get { return (Color)this.GetValue(PrimaryPressedColorProperty); }
            set { this.SetValue(PrimaryPressedColorProperty, value); }
        }

        public Color RippleColor
        {
            get { return (Color)this.GetValue(RippleColorProperty); }
            set { this.SetValue(RippleColorProperty, value); }
        }

        public Color ReadOnlyBackgroundColor
        {
            get { return (Color)this.GetValue(ReadOnlyBackgroundColorProperty); }
            set { this.SetValue(ReadOnlyBackgroundColorProperty, value); }
        }

        public Color ReadOnlyBorderColor
        {
            get { return (Color)this.GetValue(ReadOnlyBorderColorProperty); }
            set { this.SetValue(ReadOnlyBorderColorProperty, value); }
        }

        public double FontSizeS
        {
            get { return (double)this.GetValue(FontSizeSProperty); }
            set { this.SetValue(FontSizeSProperty, value); }
        }

        public double FontSize
        {
            get { return (double)this.GetValue(FontSizeProperty); }
            set { this.SetValue(FontSizeProperty, value); }
        }

        public double FontSizeL
        {
            get { return (double)this.GetValue(FontSizeLProperty); }
            set { this.SetValue(FontSizeLProperty, value); }
        }

        /// <summary>
        /// The default family comes from the external font registration above.
        /// </summary>
        public FontFamily FontFamily
        {
            get { return (FontFamily)this.GetValue(FontFamilyProperty); }
            set { this.SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Unlike the four side-specific radii, this property is registered through the dynamic
        /// corner radius helper.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        public CornerRadius CornerRadiusTop
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusTopProperty); }
            set { this.SetValue(CornerRadiusTopProperty, value); }
        }

        public CornerRadius CornerRadiusBottom
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusBottomProperty); }
            set { this.SetValue(CornerRadiusBottomProperty, value); }
        }

        public CornerRadius CornerRadiusLeft
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusLeftProperty); }
            set { this.SetValue(CornerRadiusLeftProperty, value); }
        }

        public CornerRadius CornerRadiusRight
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusRightProperty); }
            set { this.SetValue(CornerRadiusRightProperty, value); }
        }

        public double PrimaryOpacity
        {
            get { return (double)this.GetValue(PrimaryOpacityProperty); }
            set { this.SetValue(PrimaryOpacityProperty, value); }
        }

        public double SecondaryOpacity
        {
            get { return (double)this.GetValue(SecondaryOpacityProperty); }
            set { this.SetValue(SecondaryOpacityProperty, value); }
        }

        public double DisabledOpacity
        {
            get { return (double)this.GetValue(DisabledOpacityProperty); }
            set { this.SetValue(DisabledOpacityProperty, value); }
        }

        public double DividerOpacity
        {
            get { return (double)this.GetValue(DividerOpacityProperty); }
            set { this.SetValue(DividerOpacityProperty, value); }
        }

        /// <summary>
        /// This is the change callback for DividerColor only. It updates the derived solid color
        /// first and then the divider brush entry.
        /// </summary>
        private static void OnDividerDynamicColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as cast and null check skip the derivation for any object that is not a
            // MaterialPalette.
            MaterialPalette materialPalette = d as MaterialPalette;
            if (materialPalette != null)
            {
                // The background is read from MainColor as it is at the time of the change.
                Color backgroundColor = materialPalette.MainColor;
                // The new divider color comes from the event args, not from the property, so it is
                // the value being applied.
                Color dividerColor = (Color)e.NewValue;
                // The opaque result comes from the base helper, using the new divider color and
                // the current main color. Assigning it goes through the DividerSolidColor wrapper.
                materialPalette.DividerSolidColor = ThemePalette.RgbFromArgbAndBackgroundColor(dividerColor, backgroundColor);
            }

            // This broader cast sends the change through the virtual OnResourcePropertyChanged for
            // any ThemePalette. For this class, that runs the override below, which takes the
            // DividerColor branch and rewrites DividerBrush.
            ThemePalette themePalette = d as ThemePalette;
            if (themePalette != null)
            {
                themePalette.OnResourcePropertyChanged(e);
            }
        }

        /// <summary>
        /// This is a per-thread dictionary that parallels the per-thread palette field. Each thread
        /// fills its own dictionary from whatever Palette returns on that thread.
        /// </summary>
        [ThreadStatic]
        private static ResourceDictionary resourceDictionary;

        /// <summary>
        /// This getter is internal and builds the dictionary on the first read on each thread.
        /// </summary>
        internal static ResourceDictionary ResourceDictionary
        {
            get
            {
                if (MaterialPalette.resourceDictionary == null)
                {
                    // The field is assigned before InitializeThemeDictionary runs, and that method
                    // reads ResourceDictionary for every entry. If the assignment came afterwards,
                    // each of those reads would see null and start building again without end.
                    MaterialPalette.resourceDictionary = new ResourceDictionary();
                    InitializeThemeDictionary();
                }

                return MaterialPalette.resourceDictionary;
            }
        }

        /// <summary>
        /// The override tests e.Property against each registered property in turn, and the matching
        /// branch writes its key or keys and returns. Values are read through the static Palette,
        /// not through this instance, so an entry reflects whichever instance Palette returns on
        /// the current thread. Each call builds a new SolidColorBrush; it does not change an
        /// existing one.
        /// </summary>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == AccentNormalColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AccentNormalBrush, new SolidColorBrush(Palette.AccentNormalColor));
            }
            if (e.Property == AccentHoverColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AccentHoverBrush, new SolidColorBrush(Palette.AccentHoverColor));
                return;
            }
            if (e.Property == AccentPressedColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AccentPressedBrush, new SolidColorBrush(Palette.AccentPressedColor));
                return;
            }
            // This branch is also reached from OnDividerDynamicColorChanged, after
            // DividerSolidColor has been recomputed.
            if (e.Property == DividerColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DividerBrush, new SolidColorBrush(Palette.DividerColor));
                return;
            }
            if (e.Property == DividerSolidColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DividerSolidBrush, new SolidColorBrush(Palette.DividerSolidColor));
                return;
            }
            // One color change rewrites four entries. Icon and QualityPoor get the color itself,
            // while QualitySatisfactory and QualityGood get TransformAlpha results with 191 and
            // 127. The three Quality keys have no properties of their own, so this branch and the
            // matching lines in InitializeThemeDictionary are the only places this class writes
            // them.
            if (e.Property == IconColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.IconBrush, new SolidColorBrush(Palette.IconColor));
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.QualityPoorBrush, new SolidColorBrush(Palette.IconColor));
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(ThemePalette.TransformAlpha(Palette.IconColor, 191)));
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.QualityGoodBrush, new SolidColorBrush(ThemePalette.TransformAlpha(Palette.IconColor, 127)));
                return;
            }
            // Only MainBrush is rewritten here. DividerSolidColor, which uses MainColor as its
            // background, is left unchanged.
            if (e.Property == MainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
                return;
            }
            if (e.Property == MarkerColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.MarkerBrush, new SolidColorBrush(Palette.MarkerColor));
                return;
            }
            if (e.Property == ValidationColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
                return;
            }
            if (e.Property == ComplementaryColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ComplementaryBrush, new SolidColorBrush(Palette.ComplementaryColor));
                return;
            }
            if (e.Property == AlternativeColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AlternativeBrush, new SolidColorBrush(Palette.AlternativeColor));
                return;
            }
            if (e.Property == MarkerInvertedColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.MarkerInvertedBrush, new SolidColorBrush(Palette.MarkerInvertedColor));
                return;
            }
            if (e.Property == PrimaryColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryBrush, new SolidColorBrush(Palette.PrimaryColor));
                return;
            }
            if (e.Property == PrimaryNormalColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryNormalBrush, new SolidColorBrush(Palette.PrimaryNormalColor));
                return;
            }
            if (e.Property == PrimaryFocusColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryFocusBrush, new SolidColorBrush(Palette.PrimaryFocusColor));
                return;
            }
            if (e.Property == PrimaryHoverColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryHoverBrush, new SolidColorBrush(Palette.PrimaryHoverColor));
                return;
            }
            if (e.Property == PrimaryPressedColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryPressedBrush, new SolidColorBrush(Palette.PrimaryPressedColor));
                return;
            }
            if (e.Property == RippleColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.RippleBrush, new SolidColorBrush(Palette.RippleColor));
                return;
            }
            if (e.Property == ReadOnlyBackgroundColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ReadOnlyBackgroundBrush, new SolidColorBrush(Palette.ReadOnlyBackgroundColor));
                return;
            }
            if (e.Property == ReadOnlyBorderColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ReadOnlyBorderBrush, new SolidColorBrush(Palette.ReadOnlyBorderColor));
                return;
            }
            // From here on, the values are not colors, so doubles, the FontFamily and the
            // CornerRadius structs are stored directly rather than wrapped in a brush.
            if (e.Property == FontSizeSProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontSizeS, Palette.FontSizeS);
                return;
            }
            if (e.Property == FontSizeProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontSize, Palette.FontSize);
                return;
            }
            if (e.Property == FontSizeLProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontSizeL, Palette.FontSizeL);
                return;
            }
            // The FontFamily object is stored as it is, so the entry is the same instance that
            // Palette holds.
            if (e.Property == FontFamilyProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontFamily, Palette.FontFamily);
                return;
            }
            // Each corner radius property has its own key, so changing CornerRadius does not touch
            // the Top, Bottom, Left or Right entries.
            if (e.Property == CornerRadiusProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadius, Palette.CornerRadius);
                return;
            }
            if (e.Property == CornerRadiusTopProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusTop, Palette.CornerRadiusTop);
                return;
            }
            if (e.Property == CornerRadiusBottomProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusBottom, Palette.CornerRadiusBottom);
                return;
            }
            if (e.Property == CornerRadiusLeftProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusLeft, Palette.CornerRadiusLeft);
                return;
            }
            if (e.Property == CornerRadiusRightProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusRight, Palette.CornerRadiusRight);
                return;
            }
            // The four opacity branches publish raw doubles, which consumers read from the
            // dictionary.
            if (e.Property == PrimaryOpacityProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryOpacity, Palette.PrimaryOpacity);
                return;
            }
            if (e.Property == SecondaryOpacityProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.SecondaryOpacity, Palette.SecondaryOpacity);
                return;
            }
            if (e.Property == DisabledOpacityProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DisabledOpacity, Palette.DisabledOpacity);
                return;
            }
            // This is the last test. A property that matches none of the branches leaves the
            // dictionary unchanged.
            if (e.Property == DividerOpacityProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DividerOpacity, Palette.DividerOpacity);
            }
        }

        /// <summary>
        /// This writes every key once from the current Palette. It is called only from the
        /// ResourceDictionary getter, after that getter has assigned the field. The first Palette
        /// read creates the thread's instance if none is frozen. Each key is independent, so the
        /// order of the writes does not matter.
        /// </summary>
        private static void InitializeThemeDictionary()
        {
            // A new brush is built for each color, as in OnResourcePropertyChanged. Later changes
            // replace these entries rather than changing these brushes.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AccentNormalBrush, new SolidColorBrush(Palette.AccentNormalColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AccentHoverBrush, new SolidColorBrush(Palette.AccentHoverColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AccentPressedBrush, new SolidColorBrush(Palette.AccentPressedColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DividerBrush, new SolidColorBrush(Palette.DividerColor));
            // This writes the DividerSolidColor value at build time, which is its registered
            // default if DividerColor has not yet changed.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DividerSolidBrush, new SolidColorBrush(Palette.DividerSolidColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.IconBrush, new SolidColorBrush(Palette.IconColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.MarkerBrush, new SolidColorBrush(Palette.MarkerColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ComplementaryBrush, new SolidColorBrush(Palette.ComplementaryColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.AlternativeBrush, new SolidColorBrush(Palette.AlternativeColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.MarkerInvertedBrush, new SolidColorBrush(Palette.MarkerInvertedColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryBrush, new SolidColorBrush(Palette.PrimaryColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryNormalBrush, new SolidColorBrush(Palette.PrimaryNormalColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryFocusBrush, new SolidColorBrush(Palette.PrimaryFocusColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryHoverBrush, new SolidColorBrush(Palette.PrimaryHoverColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryPressedBrush, new SolidColorBrush(Palette.PrimaryPressedColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.RippleBrush, new SolidColorBrush(Palette.RippleColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ReadOnlyBackgroundBrush, new SolidColorBrush(Palette.ReadOnlyBackgroundColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.ReadOnlyBorderBrush, new SolidColorBrush(Palette.ReadOnlyBorderColor));
            // The three Quality entries use the same derivation from IconColor as the IconColor
            // branch in OnResourcePropertyChanged. A change to one place must be made in the other
            // too.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.QualityPoorBrush, new SolidColorBrush(Palette.IconColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(ThemePalette.TransformAlpha(Palette.IconColor, 191)));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.QualityGoodBrush, new SolidColorBrush(ThemePalette.TransformAlpha(Palette.IconColor, 127)));
            // On a fresh palette, these three entries hold 12, 14 and 18.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontSizeS, Palette.FontSizeS);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontSize, Palette.FontSize);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontSizeL, Palette.FontSizeL);
            // On a fresh palette, this holds the registered external font family.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.FontFamily, Palette.FontFamily);
            // On a fresh palette, CornerRadius is 2 on all four corners, and each side-specific
            // entry has two corners at 2 and two at 0.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadius, Palette.CornerRadius);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusTop, Palette.CornerRadiusTop);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusBottom, Palette.CornerRadiusBottom);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusLeft, Palette.CornerRadiusLeft);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.CornerRadiusRight, Palette.CornerRadiusRight);
            // On a fresh palette, the four opacity entries hold 0.87, 0.54, 0.26 and 0.38.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.PrimaryOpacity, Palette.PrimaryOpacity);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.SecondaryOpacity, Palette.SecondaryOpacity);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DisabledOpacity, Palette.DisabledOpacity);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, MaterialResourceKey.DividerOpacity, Palette.DividerOpacity);
        }
    }
}
