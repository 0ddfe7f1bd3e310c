/*
 * A WPF window that replaces its native frame with a WindowChrome and a control template chosen
 * from a shared ResourceDictionary, based on whether glass is enabled, the OS version and the
 * system visual theme name. The static constructor loads that dictionary and registers class-level
 * system commands before any instance exists; each constructor then reads chrome objects from it
 * and hooks load, state and source events. SetThemeTemplate is the central switch. It runs again
 * from OnApplyTemplate, from Theme changes and from the system-parameter coerce hook, but only
 * while IsWindowsThemeEnabled is true. After load the window finds a RadRibbonView in its content
 * and holds it weakly. A group of Fix methods keeps the content margin, padding, resize borders
 * and title bar width in step with the ribbon's visibility, its collapse state and the window
 * state.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.RibbonView;
using Telerik.Windows.Controls.RibbonView.Shell;
using Telerik.Windows.Controls.RibbonView.Shell.Standard;
using SystemCommands = Telerik.Windows.Controls.RibbonView.Shell.SystemCommands;

namespace Telerik.Windows.Controls
{
    [TemplatePart(Name = "PART_RootContentPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_Icon", Type = typeof(Image))]
    [TemplatePart(Name = "PART_ClientAreaBorder", Type = typeof(Border))]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public partial class RadRibbonWindow : Window, IThemable
    {
        /// <summary>
        /// Style bit that HideNativeWindowButtons clears and ShowNativeWindowButtons sets again in
        /// the native window's GWL_STYLE value.
        /// </summary>
        private const int WsSysmenu = 0x00080000;
        /// <summary>
        /// Passed to MonitorFromWindow in the min/max handling, so a window that lies on no monitor
        /// still resolves to the nearest one.
        /// </summary>
        private const int MonitorDefaulttoneatest = 0x00000002;

        /// <summary>
        /// Set once the message hook is attached in SourceInitialized. Until then the native-button
        /// methods do nothing, because there is no window handle to change.
        /// </summary>
        private bool isWindowInteropAttached;
        /// <summary>
        /// Supplies the system theme name that the constructor converts into the initial Theme
        /// value.
        /// </summary>
        private SystemThemeControl themeName = new SystemThemeControl();
        /// <summary>
        /// Weak reference to the ribbon view found in the content. It starts with a null target, so
        /// every Target check sees no ribbon until ModifyRibbonView replaces it, and it does not
        /// keep a removed ribbon alive.
        /// </summary>
        private WeakReference ribbon = new WeakReference(null);

        /// <summary>
        /// Needs the static constructor to have loaded the dictionary already. The instance reads
        /// its chrome objects from it, saves four design resize borders for later restoring, and
        /// applies the Windows-theme setup or the custom chrome depending on the static flag.
        /// </summary>
        public RadRibbonWindow()
        {
            // The license check runs before any other setup.
            TelerikLicense.Verify(this);

            this.aeroChrome = (WindowChrome)dictionary["AeroChrome"];
            this.nonAeroChrome = (WindowChrome)dictionary["NonAeroChrome"];
            this.genericChrome = (WindowChrome)dictionary["GenericChrome"];
            this.nonAeroCustomChrome = (WindowChrome)dictionary["NonAeroCustomChrome"];

                        // No original resize border is saved for this chrome, and
                        // FixResizeBorderThickness never changes it.
                        this.windows10Chrome = (WindowChrome)dictionary["Windows10Chrome"];

            // Captured at construction, before any state change, so FixResizeBorderThickness can
            // return to these values after a maximize has set the borders to zero.
            this.originalAeroChromeResizeBorderThickness = this.aeroChrome.ResizeBorderThickness;
            this.originalNonAeroChromeResizeBorderThickness = this.nonAeroChrome.ResizeBorderThickness;
            this.originalNonAeroCustomChromeResizeBorderThickness = this.nonAeroCustomChrome.ResizeBorderThickness;
            this.originalGenericChromeResizeBorderThickness = this.genericChrome.ResizeBorderThickness;

            if (IsWindowsThemeEnabled)
            {
                // Assigning Theme runs OnThemeChangedCallback, which applies SetThemeTemplate
                // while Windows themes are enabled. An unknown system theme name leaves Theme at
                // None.
                this.SetResourceReference(ThemeProperty, new ComponentResourceKey(typeof(RadRibbonWindow), "Theme"));
                this.Theme = ConvertRibbonWindowTheme(this.themeName.Theme);
                // The style was read from the dictionary in the static constructor.
                this.Style = style;
                // SPChanged exists only for its coerce callback. Binding it to the high-contrast
                // resource key makes a system-parameter change re-evaluate it, which runs
                // SystemParametersCallback to reapply template, margins, padding and resize
                // borders.
                this.SetResourceReference(SystemPramatersChangedProperty, SystemParameters.HighContrastKey);            
            }

            // A ribbon view raising CollapsedChanged changes whether the content must sit below
            // the title bar, so the root content margin is recomputed.
            this.AddHandler(RadRibbonView.CollapsedChangedEvent, new RoutedEventHandler(this.OnCollapsedChanged));

            // OnLoaded looks for the ribbon view. RadRibbonWindow_Loaded, added at the end of the
            // constructor, is a second Loaded handler that fixes resize borders.
            this.Loaded += this.OnLoaded;

            if (!IsWindowsThemeEnabled)
            {
                // Without Windows themes this custom chrome stays in place, because every path
                // into SetThemeTemplate is guarded by IsWindowsThemeEnabled.
                this.SetValue(WindowChrome.WindowChromeProperty, this.nonAeroCustomChrome);
            }

            if (IsWindowsThemeEnabled)
            {
                this.TitleBarStyle = dictionary["WindowTitleStyle"] as Style;
            }

            // Window state changes alter the resize borders, the padding and the ribbon's title
            // bar width.
            this.StateChanged += new EventHandler(this.RadRibbonWindow_StateChanged);
            // SourceInitialized is the first point where a native handle exists, which the message
            // hook and the native-button methods need.
            this.SourceInitialized += this.RadRibbonWindow_SourceInitialized;

            this.Loaded += this.RadRibbonWindow_Loaded;
        }

        /// <summary>
        /// Static switch shared by every instance and set to true by the static constructor. The
        /// constructor reads it, so changing it affects only windows created afterwards for the
        /// work done there, while later callbacks read its current value.
        /// </summary>
        public static bool IsWindowsThemeEnabled { get; set; }

        #region Themes & Chrome

        /// <summary>
        /// Names are matched case-insensitively against the system theme name in
        /// ConvertRibbonWindowTheme. None stands for any name that does not match.
        /// </summary>
        private enum Themes
        {
            None,
            Aero,
            Classic,
            Luna,
        }

        /// <summary>
        /// Backed by the private ThemeProperty, so every assignment goes through
        /// OnThemeChangedCallback. OnCoerceWindowStyle reads it.
        /// </summary>
        private Themes Theme
        {
            get
            {
                return (Themes)this.GetValue(ThemeProperty);
            }

            set
            {
                this.SetValue(ThemeProperty, value);
            }
        }

        /// <summary>
        /// SetThemeTemplate fetches these again from the dictionary before applying them.
        /// FixResizeBorderThickness and FixWindowPadding read them directly.
        /// </summary>
        private WindowChrome aeroChrome;
        private WindowChrome nonAeroChrome;
        private WindowChrome genericChrome;
        private WindowChrome nonAeroCustomChrome;
        private WindowChrome windows10Chrome;

        /// <summary>
        /// When glass is off, SetThemeTemplate sets Theme itself and re-enters this callback. The
        /// nested call assigns the same value again, which raises no further change, so the
        /// recursion stops after one level.
        /// </summary>
        private static void OnThemeChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var win = sender as RadRibbonWindow;

            if (win != null && IsWindowsThemeEnabled)
            {
                SetThemeTemplate(win);
            }
        }

        /// <summary>
        /// Coerce callback of SPChanged, used only as a notification that system parameters
        /// changed. It refreshes the cached parameters, reapplies template and fixers, decides on
        /// native buttons, and returns the value unchanged.
        /// </summary>
        private static object SystemParametersCallback(DependencyObject sender, object o)
        {
            var win = sender as RadRibbonWindow;

            if (IsWindowsThemeEnabled)
            {
                // Refreshed first, so SetThemeTemplate reads the current glass state and theme
                // name instead of stale ones.
                Telerik.Windows.Controls.RibbonView.Shell.SystemParameters2.Current.ReinitializeParameters();
                SetThemeTemplate(win);
                win.FixRootContentPresenterMargins();
                win.FixWindowPadding();
                win.FixResizeBorderThickness();
            }

            // The three glass-off templates hide the native caption buttons and any other applied
            // template shows them. Both calls do nothing before SourceInitialized and do nothing
            // when the buttons are already in the requested state.
            if (win.appliedTemplateName == Constants.AeroGlassOffTemplate || win.appliedTemplateName == Constants.LunaTemplate || win.appliedTemplateName == Constants.ClassicGlassOffTemplate)
            {
                win.HideNativeWindowButtons();
            }
            else
            {
                win.ShowNativeWindowButtons();
            }

            return o;
        }

        /// <summary>
        /// Forces WindowStyle to None for Classic and Luna, and for Aero unless IsUsingGlass is
        /// true. None and unmatched themes keep the requested value. Example: Theme Aero with
        /// IsUsingGlass false gives WindowStyle.None.
        /// </summary>
        private static object OnCoerceWindowStyle(DependencyObject sender, object value)
        {
            var win = sender as RadRibbonWindow;
            Themes theme = win.Theme;

            switch (theme)
            {
                case Themes.Classic:
                case Themes.Luna:
                    return WindowStyle.None;

                case Themes.Aero:
                    return win.IsUsingGlass ? WindowStyle.SingleBorderWindow : WindowStyle.None;
                case Themes.None:
                default:
                    return value;
            }
        }

        /// <summary>
        /// With glass on, the Windows 10, Windows 8 or Aero glass-on template is chosen by OS
        /// version. With glass off, UxThemeName picks the Aero glass-off, Classic or Luna template.
        /// The chrome is set on every call, but the template only when appliedTemplateName differs,
        /// so repeated calls do not re-template the window. With glass off and a theme name that
        /// maps to None, nothing changes.
        /// </summary>
        private static void SetThemeTemplate(RadRibbonWindow ribWin)
        {
            if (SystemParameters2.Current.IsGlassEnabled)
            {
                if (Utility.IsOsWindows10OrNewer)
                {                    
                    ribWin.windows10Chrome = (WindowChrome)dictionary["Windows10Chrome"];
                    ribWin.SetValue(WindowChrome.WindowChromeProperty, ribWin.windows10Chrome);

                    if (ribWin.appliedTemplateName != Constants.Windows10Template)
                    {
                        ribWin.Template = (ControlTemplate)dictionary[Constants.Windows10Template];
                        ribWin.appliedTemplateName = Constants.Windows10Template;
                    }
                }
                else if (Utility.IsOSWindows8OrNewer)
                {
                    // FixGlassFrameThickness adds the padded border to this chrome's design
                    // thickness.
                    ribWin.aeroChrome = (WindowChrome)dictionary["AeroChrome"];
                    ribWin.FixGlassFrameThickness();
                    ribWin.SetValue(WindowChrome.WindowChromeProperty, ribWin.aeroChrome);

                    if (ribWin.appliedTemplateName != Constants.Windows8Template)
                    {
                        ribWin.Template = (ControlTemplate)dictionary[Constants.Windows8Template];
                        ribWin.appliedTemplateName = Constants.Windows8Template;
                    }
                }
                else
                {
                    ribWin.aeroChrome = (WindowChrome)dictionary["AeroChrome"];
                    // Same chrome and glass-frame adjustment as the Windows 8 branch; only the
                    // template differs.
                    ribWin.FixGlassFrameThickness();
                    ribWin.SetValue(WindowChrome.WindowChromeProperty, ribWin.aeroChrome);
                    if (ribWin.appliedTemplateName != Constants.AeroGlassOnTemplate)
                    {
                        ribWin.Template = (ControlTemplate)dictionary[Constants.AeroGlassOnTemplate];
                        ribWin.appliedTemplateName = Constants.AeroGlassOnTemplate;
                    }
                }
            }
            else
            {
                // This assignment re-enters OnThemeChangedCallback once, as described there. A
                // name other than Aero, Classic or Luna gives None, and no case below matches it.
                ribWin.Theme = ConvertRibbonWindowTheme(SystemParameters2.Current.UxThemeName);
                switch (ribWin.Theme)
                {
                    case Themes.Aero:
                        ribWin.nonAeroChrome = (WindowChrome)dictionary["NonAeroChrome"];
                        ribWin.SetValue(WindowChrome.WindowChromeProperty, ribWin.nonAeroChrome);
                        if (ribWin.appliedTemplateName != Constants.AeroGlassOffTemplate)
                        {
                            ribWin.Template = (ControlTemplate)dictionary[Constants.AeroGlassOffTemplate];
                            ribWin.appliedTemplateName = Constants.AeroGlassOffTemplate;
                        }

                        break;

                    case Themes.Classic:
                        ribWin.genericChrome = (WindowChrome)dictionary["GenericChrome"];
                        ribWin.SetValue(WindowChrome.WindowChromeProperty, ribWin.genericChrome);
                        if (ribWin.appliedTemplateName != Constants.ClassicGlassOffTemplate)
                        {
                            ribWin.Template = (ControlTemplate)dictionary[Constants.ClassicGlassOffTemplate];
                            ribWin.appliedTemplateName = Constants.ClassicGlassOffTemplate;
                        }

                        break;

                    case Themes.Luna:
                        ribWin.nonAeroChrome = (WindowChrome)dictionary["NonAeroChrome"];
                        ribWin.SetValue(WindowChrome.WindowChromeProperty, ribWin.nonAeroChrome);
                        if (ribWin.appliedTemplateName != Constants.LunaTemplate)
                        {
                            ribWin.Template = (ControlTemplate)dictionary[Constants.LunaTemplate];
                            ribWin.appliedTemplateName = Constants.LunaTemplate;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Matching ignores case, so "aero" gives Aero. Enum.TryParse also accepts numeric strings,
        /// so "1" gives Aero. Null or an unmatched name makes TryParse fail, and the result is
        /// None.
        /// </summary>
        private static Themes ConvertRibbonWindowTheme(string themeName)
        {
            Themes themes = Themes.None;

            if (Enum.TryParse<Themes>(themeName, true, out themes))
            {
                return themes;
            }
            else
            {
                return Themes.None;
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Class-level handler registered in the static constructor. Marking the command handled
        /// stops it routing further once this window has acted on it.
        /// </summary>
        private static void MinimizeWindowExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            RadRibbonWindow window = sender as RadRibbonWindow;

            if (window != null)
            {
                SystemCommands.MinimizeWindow(window);
                args.Handled = true;
            }
        }

        private static void MaximizeWindowExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            RadRibbonWindow window = sender as RadRibbonWindow;

            if (window != null)
            {
                SystemCommands.MaximizeWindow(window);
                args.Handled = true;
            }
        }

        private static void RestoreWindowExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            RadRibbonWindow window = sender as RadRibbonWindow;

            if (window != null)
            {
                SystemCommands.RestoreWindow(window);
                args.Handled = true;
            }
        }

        /// <summary>
        /// Unlike the other command handlers, this one leaves args.Handled unchanged.
        /// </summary>
        private static void CloseWindowExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            RadRibbonWindow window = sender as RadRibbonWindow;

            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Places the system menu just below the caption. From the window's screen origin it moves
        /// right by 8 when maximized or by 4 otherwise, and down by the caption height plus 4. It
        /// then converts from device pixels before showing the menu. Example: origin (100,50),
        /// caption 22, normal state gives (104,76) before conversion. Nothing happens without a
        /// client-area border part.
        /// </summary>
        private static void SystemMenuExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            RadRibbonWindow win = sender as RadRibbonWindow;
            if (win.clientAreaBorder != null)
            {
                Point point;

                if (win != null)
                {
                    point = win.PointToScreen(new Point(0, 0));
                    point.X += win.WindowState == WindowState.Maximized ? 8 : 4;
                    point.Y += SystemParameters2.Current.WindowCaptionHeight + 4;
                }
                else
                {
                    return;
                }

                var source = PresentationSource.FromVisual(win);
                var compositionTarget = source.CompositionTarget;
                SystemCommands.ShowSystemMenu(win, compositionTarget.TransformFromDevice.Transform(point));
                args.Handled = true;
            }
        }

        #endregion

        #region Template Parts

        /// <summary>
        /// Template parts that OnApplyTemplate looks up again each time. Any of them is null when
        /// the template lacks it, and users of each part check for that.
        /// </summary>
        private Image icon;
        private ContentPresenter rootContentPresenter;
        private Border clientAreaBorder;

        /// <summary>
        /// Dictionary key of the template SetThemeTemplate applied last. It is null until the first
        /// call, and the fixers, button logic and min/max handling compare it against Constants
        /// names.
        /// </summary>
        private string appliedTemplateName;
        #endregion

        #region Style

        /// <summary>
        /// Replaced in the static constructor by the loaded component. Every instance reads chrome,
        /// templates and the window style from it.
        /// </summary>
        private static ResourceDictionary dictionary = new ResourceDictionary();
        private static Style style;
        /// <summary>
        /// Design values of the Aero chrome, captured in the static constructor before any instance
        /// changes it. FixGlassFrameThickness starts from these on every call, so its additions
        /// never accumulate.
        /// </summary>
        private static Thickness designAeroChromeGlassFrameThickness;
        private static Thickness designAeroChromeResizeBorderThickness;

        #endregion

        #region TitleBarStyle

        /// <summary>
        /// Pushed to the ribbon's WindowTitleStyle by TrySetRibbonTitleBarStyle.
        /// </summary>
        public static readonly DependencyProperty TitleBarStyleProperty =
            DependencyProperty.Register(
                "TitleBarStyle",
                typeof(Style),
                typeof(RadRibbonWindow),
                new PropertyMetadata(OnTitleBarStyleChanged));

        public Style TitleBarStyle
        {
            get { return (Style)this.GetValue(TitleBarStyleProperty); }
            set { this.SetValue(TitleBarStyleProperty, value); }
        }

        /// <summary>
        /// Forwards to the virtual overload, which reapplies the style to the ribbon if one is
        /// held.
        /// </summary>
        private static void OnTitleBarStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonWindow ctrl = obj as RadRibbonWindow;
            Style oldValue = (Style)args.OldValue;
            Style newValue = (Style)args.NewValue;

            if (ctrl != null && ctrl.ribbon != null)
            {
                ctrl.OnTitleBarStyleChanged(oldValue, newValue);
            }
        }

        #endregion

        /// <summary>
        /// Registered without metadata, so its default is null.
        /// </summary>
        public static readonly DependencyProperty WindowBackgroundProperty =
            DependencyProperty.Register(
                "WindowBackground",
                typeof(Brush),
                typeof(RadRibbonWindow),
                null);

        public Brush WindowBackground
        {
            get { return (Brush)this.GetValue(WindowBackgroundProperty); }
            set { this.SetValue(WindowBackgroundProperty, value); }
        }

        /// <summary>
        /// When true, OnLoaded does not look for a ribbon, TrySetRibbonTitleBarStyle does not push
        /// the style, and FixRootContentPresenterMargins leaves the margin alone while a ribbon is
        /// shown.
        /// </summary>
        public static readonly DependencyProperty IsTitleVisibleProperty =
            DependencyProperty.Register(
                "IsTitleVisible",
                typeof(bool),
                typeof(RadRibbonWindow),
                new PropertyMetadata(false));

        public bool IsTitleVisible
        {
            get { return (bool)this.GetValue(IsTitleVisibleProperty); }
            set { this.SetValue(IsTitleVisibleProperty, value); }
        }

        /// <summary>
        /// The property's value is not used; it is registered only so its coerce callback runs
        /// whenever the bound resource changes.
        /// </summary>
        private static readonly DependencyProperty SystemPramatersChangedProperty =
            DependencyProperty.Register(
                "SPChanged",
                typeof(bool),
                typeof(RadRibbonWindow),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.None,
                    null,
                    new CoerceValueCallback(SystemParametersCallback)));

        /// <summary>
        /// Assigned in the static constructor from the key below. Static field initializers run
        /// before that body, so the key already exists when it is read.
        /// </summary>
        public static readonly DependencyProperty CaptionButtonsReservedWidthProperty;

        private static readonly DependencyPropertyKey CaptionButtonsReservedWidthPropertyKey =
            DependencyProperty.RegisterReadOnly(
            "CaptionButtonsReservedWidth",
            typeof(double),
            typeof(RadRibbonWindow),
            new UIPropertyMetadata(0.0));

        public double CaptionButtonsReservedWidth
        {
            get { return (double)this.GetValue(CaptionButtonsReservedWidthProperty); }

            private set { this.SetValue(CaptionButtonsReservedWidthPropertyKey, value); }
        }

        /// <summary>
        /// Private and defaulting to None. Its change callback is what reapplies the theme
        /// template.
        /// </summary>
        private static readonly DependencyProperty ThemeProperty =
            DependencyProperty.Register(
                "Theme",
                typeof(Themes),
                typeof(RadRibbonWindow),
                new FrameworkPropertyMetadata(
                    Themes.None,
                    new PropertyChangedCallback(OnThemeChangedCallback)));
        public static readonly DependencyProperty IconVisibilityProperty = DependencyProperty.Register("IconVisibility", typeof(Visibility), typeof(RadRibbonWindow), new UIPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Assigned from its key in the static constructor. The default is true, and
        /// OnCoerceWindowStyle reads it for the Aero case.
        /// </summary>
        public static readonly DependencyProperty IsUsingGlassProperty;
        private static readonly DependencyPropertyKey IsUsingGlassPropertyKey =
        DependencyProperty.RegisterReadOnly(
            "IsUsingGlass",
            typeof(bool),
            typeof(RadRibbonWindow),
            new UIPropertyMetadata(true));

        /// <summary>
        /// Runs before any instance. It enables Windows themes, overrides WindowStyle coercion,
        /// loads the shared dictionary, captures the Aero design thicknesses, and binds the five
        /// system commands at class level so each window handles them without instance bindings.
        /// </summary>
        static RadRibbonWindow()
        {
            IsWindowsThemeEnabled = true;

            Window.WindowStyleProperty.OverrideMetadata(
                typeof(RadRibbonWindow),
                new FrameworkPropertyMetadata(
                null,
                new CoerceValueCallback(OnCoerceWindowStyle)));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonWindow), new FrameworkPropertyMetadata(typeof(RadRibbonWindow)));
            string uri = "/Telerik.Windows.Controls.RibbonView.2017.3.1116.1145;component/themes/RibbonWindow.xaml";
            // The as cast yields null when the component is not a ResourceDictionary, and the
            // lookups that follow would then throw.
            dictionary = Application.LoadComponent(new Uri(uri, UriKind.RelativeOrAbsolute)) as ResourceDictionary;
            style = (Style)dictionary[typeof(RadRibbonWindow)];
            designAeroChromeGlassFrameThickness = ((WindowChrome)dictionary["AeroChrome"]).GlassFrameThickness;
            designAeroChromeResizeBorderThickness = ((WindowChrome)dictionary["AeroChrome"]).ResizeBorderThickness;

            CaptionButtonsReservedWidthProperty = CaptionButtonsReservedWidthPropertyKey.DependencyProperty;
            IsUsingGlassProperty = IsUsingGlassPropertyKey.DependencyProperty;

            CommandManager.RegisterClassCommandBinding(typeof(RadRibbonWindow), new CommandBinding(SystemCommands.MinimizeWindowCommand, MinimizeWindowExecuted));
            CommandManager.RegisterClassCommandBinding(typeof(RadRibbonWindow), new CommandBinding(SystemCommands.MaximizeWindowCommand, MaximizeWindowExecuted));
            CommandManager.RegisterClassCommandBinding(typeof(RadRibbonWindow), new CommandBinding(SystemCommands.RestoreWindowCommand, RestoreWindowExecuted));
            CommandManager.RegisterClassCommandBinding(typeof(RadRibbonWindow), new CommandBinding(SystemCommands.CloseWindowCommand, CloseWindowExecuted));
            CommandManager.RegisterClassCommandBinding(typeof(RadRibbonWindow), new CommandBinding(SystemCommands.ShowSystemMenuCommand, SystemMenuExecuted));
        }

        /// <summary>
        /// Each time a template is applied, this reads the parts again, hooks the icon, pushes the
        /// title bar style, lets SetThemeTemplate pick chrome and template while Windows themes are
        /// on, and recomputes the content margin.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.clientAreaBorder = this.GetTemplateChild("PART_ClientAreaBorder") as Border;
            this.rootContentPresenter = this.GetTemplateChild("PART_RootContentPresenter") as ContentPresenter;
            this.icon = this.GetTemplateChild("PART_Icon") as Image;

            if (this.icon != null)
            {
                this.icon.MouseLeftButtonDown += this.IconMouseLeftButtonDown;
            }

            this.TrySetRibbonTitleBarStyle();

            if (IsWindowsThemeEnabled)
            {
                SetThemeTemplate(this);
            }

            this.FixRootContentPresenterMargins();
        }

        /// <summary>
        /// Effective only when Windows themes are disabled, because SetDefaultStyleKey does nothing
        /// otherwise.
        /// </summary>
        public void ResetTheme()
        {
            this.SetDefaultStyleKey();
        }

        /// <summary>
        /// Adopts a ribbon found in the content. It holds the ribbon weakly, follows its visibility
        /// and unload, lets it take input inside the chrome caption area, applies the title bar
        /// style and glass decorator, and builds the window title. Margin and padding are
        /// recomputed even when the ribbon is null.
        /// </summary>
        internal void ModifyRibbonView(RadRibbonView ribbonView)
        {
            if (ribbonView != null)
            {
                this.ribbon = new WeakReference(ribbonView);
                ribbonView.IsVisibleChanged += new DependencyPropertyChangedEventHandler(RadRibbonView_IsVisibleChanged);
                ribbonView.Unloaded += new RoutedEventHandler(RibbonView_Unloaded);

                // Without this, WindowChrome would treat clicks on the ribbon inside the caption
                // area as clicks on the caption.
                ribbonView.SetValue(WindowChrome.IsHitTestVisibleInChromeProperty, true);
                this.TrySetRibbonTitleBarStyle();

                if (this.appliedTemplateName == Constants.AeroGlassOnTemplate)
                {
                    // Queued on the dispatcher so it runs after the current call returns. It reads
                    // the ribbon through the weak reference at that later time.
                    this.Dispatcher.BeginInvoke(new Action(() => { this.EnableGlassOnDecorator(); }));
                }
                else
                {
                    this.DisableGlassOnDecorator();
                }

                // The separator appears only when both parts are non-empty. Example: Title "Doc1"
                // and ApplicationName "Editor" give "Doc1 - Editor", while an empty
                // ApplicationName gives just "Doc1".
                var seperator = string.IsNullOrEmpty(ribbonView.ApplicationName) || string.IsNullOrEmpty(ribbonView.Title) ?
                    string.Empty :
                    " - ";
                this.Title = ribbonView.Title + seperator + ribbonView.ApplicationName;
            }

            this.FixRootContentPresenterMargins();
            this.FixWindowPadding();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.SetDefaultStyleKey();
        }

        #region Attached properties
        /// <summary>
        /// Written by the WM_GETMINMAXINFO handling to record whether the maximize area was
        /// adjusted for a taskbar state. Its setter is internal, so outside code can only read it.
        /// </summary>
        public static readonly DependencyProperty IsAutoHideTaskbarProperty =
            DependencyProperty.RegisterAttached("IsAutoHideTaskbar", typeof(bool), typeof(RadRibbonWindow), new PropertyMetadata(false));

        /// <summary>
        /// Gets the value of the IsAutoHideTaskbar. This attached property 
        /// is used to specify if the RadRibbonWindow is on a screen with taskbar which is set to autohide.
        /// </summary>
        /// <param name="obj">The component to get the IsAutoHideTaskbar for.</param>
        /// <returns>The value of the IsAutoHideTaskbar of the specified component.</returns>
        public static bool GetIsAutoHideTaskbar(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAutoHideTaskbarProperty);
        }

        internal static void SetIsAutoHideTaskbar(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAutoHideTaskbarProperty, value);
        }
        #endregion

        #region Properties

        public Visibility IconVisibility
        {
            get { return (Visibility)this.GetValue(IconVisibilityProperty); }
            set { this.SetValue(IconVisibilityProperty, value); }
        }

        public bool IsUsingGlass
        {
            get { return (bool)this.GetValue(IsUsingGlassProperty); }
            private set { this.SetValue(IsUsingGlassPropertyKey, value); }
        }
        #endregion

        /// <summary>
        /// Overrides can add behavior. The base version only reapplies the style to the held
        /// ribbon.
        /// </summary>
        protected virtual void OnTitleBarStyleChanged(Style oldValue, Style newValue)
        {
            this.TrySetRibbonTitleBarStyle();
        }

        #region automation
        /// <summary>
        /// Disabled mode exposes no peer, Basic mode uses the standard window peer, and any other
        /// mode uses the ribbon window peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }
            else if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }
            else
            {
                return new RibbonWindowAutomationPeer(this);
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Attaches the message hook first, because the button methods check the flag it sets.
        /// Buttons are hidden when Windows themes are off or a glass-off template is already
        /// applied.
        /// </summary>
        private void RadRibbonWindow_SourceInitialized(object sender, EventArgs e)
        {
            this.AttachToWindowInteropHandle();

            if (!IsWindowsThemeEnabled ||
                this.appliedTemplateName == Constants.AeroGlassOffTemplate ||
                this.appliedTemplateName == Constants.LunaTemplate ||
                this.appliedTemplateName == Constants.ClassicGlassOffTemplate)
            {
                this.HideNativeWindowButtons();
            }
        }

        private void RadRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.FixResizeBorderThickness();
        }

        /// <summary>
        /// Does nothing if the ribbon has been collected or has no WindowTitle yet;
        /// DisableGlassOnDecorator below follows the same rule.
        /// </summary>
        private void EnableGlassOnDecorator()
        {
            var ribbonView = this.ribbon.Target as RadRibbonView;

            if (ribbonView != null && ribbonView.WindowTitle != null)
            {
                ribbonView.WindowTitle.EnableAeroThemeGlassOnDecorator();
            }
        }

        private void DisableGlassOnDecorator()
        {
            var ribbonView = this.ribbon.Target as RadRibbonView;

            if (ribbonView != null && ribbonView.WindowTitle != null)
            {
                ribbonView.WindowTitle.DisableAeroThemeGlassOnDecorator();
            }
        }

        /// <summary>
        /// Handler the left mouse button down on the window icon to show a system menu and close the window.
        /// </summary>
        private void IconMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A single click routes through the system-menu command, which reaches
            // SystemMenuExecuted. A double click closes the window, and higher click counts do
            // nothing.
            if (e.ClickCount == 1)
            {
                if (SystemCommands.ShowSystemMenuCommand.CanExecute(null, this))
                {
                    SystemCommands.ShowSystemMenuCommand.Execute(null, this);
                }
            }
            else if (e.ClickCount == 2)
            {
                this.Close();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!this.IsTitleVisible)
            {
                this.FindAndModifyRibbonView();
            }
        }

        /// <summary>
        /// Borders and padding depend on window state. The ribbon's tab strip and title bar are
        /// refreshed once after the next layout pass, and the title bar width is trimmed or reset.
        /// </summary>
        private void RadRibbonWindow_StateChanged(object sender, EventArgs e)
        {
            this.FixResizeBorderThickness();
            this.FixWindowPadding();

            if (ribbon != null)
            {
                // One-shot subscription: the handler removes itself before doing anything, so
                // LayoutUpdated firing repeatedly does not repeat the refresh.
                this.LayoutUpdated += new EventHandler(RadRibbonWindow_LayoutUpdated);
            }

            FixWindowTitleBarWidth();
        }

        private readonly Thickness originalNonAeroChromeResizeBorderThickness;
        private readonly Thickness originalNonAeroCustomChromeResizeBorderThickness;
        private readonly Thickness originalAeroChromeResizeBorderThickness;
        private readonly Thickness originalGenericChromeResizeBorderThickness;

        /// <summary>
        /// Borders become zero when maximized, or when minimized while hidden from the taskbar.
        /// Otherwise the values saved in the constructor come back. windows10Chrome is not part of
        /// either branch.
        /// </summary>
        private void FixResizeBorderThickness()
        {
            if (this.WindowState == WindowState.Maximized || (this.WindowState == WindowState.Minimized && !this.ShowInTaskbar))
            {
                // disable resizing
                this.aeroChrome.ResizeBorderThickness = new Thickness(0);
                this.nonAeroChrome.ResizeBorderThickness = new Thickness(0);
                this.nonAeroCustomChrome.ResizeBorderThickness = new Thickness(0);
                this.genericChrome.ResizeBorderThickness = new Thickness(0);
            }
            else
            {
                // enable resizing
                this.aeroChrome.ResizeBorderThickness = this.originalAeroChromeResizeBorderThickness;
                this.nonAeroChrome.ResizeBorderThickness = this.originalNonAeroChromeResizeBorderThickness;
                this.nonAeroCustomChrome.ResizeBorderThickness = this.originalNonAeroCustomChromeResizeBorderThickness;
                this.genericChrome.ResizeBorderThickness = this.originalGenericChromeResizeBorderThickness;
            }
        }

        private void RadRibbonWindow_LayoutUpdated(object sender, EventArgs e)
        {
            // Removing an equal delegate detaches the handler added in
            // RadRibbonWindow_StateChanged, since delegates with the same target and method
            // compare equal.
            this.LayoutUpdated -= new EventHandler(RadRibbonWindow_LayoutUpdated);

            RadRibbonView ribbonView = this.ribbon.Target as RadRibbonView;
            if (ribbonView != null)
            {
                ribbonView.RefreshTabStripPanel();
                ribbonView.RefreshTitleBar();
            }
        }

        /// <summary>
        /// The result may be null. ModifyRibbonView then only recomputes margin and padding and
        /// keeps the current weak reference.
        /// </summary>
        private void FindAndModifyRibbonView()
        {
            RadRibbonView ribbonView = this.FindChildByType<RadRibbonView>();
            this.ModifyRibbonView(ribbonView);
        }

        private void RadRibbonView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.FixRootContentPresenterMargins();
        }

        /// <summary>
        /// Detaches from the unloaded ribbon and searches the content again, so a replacement
        /// ribbon is adopted. A null result leaves the previous weak reference in place.
        /// </summary>
        private void RibbonView_Unloaded(object sender, RoutedEventArgs e)
        {
            RadRibbonView rv = sender as RadRibbonView;

            if(rv != null)
            {
                rv.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(RadRibbonView_IsVisibleChanged);
                rv.Unloaded -= new RoutedEventHandler(RibbonView_Unloaded);
            }

            this.FindAndModifyRibbonView();
        }

        private void OnCollapsedChanged(object sender, RoutedEventArgs e)
        {
            this.FixRootContentPresenterMargins();
        }
        #endregion

        #region Fixers

        /// <summary>
        /// The top margin is 0 while a ribbon is visible and expanded, or its backstage is open.
        /// Otherwise the content is pushed down by a title bar height. Example: Windows themes on,
        /// Aero glass-off template, Theme Aero gives 22, then 22 - 4 = 18, and neither later branch
        /// applies, so the top is 18.
        /// </summary>
        private void FixRootContentPresenterMargins()
        {
            if (this.rootContentPresenter != null)
            {
                var ribbonView = this.ribbon.Target as RadRibbonView;

                var margin = new Thickness(0);

                if (ribbonView != null)
                {
                    if ((ribbonView.Visibility == Visibility.Visible && !ribbonView.IsCollapsed) ||
                        ribbonView.IsBackstageOpen)
                    {
                        // With IsTitleVisible true the existing margin is kept, yet the method
                        // still returns, so the title bar height below is not applied.
                        if (!this.IsTitleVisible)
                        {
                            this.rootContentPresenter.Margin = margin;
                        }

                        return;
                    }
                }

                double height = IsWindowsThemeEnabled ? Constants.WindowsThemesTitleBarHeight : Constants.TelerikThemesTitleBarHeight;

                // Order matters here: the Classic and Windows 10 checks below override this value.
                // Example: Classic Theme with the Classic glass-off template gives 18 when Windows
                // themes are on, and 28 when they are off.
                height = this.appliedTemplateName == Constants.AeroGlassOffTemplate ? Constants.WindowsThemesTitleBarHeight - 4 : height;

                if (this.Theme == Themes.Classic &&
                    this.appliedTemplateName != Constants.Windows8Template &&
                    this.appliedTemplateName != Constants.Windows10Template)
                {
                    height = IsWindowsThemeEnabled ? Constants.WindowsClassicThemesTitleBarHeight : Constants.TelerikThemesTitleBarHeight;
                }
                else if (this.appliedTemplateName == Constants.Windows10Template)
                {
                    height = Constants.Windows10ThemeTitleBarHeight;
                }

                margin.Top += height;
                this.rootContentPresenter.Margin = margin;
            }
        }

        /// <summary>
        /// Only the Windows 8, Aero glass-on and Aero glass-off templates change Padding; any other
        /// leaves it as it was. Example: glass-on template, normal state, glass frame left 8 gives
        /// padding left 8 - 4 = 4 and top 1. Maximized with a nonzero padded border gives left 8
        /// and top 3.
        /// </summary>
        private void FixWindowPadding()
        {
            var padding = new Thickness(0);
            bool isWindows8 = this.appliedTemplateName == Constants.Windows8Template;

            if (isWindows8 || this.appliedTemplateName == Constants.AeroGlassOnTemplate || this.appliedTemplateName == Constants.AeroGlassOffTemplate)
            {
                Thickness gft = this.aeroChrome.GlassFrameThickness;

                if (this.appliedTemplateName == Constants.AeroGlassOffTemplate)
                {
                    gft = this.nonAeroChrome.GlassFrameThickness;
                }

                padding.Left = gft.Left;
                padding.Right = gft.Right;
                padding.Bottom = gft.Bottom;

                // System metric for the padded window border width, also read by
                // FixGlassFrameThickness.
                int paddedBorder = NativeMethodsHelper.NativeMethods.GetSystemMetrics(SM.CXPADDEDBORDER);

                if (this.appliedTemplateName == Constants.AeroGlassOnTemplate)
                {
                    int offSet = 4;
                    if (this.WindowState == WindowState.Maximized && paddedBorder != 0)
                    {
                        offSet = 0;
                    }

                    padding.Left -= offSet;
                    padding.Right -= offSet;
                    padding.Bottom -= offSet;
                }

                // The glass-off template keeps a top padding of 0. Windows 8 uses 2 normally and 7
                // maximized, and the glass-on template uses 1 and 3.
                if (this.appliedTemplateName != Constants.AeroGlassOffTemplate)
                {
                    int normalTop = isWindows8 ? 2 : 1;
                    int maximizedTop = isWindows8 ? 7 : 3;
                    padding.Top = this.WindowState == WindowState.Maximized ? maximizedTop : normalTop;
                }

                this.Padding = padding;
            }
        }

        /// <summary>
        /// When minimized and hidden from the taskbar, the ribbon's title bar panel is trimmed by
        /// 95 for the Classic glass-off template and by 45 for the others. Every other state resets
        /// the panel. Nothing happens without a live ribbon.
        /// </summary>
        private void FixWindowTitleBarWidth()
        {
            if (this.ribbon.Target != null)
            {
                if (!this.ShowInTaskbar && this.WindowState == WindowState.Minimized)
                {
                    int offset = this.appliedTemplateName == Constants.ClassicGlassOffTemplate ? 95 : 45;
                    (this.ribbon.Target as RadRibbonView).TrimTitleBarPanel(offset);
                }
                else
                {
                    (this.ribbon.Target as RadRibbonView).ResetTitleBarPanel();
                }
            }
        }

        /// <summary>
        /// Requires a live ribbon, a non-null TitleBarStyle and a hidden title. A null style leaves
        /// the ribbon's current WindowTitleStyle in place.
        /// </summary>
        private void TrySetRibbonTitleBarStyle()
        {
            RadRibbonView rv = this.ribbon.Target as RadRibbonView;

            if (rv != null && GetValue(TitleBarStyleProperty) != null && !IsTitleVisible)
            {
                rv.WindowTitleStyle = this.TitleBarStyle;
            }
        }

        /// <summary>
        /// Only with Windows themes disabled is the default style key handed to StyleManager.
        /// </summary>
        private void SetDefaultStyleKey()
        {
            if (!IsWindowsThemeEnabled)
            {
                StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonWindow));
            }
        }

        /// <summary>
        /// Adds the padded-border metric to the aero resize border on the left, right and bottom,
        /// and to the glass frame on all four sides. When the metric is zero, the glass frame grows
        /// by 4 instead. Example: a metric of 4 grows each glass side by 4. Every call starts from
        /// the design values, so repeated calls do not add up.
        /// </summary>
        private void FixGlassFrameThickness()
        {
            const int padding = 4;
            int paddedBorder = NativeMethodsHelper.NativeMethods.GetSystemMetrics(SM.CXPADDEDBORDER);

            if (paddedBorder != 0)
            {
                // The resize border changes only when the metric is nonzero; otherwise it keeps
                // whatever value it last held.
                var rbt = designAeroChromeResizeBorderThickness;

                rbt.Left += paddedBorder;
                rbt.Right += paddedBorder;
                rbt.Bottom += paddedBorder;

                this.aeroChrome.ResizeBorderThickness = rbt;
            }

            paddedBorder = paddedBorder == 0 ? padding : paddedBorder;

            var thickness = designAeroChromeGlassFrameThickness;
            thickness.Left += paddedBorder;
            thickness.Right += paddedBorder;
            thickness.Top += paddedBorder;
            thickness.Bottom += paddedBorder;
            this.aeroChrome.GlassFrameThickness = thickness;
        }
        #endregion

        /// <summary>
        /// Dictionary keys of the templates, template part names, and the title bar heights added
        /// to the content's top margin.
        /// </summary>
        private static class Constants
        {
            internal const string WindowStyle = "RadRibbonWindowStyle";

            internal const string Windows8Template = "RibbonWindowAeroGlassOnWindows8Template";
            internal const string AeroGlassOnTemplate = "RibbonWindowAeroGlassOnTemplate";
            internal const string AeroGlassOffTemplate = "RibbonWindowAeroGlassOffTemplate";
            internal const string LunaTemplate = "RibbonWindowLunaGlassOffTemplate";
            internal const string ClassicGlassOffTemplate = "RibbonWindowClassicGlassOffTemplate";
            internal const string Windows10Template = "RibbonWindowAeroGlassOnWindows10Template";

            internal const string PartClientAreaBorder = "PART_ClientAreaBorder";
            internal const string PartRootContentPresenter = "PART_RootContentPresenter";
            internal const string PartIcon = "PART_Icon";

            internal const string DllPath = "/Telerik.Windows.Controls.RibbonView.2017.3.1116.1145;component/";

            internal const int TelerikThemesTitleBarHeight = 28;
            internal const int WindowsThemesTitleBarHeight = 22;
            internal const int WindowsClassicThemesTitleBarHeight = 18;
            internal const int Windows10ThemeTitleBarHeight = 28;

            internal const double WindowBorderAddition = 4;
        }
    }
}
