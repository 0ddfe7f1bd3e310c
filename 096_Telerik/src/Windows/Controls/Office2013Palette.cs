/*
 * Holds the Office 2013 theme's colors, font sizes and font family as dependency properties on a
 * shared palette instance, and mirrors each of them into a resource dictionary as brushes and
 * plain values. The Palette property hands out one lazily created instance per thread until
 * FreezeOverride runs; after that every thread gets the frozen instance. The ResourceDictionary
 * property builds a per-thread dictionary on first read by copying every current palette value,
 * and OnResourcePropertyChanged replaces the one entry that matches a changed property. LoadPreset
 * writes one of three fixed color sets into Palette, and Office2013ResourceDictionary merges this
 * dictionary into itself.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// An implementation of the ThemePalette for Office 2013 theme
    /// </summary>
    public sealed class Office2013Palette : ThemePalette
    {
        #region IsFreezablePalette

        /// <summary>
        /// Gets an IsFreezable value.
        /// An IsFreezable is attached property, indicating that the attached dependency object can freeze its palette color properties.
        /// </summary>
        /// <param name="dependencyObject">The dependency object that gets the attached property.</param>
        /// <returns>
        /// Whether the palette is freezeable.
        /// </returns>
        public static bool GetIsFreezable(DependencyObject dependencyObject)
        {
            // Reads the attached value from the given object; when nothing has been set there, the
            // default of false from the registration metadata comes back.
            return (bool)dependencyObject.GetValue(IsFreezableProperty);
        }

        /// <summary>
        /// Sets an IsFreezable value.
        /// An IsFreezable is attached property, indicating that the attached dependency object can freeze its palette color properties.
        /// </summary>
        /// <param name="dependencyObject">The dependency object that sets the attached property.</param>
        /// <param name="value">The palette ability to freeze.</param>
        public static void SetIsFreezable(DependencyObject dependencyObject, bool value)
        {
            // Storing a value that differs from the current one makes the dependency property
            // system run OnIsFreezablePropertyChanged for this object; storing the same value
            // again runs nothing.
            dependencyObject.SetValue(IsFreezableProperty, value);
        }

        /// <summary>
        /// Change callback named in IsFreezableProperty's metadata. It hands the change to the base
        /// class handler together with the private IsFrozen property and the current Palette
        /// instance.
        /// </summary>
        private static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Palette is evaluated at the moment of the change, so it is the frozen instance if
            // FreezeOverride has already run, and otherwise the calling thread's own instance.
            OnIsFreezableChanged(d, e, IsFrozenProperty, Palette);
        }

        #endregion

        #region IsFrozenPalette

        /// <summary>
        /// Change callback named in the private IsFrozen property's metadata; it only forwards to
        /// the base class handler, which here receives no palette argument.
        /// </summary>
        private static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFrozenChanged(d, e);
        }

        #endregion

        #region FreezePaletteColors

        /// <summary>
        /// Makes this instance the one that Palette returns on every thread, then marks it frozen
        /// through the private IsFrozen property.
        /// </summary>
        internal override void FreezeOverride()
        {
            // The shared field is assigned before IsFrozen is set, so anything run synchronously
            // by that property change already sees this instance through Palette. From here on the
            // per-thread instances are no longer handed out, though any already created still
            // exist.
            frozenPalette = this;

            // Setting true on an instance that is not yet frozen raises OnIsFrozenPropertyChanged;
            // calling this again on the same instance stores an unchanged value and raises
            // nothing.
            this.SetValue(IsFrozenProperty, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shared by all threads, unlike the two fields below. Once non-null it takes priority over
        /// the per-thread instance in Palette, and nothing in this class sets it back to null.
        /// </summary>
        private static Office2013Palette frozenPalette;
        /// <summary>
        /// ThreadStatic: each thread sees its own copy of this field, starting at null, so each
        /// thread that reads Palette before a freeze gets a separate instance. An initializer here
        /// would only run for the first thread, so creation is left to the getter.
        /// </summary>
        [ThreadStatic]
        private static Office2013Palette palette;
        /// <summary>
        /// Also per thread, so every thread that reads ResourceDictionary builds and fills its own
        /// dictionary; those dictionaries are filled from Palette, which after a freeze is the same
        /// instance for all threads.
        /// </summary>
        [ThreadStatic]
        private static ResourceDictionary resourceDictionary;

        /// <summary>
        /// Gets the Palette.
        /// </summary>
        /// <value>The Palette.</value>
        public static Office2013Palette Palette
        {
            get
            {
                // The frozen instance wins: if thread A froze its instance, thread B reading
                // Palette afterwards gets A's instance, even if B had already created its own.
                if (frozenPalette != null)
                {
                    return frozenPalette;
                }
                // Creates the calling thread's instance on its first read and caches it in the
                // thread-static field; this is the only place in the class that calls the private
                // constructor.
                return palette ?? (palette = new Office2013Palette());
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Private, so instances come only from the Palette getter or from outside code that cannot
        /// reach it.
        /// </summary>
        private Office2013Palette()
        {
        }
        #endregion

        #region ColorPresets

        /// <summary>
        /// A list of available color variation presets.
        /// </summary>
        public enum ColorVariation
        {
            /// <summary>
            /// Dark gray color variation option.
            /// </summary>
            DarkGray,

            /// <summary>
            /// Light gray color variation option.
            /// </summary>
            LightGray,

            /// <summary>
            /// White color variation option.
            /// </summary>
            White
        }

        /// <summary>
        /// LoadPresent method that sets the corresponding color based on the provided parameter.
        /// </summary>
        /// <param name="preset">The preset.</param>
        public static void LoadPreset(ColorVariation preset)
        {
            // Each case writes all eighteen color properties through Palette, so the preset lands
            // on the frozen instance if there is one and otherwise on the calling thread's
            // instance. Font sizes and the font family are left as they are.
            switch (preset)
            {
                // DarkGray differs from the values passed to RegisterColor in six properties:
                // AccentColor, LowLightColor, LowDarkColor, HighLightColor, EffectLowColor and
                // EffectHighColor; the other twelve receive the same numbers as at registration.
                case ColorVariation.DarkGray:
                    Palette.AccentColor = ThemePalette.ColorFromLongValue(4282664004L);
                    Palette.AccentMainColor = ThemePalette.ColorFromLongValue(4278219462L);
                    Palette.BasicColor = ThemePalette.ColorFromLongValue(4294835709L);
                    Palette.StrongColor = ThemePalette.ColorFromLongValue(4285953654L);
                    Palette.MainColor = ThemePalette.ColorFromLongValue(4294967295L);
                    Palette.InvertedColor = ThemePalette.ColorFromLongValue(4278190080L);
                    Palette.ValidationColor = ThemePalette.ColorFromLongValue(4294901760L);
                    Palette.LowLightMainColor = ThemePalette.ColorFromLongValue(4294046193L);
                    Palette.LowLightColor = ThemePalette.ColorFromLongValue(4293256677L);
                    Palette.LowDarkColor = ThemePalette.ColorFromLongValue(4294177779L);
                    Palette.MediumLightColor = ThemePalette.ColorFromLongValue(4292993505L);
                    Palette.MediumDarkColor = ThemePalette.ColorFromLongValue(4291217094L);
                    // In this preset HighLightColor and HighDarkColor receive the same value.
                    Palette.HighLightColor = ThemePalette.ColorFromLongValue(4289440683L);
                    Palette.HighDarkColor = ThemePalette.ColorFromLongValue(4289440683L);
                    // EffectLowColor gets the same value as AccentMainColor here, and
                    // EffectHighColor the same value as EffectAccentHighColor.
                    Palette.EffectLowColor = ThemePalette.ColorFromLongValue(4278219462L);
                    Palette.EffectHighColor = ThemePalette.ColorFromLongValue(2147513030L);
                    Palette.EffectAccentLowColor = ThemePalette.ColorFromLongValue(855667398L);
                    Palette.EffectAccentHighColor = ThemePalette.ColorFromLongValue(2147513030L);
                    break;
                // LightGray keeps the registration values for AccentColor and all four effect
                // colors, and differs from them only in LowLightColor, LowDarkColor and
                // HighLightColor.
                case ColorVariation.LightGray:
                    Palette.AccentColor = ThemePalette.ColorFromLongValue(4278219462L);
                    Palette.AccentMainColor = ThemePalette.ColorFromLongValue(4278219462L);
                    Palette.BasicColor = ThemePalette.ColorFromLongValue(4294835709L);
                    Palette.StrongColor = ThemePalette.ColorFromLongValue(4285953654L);
                    Palette.MainColor = ThemePalette.ColorFromLongValue(4294967295L);
                    Palette.InvertedColor = ThemePalette.ColorFromLongValue(4278190080L);
                    Palette.ValidationColor = ThemePalette.ColorFromLongValue(4294901760L);
                    Palette.LowLightMainColor = ThemePalette.ColorFromLongValue(4294046193L);
                    // LowLightColor receives the same value as LowLightMainColor in this preset.
                    Palette.LowLightColor = ThemePalette.ColorFromLongValue(4294046193L);
                    Palette.LowDarkColor = ThemePalette.ColorFromLongValue(4294638330L);
                    Palette.MediumLightColor = ThemePalette.ColorFromLongValue(4292993505L);
                    Palette.MediumDarkColor = ThemePalette.ColorFromLongValue(4291217094L);
                    // HighLightColor receives the same value as MediumDarkColor in this preset.
                    Palette.HighLightColor = ThemePalette.ColorFromLongValue(4291217094L);
                    Palette.HighDarkColor = ThemePalette.ColorFromLongValue(4289440683L);
                    Palette.EffectLowColor = ThemePalette.ColorFromLongValue(872415231L);
                    Palette.EffectHighColor = ThemePalette.ColorFromLongValue(855638016L);
                    Palette.EffectAccentLowColor = ThemePalette.ColorFromLongValue(855667398L);
                    Palette.EffectAccentHighColor = ThemePalette.ColorFromLongValue(2147513030L);
                    break;
                // White and any value outside the enum, such as a cast integer like 7, land here.
                // Every number written in this branch equals the one passed to RegisterColor for
                // that property, so this branch puts all eighteen colors back to their
                // registration values.
                default:
                    Palette.AccentColor = ThemePalette.ColorFromLongValue(4278219462L);
                    Palette.AccentMainColor = ThemePalette.ColorFromLongValue(4278219462L);
                    Palette.BasicColor = ThemePalette.ColorFromLongValue(4294835709L);
                    Palette.StrongColor = ThemePalette.ColorFromLongValue(4285953654L);
                    Palette.MainColor = ThemePalette.ColorFromLongValue(4294967295L);
                    Palette.InvertedColor = ThemePalette.ColorFromLongValue(4278190080L);
                    Palette.ValidationColor = ThemePalette.ColorFromLongValue(4294901760L);
                    Palette.LowLightMainColor = ThemePalette.ColorFromLongValue(4294046193L);
                    Palette.LowLightColor = ThemePalette.ColorFromLongValue(4294967295L);
                    Palette.LowDarkColor = ThemePalette.ColorFromLongValue(4294967295L);
                    Palette.MediumLightColor = ThemePalette.ColorFromLongValue(4292993505L);
                    Palette.MediumDarkColor = ThemePalette.ColorFromLongValue(4291217094L);
                    Palette.HighLightColor = ThemePalette.ColorFromLongValue(4292138196L);
                    Palette.HighDarkColor = ThemePalette.ColorFromLongValue(4289440683L);
                    Palette.EffectLowColor = ThemePalette.ColorFromLongValue(872415231L);
                    Palette.EffectHighColor = ThemePalette.ColorFromLongValue(855638016L);
                    Palette.EffectAccentLowColor = ThemePalette.ColorFromLongValue(855667398L);
                    Palette.EffectAccentHighColor = ThemePalette.ColorFromLongValue(2147513030L);
                    break;
            }
        }
        #endregion

        #region Color

        #region IsFreezable

        /// <summary>
        /// Identifies the IsFreezable attached property.
        /// </summary>
        public static readonly DependencyProperty IsFreezableProperty = DependencyProperty.RegisterAttached(
            "IsFreezable", typeof(bool), typeof(Office2013Palette), new PropertyMetadata(false, OnIsFreezablePropertyChanged));
        private static readonly DependencyProperty IsFrozenProperty = DependencyProperty.RegisterAttached(
            "IsFrozen", typeof(bool), typeof(Office2013Palette), new PropertyMetadata(false, OnIsFrozenPropertyChanged));
        #endregion

        #region AccentColor

        /// <summary>
        /// Identifies the AccentColor dependency property.
        /// </summary>
        public static readonly DependencyProperty AccentColorProperty = ThemePalette.RegisterColor<Office2013Palette>("AccentColor", 4278219462);

        /// <summary>
        /// Gets or sets the anAccentColor.
        /// </summary>
        /// <value>The AccentColor.</value>
        public Color AccentColor
        {
            // Unboxes the effective value; until something sets it, this is the value built from
            // the number passed to RegisterColor.
            get { return (Color)GetValue(AccentColorProperty); }
            // OnResourcePropertyChanged maps a change of this property to a new SolidColorBrush
            // under Office2013ResourceKey.AccentBrush. DarkGray is the only preset that writes a
            // number other than the registration value here.
            set { SetValue(AccentColorProperty, value); }
        }

        #endregion

        #region AccentMainColor

        /// <summary>
        /// Identifies the AccentMainColor dependency property.
        /// </summary>
        public static readonly DependencyProperty AccentMainColorProperty = ThemePalette.RegisterColor<Office2013Palette>("AccentMainColor", 4278219462);

        /// <summary>
        /// Gets or sets the AccentMainColor.
        /// </summary>
        /// <value>The AccentMainColor.</value>
        public Color AccentMainColor
        {
            get { return (Color)GetValue(AccentMainColorProperty); }
            // Mapped to AccentMainBrush. All three presets write the registration value, so
            // LoadPreset replaces any custom value here with it.
            set { SetValue(AccentMainColorProperty, value); }
        }

        #endregion

        #region BasicColor

        /// <summary>
        /// Identifies the BasicColor dependency property.
        /// </summary>
        public static readonly DependencyProperty BasicColorProperty = ThemePalette.RegisterColor<Office2013Palette>("BasicColor", 4294835709);

        /// <summary>
        /// Gets or sets the BasicColor.
        /// </summary>
        /// <value>The BasicColor.</value>
        public Color BasicColor
        {
            get { return (Color)GetValue(BasicColorProperty); }
            // Mapped to BasicBrush; like AccentMainColor, every preset writes the registration
            // value, so a custom value does not survive LoadPreset.
            set { SetValue(BasicColorProperty, value); }
        }

        #endregion

        #region StrongColor

        /// <summary>
        /// Identifies the StrongColor dependency property.
        /// </summary>
        public static readonly DependencyProperty StrongColorProperty = ThemePalette.RegisterColor<Office2013Palette>("StrongColor", 4285953654);

        /// <summary>
        /// Gets or sets the StrongColor.
        /// </summary>
        /// <value>The StrongColor.</value>
        public Color StrongColor
        {
            get { return (Color)GetValue(StrongColorProperty); }
            // Mapped to StrongBrush; the same number is written by all three presets and at
            // registration.
            set { SetValue(StrongColorProperty, value); }
        }

        #endregion

        #region MainColor

        /// <summary>
        /// Identifies the MainColor dependency property.
        /// </summary>
        public static readonly DependencyProperty MainColorProperty = ThemePalette.RegisterColor<Office2013Palette>("MainColor", 4294967295);

        /// <summary>
        /// Gets or sets the MainColor.
        /// </summary>
        /// <value>The MainColor.</value>
        public Color MainColor
        {
            get { return (Color)GetValue(MainColorProperty); }
            // Mapped to MainBrush. Its registration number is the same as the ones used for
            // LowLightColor and LowDarkColor, and the White branch writes that number to all
            // three.
            set { SetValue(MainColorProperty, value); }
        }

        #endregion

        #region InvertedColor

        /// <summary>
        /// Identifies the InvertedColor dependency property.
        /// </summary>
        public static readonly DependencyProperty InvertedColorProperty = ThemePalette.RegisterColor<Office2013Palette>("InvertedColor", 4278190080);

        /// <summary>
        /// Gets or sets the InvertedColor.
        /// </summary>
        /// <value>The InvertedColor.</value>
        public Color InvertedColor
        {
            get { return (Color)GetValue(InvertedColorProperty); }
            // Mapped to InvertedBrush; all three presets write the registration value.
            set { SetValue(InvertedColorProperty, value); }
        }

        #endregion

        #region ValidationColor

        /// <summary>
        /// Identifies the ValidationColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ValidationColorProperty = ThemePalette.RegisterColor<Office2013Palette>("ValidationColor", 4294901760);

        /// <summary>
        /// Gets or sets the ValidationColor.
        /// </summary>
        /// <value>The ValidationColor.</value>
        public Color ValidationColor
        {
            get { return (Color)GetValue(ValidationColorProperty); }
            // Mapped to ValidationBrush; all three presets write the registration value.
            set { SetValue(ValidationColorProperty, value); }
        }

        #endregion

        #region LowLightMainColor

        /// <summary>
        /// Identifies the LowLightMainColor dependency property.
        /// </summary>
        public static readonly DependencyProperty LowLightMainColorProperty = ThemePalette.RegisterColor<Office2013Palette>("LowLightMainColor", 4294046193);

        /// <summary>
        /// Gets or sets the LowLightMainColor.
        /// </summary>
        /// <value>The LowLightMainColor.</value>
        public Color LowLightMainColor
        {
            get { return (Color)GetValue(LowLightMainColorProperty); }
            // Mapped to LowLightMainBrush. Every preset writes the registration value here, and
            // LightGray also copies the same number into LowLightColor.
            set { SetValue(LowLightMainColorProperty, value); }
        }

        #endregion

        #region LowLightColor

        /// <summary>
        /// Identifies the LowLightColor dependency property.
        /// </summary>
        public static readonly DependencyProperty LowLightColorProperty = ThemePalette.RegisterColor<Office2013Palette>("LowLightColor", 4294967295);

        /// <summary>
        /// Gets or sets the LowLightColor.
        /// </summary>
        /// <value>The LowLightColor.</value>
        public Color LowLightColor
        {
            get { return (Color)GetValue(LowLightColorProperty); }
            // Mapped to LowLightBrush. Each preset writes a different number here: White the
            // registration value, LightGray the LowLightMainColor value, and DarkGray a third one.
            set { SetValue(LowLightColorProperty, value); }
        }

        #endregion

        #region LowDarkColor

        /// <summary>
        /// Identifies the LowDarkColor dependency property.
        /// </summary>
        public static readonly DependencyProperty LowDarkColorProperty = ThemePalette.RegisterColor<Office2013Palette>("LowDarkColor", 4294967295);

        /// <summary>
        /// Gets or sets the LowDarkColor.
        /// </summary>
        /// <value>The LowDarkColor.</value>
        public Color LowDarkColor
        {
            get { return (Color)GetValue(LowDarkColorProperty); }
            // Mapped to LowDarkBrush. As with LowLightColor, each of the three presets writes a
            // different number, with White restoring the registration value.
            set { SetValue(LowDarkColorProperty, value); }
        }

        #endregion

        #region MediumLightColor

        /// <summary>
        /// Identifies the MediumLightColor dependency property.
        /// </summary>
        public static readonly DependencyProperty MediumLightColorProperty = ThemePalette.RegisterColor<Office2013Palette>("MediumLightColor", 4292993505);

        /// <summary>
        /// Gets or sets the MediumLightColor.
        /// </summary>
        /// <value>The MediumLightColor.</value>
        public Color MediumLightColor
        {
            get { return (Color)GetValue(MediumLightColorProperty); }
            // Mapped to MediumLightBrush; all three presets write the registration value.
            set { SetValue(MediumLightColorProperty, value); }
        }

        #endregion

        #region MediumDarkColor

        /// <summary>
        /// Identifies the MediumDarkColor dependency property.
        /// </summary>
        public static readonly DependencyProperty MediumDarkColorProperty = ThemePalette.RegisterColor<Office2013Palette>("MediumDarkColor", 4291217094);

        /// <summary>
        /// Gets or sets the MediumDarkColor.
        /// </summary>
        /// <value>The MediumDarkColor.</value>
        public Color MediumDarkColor
        {
            get { return (Color)GetValue(MediumDarkColorProperty); }
            // Mapped to MediumDarkBrush; all three presets write the registration value, which
            // LightGray also uses for HighLightColor.
            set { SetValue(MediumDarkColorProperty, value); }
        }

        #endregion

        #region HighLightColor

        /// <summary>
        /// Identifies the HighLightColor dependency property.
        /// </summary>
        public static readonly DependencyProperty HighLightColorProperty = ThemePalette.RegisterColor<Office2013Palette>("HighLightColor", 4292138196);

        /// <summary>
        /// Gets or sets the HighLightColor.
        /// </summary>
        /// <value>The HighLightColor.</value>
        public Color HighLightColor
        {
            get { return (Color)GetValue(HighLightColorProperty); }
            // Mapped to HighLightBrush. The three presets write three different numbers: DarkGray
            // matches HighDarkColor, LightGray matches MediumDarkColor, and White restores the
            // registration value.
            set { SetValue(HighLightColorProperty, value); }
        }

        #endregion

        #region HighDarkColor

        /// <summary>
        /// Identifies the HighDarkColor dependency property.
        /// </summary>
        public static readonly DependencyProperty HighDarkColorProperty = ThemePalette.RegisterColor<Office2013Palette>("HighDarkColor", 4289440683);

        /// <summary>
        /// Gets or sets the HighDarkColor.
        /// </summary>
        /// <value>The HighDarkColor.</value>
        public Color HighDarkColor
        {
            get { return (Color)GetValue(HighDarkColorProperty); }
            // Mapped to HighDarkBrush; the same number is used by all three presets and at
            // registration.
            set { SetValue(HighDarkColorProperty, value); }
        }

        #endregion

        #region EffectLowColor

        /// <summary>
        /// Identifies the EffectLowColor dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectLowColorProperty = ThemePalette.RegisterColor<Office2013Palette>("EffectLowColor", 872415231);

        /// <summary>
        /// Gets or sets the EffectLowColor.
        /// </summary>
        /// <value>The EffectLowColor.</value>
        public Color EffectLowColor
        {
            get { return (Color)GetValue(EffectLowColorProperty); }
            // Mapped to EffectLowBrush. Only DarkGray writes something other than the registration
            // value, and it reuses the AccentMainColor number.
            set { SetValue(EffectLowColorProperty, value); }
        }

        #endregion

        #region EffectHighColor

        /// <summary>
        /// Identifies the EffectHighColor dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectHighColorProperty = ThemePalette.RegisterColor<Office2013Palette>("EffectHighColor", 855638016);

        /// <summary>
        /// Gets or sets the EffectHighColor.
        /// </summary>
        /// <value>The EffectHighColor.</value>
        public Color EffectHighColor
        {
            get { return (Color)GetValue(EffectHighColorProperty); }
            // Mapped to EffectHighBrush. Only DarkGray departs from the registration value,
            // reusing the EffectAccentHighColor number.
            set { SetValue(EffectHighColorProperty, value); }
        }

        #endregion

        #region EffectAccentLowColor

        /// <summary>
        /// Identifies the EffectAccentLowColor dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectAccentLowColorProperty = ThemePalette.RegisterColor<Office2013Palette>("EffectAccentLowColor", 855667398);

        /// <summary>
        /// Gets or sets the EffectAccentLowColor.
        /// </summary>
        /// <value>The EffectAccentLowColor.</value>
        public Color EffectAccentLowColor
        {
            get { return (Color)GetValue(EffectAccentLowColorProperty); }
            // Mapped to EffectAccentLowBrush; all three presets write the registration value.
            set { SetValue(EffectAccentLowColorProperty, value); }
        }

        #endregion

        #region EffectAccentHighColor

        /// <summary>
        /// Identifies the EffectAccentHighColor dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectAccentHighColorProperty = ThemePalette.RegisterColor<Office2013Palette>("EffectAccentHighColor", 2147513030);

        /// <summary>
        /// Gets or sets the EffectAccentHighColor.
        /// </summary>
        /// <value>The EffectAccentHighColor.</value>
        public Color EffectAccentHighColor
        {
            get { return (Color)GetValue(EffectAccentHighColorProperty); }
            // Mapped to EffectAccentHighBrush; all three presets write the registration value.
            set { SetValue(EffectAccentHighColorProperty, value); }
        }

        #endregion

        #endregion

        #region Fonts

        #region FontSizeXXS

        /// <summary>
        /// Identifies the FontSizeXXS dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeXXSProperty = ThemePalette.RegisterDouble<Office2013Palette>("FontSizeXXS", 10);

        /// <summary>
        /// Gets or sets the FontSizeXXS.
        /// </summary>
        /// <value>The FontSizeXXS.</value>
        public double FontSizeXXS
        {
            get { return (double)GetValue(FontSizeXXSProperty); }
            // Stored by OnResourcePropertyChanged as the double itself under
            // Office2013ResourceKey.FontSizeXXS, with no wrapping object. LoadPreset never writes
            // any of the font properties.
            set { SetValue(FontSizeXXSProperty, value); }
        }

        #endregion

        #region FontSizeXS

        /// <summary>
        /// Identifies the FontSizeXS dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeXSProperty = ThemePalette.RegisterDouble<Office2013Palette>("FontSizeXS", 12);

        /// <summary>
        /// Gets or sets the FontSizeXS.
        /// </summary>
        /// <value>The FontSizeXS.</value>
        public double FontSizeXS
        {
            get { return (double)GetValue(FontSizeXSProperty); }
            // Stored as a plain double under FontSizeXS. The six sizes are registered with 10, 12,
            // 13, 14, 15 and 16, from XXS to XL, and nothing here keeps that order if callers set
            // other values.
            set { SetValue(FontSizeXSProperty, value); }
        }

        #endregion

        #region FontSizeS

        /// <summary>
        /// Identifies the FontSizeS dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeSProperty = ThemePalette.RegisterDouble<Office2013Palette>("FontSizeS", 13);

        /// <summary>
        /// Gets or sets the FontSizeS.
        /// </summary>
        /// <value>The FontSizeS.</value>
        public double FontSizeS
        {
            get { return (double)GetValue(FontSizeSProperty); }
            // Stored as a plain double under FontSizeS; the registration value is 13.
            set { SetValue(FontSizeSProperty, value); }
        }

        #endregion

        #region FontSize

        /// <summary>
        /// Identifies the FontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = ThemePalette.RegisterDouble<Office2013Palette>("FontSize", 14);

        /// <summary>
        /// Gets or sets the FontSize.
        /// </summary>
        /// <value>The FontSize.</value>
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            // Stored as a plain double under the FontSize key; the registration value is 14,
            // between FontSizeS and FontSizeL.
            set { SetValue(FontSizeProperty, value); }
        }

        #endregion

        #region FontSizeL

        /// <summary>
        /// Identifies the FontSizeL dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeLProperty = ThemePalette.RegisterDouble<Office2013Palette>("FontSizeL", 15);

        /// <summary>
        /// Gets or sets the FontSizeL.
        /// </summary>
        /// <value>The FontSizeL.</value>
        public double FontSizeL
        {
            get { return (double)GetValue(FontSizeLProperty); }
            // Stored as a plain double under FontSizeL; the registration value is 15.
            set { SetValue(FontSizeLProperty, value); }
        }

        #endregion

        #region FontSizeXL

        /// <summary>
        /// Identifies the FontSizeXL dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeXLProperty = ThemePalette.RegisterDouble<Office2013Palette>("FontSizeXL", 16);

        /// <summary>
        /// Gets or sets the FontSizeXL.
        /// </summary>
        /// <value>The FontSizeXL.</value>
        public double FontSizeXL
        {
            get { return (double)GetValue(FontSizeXLProperty); }
            // Stored as a plain double under FontSizeXL; the registration value is 16, the largest
            // of the six.
            set { SetValue(FontSizeXLProperty, value); }
        }

        #endregion

        #region Family

        /// <summary>
        /// Identifies the FontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = ThemePalette.RegisterFontFamily<Office2013Palette>("FontFamily", "Calibri");

        /// <summary>
        /// Gets or sets the FontFamily.
        /// </summary>
        /// <value>The FontFamily.</value>
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            // Stored as the FontFamily object itself under the FontFamily key; its starting value
            // comes from the family name passed to RegisterFontFamily.
            set { SetValue(FontFamilyProperty, value); }
        }

        #endregion

        #endregion

        /// <summary>
        /// Per-thread dictionary that Office2013ResourceDictionary merges into itself. The calling
        /// thread creates and fills it on its first read.
        /// </summary>
        internal static ResourceDictionary ResourceDictionary
        {
            get
            {
                // Null only on a thread's first read, since nothing in this class clears the field
                // again.
                if (resourceDictionary == null)
                {
                    // The field is assigned before InitializeThemeDictionary runs because that
                    // method reads ResourceDictionary for every entry. If the dictionary were
                    // filled first, each of those reads would find null and call back into this
                    // getter with no end.
                    resourceDictionary = new ResourceDictionary();
                    InitializeThemeDictionary();
                }
                // Later reads on the same thread return the same object, so dictionaries that
                // merged it find the entries replaced by OnResourcePropertyChanged when they look
                // up a key.
                return resourceDictionary;
            }
        }

        /// <summary>
        /// Republishes one palette value into the calling thread's dictionary: the changed property
        /// is compared with each registered property in turn, and only the matching key is
        /// replaced. Any other property falls through every branch and changes nothing.
        /// </summary>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            #region Appearance
            // If this is the thread's first read of ResourceDictionary, the getter first fills
            // every entry from Palette, and the matching branch then writes the changed key a
            // second time.
            if (e.Property == AccentColorProperty)
            {
                // The color is read back from Palette rather than from the change arguments or
                // this instance, so the brush holds whatever the frozen or calling-thread instance
                // has at that moment. A new brush is made on each change, so the old entry is
                // replaced rather than modified.
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.AccentBrush, new SolidColorBrush(Palette.AccentColor));
            }
            else if (e.Property == AccentMainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.AccentMainBrush, new SolidColorBrush(Palette.AccentMainColor));
            }
            else if (e.Property == BasicColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.BasicBrush, new SolidColorBrush(Palette.BasicColor));
            }
            else if (e.Property == StrongColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.StrongBrush, new SolidColorBrush(Palette.StrongColor));
            }
            else if (e.Property == MainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
            }
            else if (e.Property == InvertedColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.InvertedBrush, new SolidColorBrush(Palette.InvertedColor));
            }
            else if (e.Property == ValidationColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            }
            else if (e.Property == LowLightMainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.LowLightMainBrush, new SolidColorBrush(Palette.LowLightMainColor));
            }
            else if (e.Property == LowLightColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.LowLightBrush, new SolidColorBrush(Palette.LowLightColor));
            }
            else if (e.Property == LowDarkColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.LowDarkBrush, new SolidColorBrush(Palette.LowDarkColor));
            }
            else if (e.Property == MediumLightColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.MediumLightBrush, new SolidColorBrush(Palette.MediumLightColor));
            }
            else if (e.Property == MediumDarkColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.MediumDarkBrush, new SolidColorBrush(Palette.MediumDarkColor));
            }
            else if (e.Property == HighLightColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.HighLightBrush, new SolidColorBrush(Palette.HighLightColor));
            }
            else if (e.Property == HighDarkColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.HighDarkBrush, new SolidColorBrush(Palette.HighDarkColor));
            }
            else if (e.Property == EffectLowColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectLowBrush, new SolidColorBrush(Palette.EffectLowColor));
            }
            else if (e.Property == EffectHighColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectHighBrush, new SolidColorBrush(Palette.EffectHighColor));
            }
            else if (e.Property == EffectAccentLowColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectAccentLowBrush, new SolidColorBrush(Palette.EffectAccentLowColor));
            }
            else if (e.Property == EffectAccentHighColorProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectAccentHighBrush, new SolidColorBrush(Palette.EffectAccentHighColor));
            }
            #endregion

            #region Fonts
            else if (e.Property == FontSizeXXSProperty)
            {
                // Font values go into the dictionary as they are, without a brush around them,
                // using the same keys that InitializeThemeDictionary uses.
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeXXS, Palette.FontSizeXXS);
            }
            else if (e.Property == FontSizeXSProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeXS, Palette.FontSizeXS);
            }
            else if (e.Property == FontSizeSProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeS, Palette.FontSizeS);
            }
            else if (e.Property == FontSizeProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSize, Palette.FontSize);
            }
            else if (e.Property == FontSizeLProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeL, Palette.FontSizeL);
            }
            else if (e.Property == FontSizeXLProperty)
            {
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeXL, Palette.FontSizeXL);
            }
            else if (e.Property == FontFamilyProperty)
            {
                // Last branch; a change of a property not matched above, including any added
                // later, leaves the dictionary as it was.
                ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontFamily, Palette.FontFamily);
            }
            #endregion
        }

        /// <summary>
        /// Fills a freshly created dictionary with one entry per palette property: eighteen brushes
        /// and seven font values, under the same keys as OnResourcePropertyChanged. A property
        /// added to only one of the two methods is either missing from new dictionaries or never
        /// updated. It relies on the ResourceDictionary getter having already assigned the field.
        /// </summary>
        private static void InitializeThemeDictionary()
        {
            #region Appearance
            // Each call goes through the ResourceDictionary getter, which here returns the field
            // already set by its caller rather than creating another dictionary.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.AccentBrush, new SolidColorBrush(Palette.AccentColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.AccentMainBrush, new SolidColorBrush(Palette.AccentMainColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.BasicBrush, new SolidColorBrush(Palette.BasicColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.StrongBrush, new SolidColorBrush(Palette.StrongColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.InvertedBrush, new SolidColorBrush(Palette.InvertedColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.LowLightMainBrush, new SolidColorBrush(Palette.LowLightMainColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.LowLightBrush, new SolidColorBrush(Palette.LowLightColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.LowDarkBrush, new SolidColorBrush(Palette.LowDarkColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.MediumLightBrush, new SolidColorBrush(Palette.MediumLightColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.MediumDarkBrush, new SolidColorBrush(Palette.MediumDarkColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.HighLightBrush, new SolidColorBrush(Palette.HighLightColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.HighDarkBrush, new SolidColorBrush(Palette.HighDarkColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectLowBrush, new SolidColorBrush(Palette.EffectLowColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectHighBrush, new SolidColorBrush(Palette.EffectHighColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectAccentLowBrush, new SolidColorBrush(Palette.EffectAccentLowColor));
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.EffectAccentHighBrush, new SolidColorBrush(Palette.EffectAccentHighColor));
            #endregion

            #region Fonts
            // Font sizes are stored as raw doubles, matching the font branches of
            // OnResourcePropertyChanged.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeXXS, Palette.FontSizeXXS);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeXS, Palette.FontSizeXS);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeS, Palette.FontSizeS);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSize, Palette.FontSize);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeL, Palette.FontSizeL);
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontSizeXL, Palette.FontSizeXL);
            // Last entry; after this the dictionary holds all twenty-five keys that
            // OnResourcePropertyChanged can replace.
            ThemePalette.FreezeAndSetResource(ResourceDictionary, Office2013ResourceKey.FontFamily, Palette.FontFamily);
            #endregion
        }
    }
}
