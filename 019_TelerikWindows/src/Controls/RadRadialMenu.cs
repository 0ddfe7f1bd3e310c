/*
 * Implements a circular menu control that works inline or as a context menu attached to any
 * element. The RadialContextMenu attached property binds the configured show and hide event names,
 * and tap-and-hold touch, to class-level Show and Hide commands. These run ShowRadialMenu and
 * HideRadialMenu through ActionService, so they queue behind running animations. IsOpen changes
 * are queued as well: each one raises Opening and then calls Open or Close, which drive the
 * RadialMenuModel views, the popup overlay and the Opened and Closed events. Radius factors and
 * the start angle are clamped in their change callbacks, and CalculateRingsAspectRatio turns them
 * into pixel radii whenever the template or a size changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.RadialMenu;
using Telerik.Windows.Controls.RadialMenu.Commands;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// RadRadialMenu is a radial menu control.
    /// </summary>
    [Bindable(BindableSupport.Default)]
    [TelerikToolboxCategoryAttribute("Navigation")]
    [DefaultEvent("SelectionChanged")]
    [ContentProperty("Items")]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public partial class RadRadialMenu : Control, INotifyPropertyChanged, IThemable
    {
        /// <summary>
        /// Lets one composed state string name several states; SetVisualState splits on it and
        /// applies each name in turn.
        /// </summary>
        internal const char VisualStateDelimiter = ',';
        /// <summary>
        /// Lower bound for AnimationSpeedFactor; a smaller assigned value is raised to this.
        /// </summary>
        internal const double AnimationSpeedFactorMinValue = 0.1;
        /// <summary>
        /// Static, so one speed setting applies to every menu instance.
        /// </summary>
        private static double animationSpeedFactor = 1.5;
        /// <summary>
        /// Identifies the RadialContextMenu dependency property.
        /// </summary>
        public static readonly DependencyProperty RadialContextMenuProperty = DependencyProperty.RegisterAttached("RadialContextMenu", typeof(RadRadialMenu), typeof(RadRadialMenu), new PropertyMetadata(OnRadialContextMenuChanged));

        /// <summary>
        /// Identifies the ShowToolTip dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowToolTipProperty = DependencyProperty.Register("ShowToolTip", typeof(bool), typeof(RadRadialMenu), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the StartAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register("StartAngle", typeof(double), typeof(RadRadialMenu), new PropertyMetadata(67.5, OnStartAnglePropertyChanged));
        /// <summary>
        /// Matches the StartAngle default, so StartAngleCache is valid before any change callback
        /// has run.
        /// </summary>
        double startAngleCache = 67.5;

        /// <summary>
        /// Identifies the InnerNavigationRadiusFactor dependency property.
        /// </summary>
        public static readonly DependencyProperty InnerNavigationRadiusFactorProperty = DependencyProperty.Register("InnerNavigationRadiusFactor", typeof(double), typeof(RadRadialMenu), new PropertyMetadata(0.85, OnInnerNavigationRadiusFactorPropertyChanged));

        /// <summary>
        /// Identifies the InnerRadiusFactor dependency property.
        /// </summary>
        public static readonly DependencyProperty InnerRadiusFactorProperty = DependencyProperty.Register("InnerRadiusFactor", typeof(double), typeof(RadRadialMenu), new PropertyMetadata(0.2, OnInnerRadiusFactorPropertyChanged));

        /// <summary>
        /// Identifies the OuterRadiusFactor dependency property.
        /// </summary>
        public static readonly DependencyProperty OuterRadiusFactorProperty = DependencyProperty.Register("OuterRadiusFactor", typeof(double), typeof(RadRadialMenu), new PropertyMetadata(1.0, OnOuterRadiusFactorPropertyChanged));

        /// <summary>
        /// Identifies the ContentMenuBackgroundStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentMenuBackgroundStyleProperty = DependencyProperty.Register("ContentMenuBackgroundStyle", typeof(Style), typeof(RadRadialMenu), new PropertyMetadata(null, OnContentMenuStylePropertyChanged));

        /// <summary>
        /// Identifies the NavigationMenuBackgroundStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty NavigationMenuBackgroundStyleProperty = DependencyProperty.Register("NavigationMenuBackgroundStyle", typeof(Style), typeof(RadRadialMenu), new PropertyMetadata(null, OnNavigationMenuStylePropertyChanged));

        /// <summary>
        /// Hold the last styles seen by the change callbacks; the CLR getters read these fields
        /// instead of calling GetValue.
        /// </summary>
        private Style contentMenuBackgroundStyleCache;
        private Style navigationMenuBackgroundStyleCache;

        /// <summary>
        /// Identifies the IsOpen dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadRadialMenu), new PropertyMetadata(false, OnIsOpenChanged));
        /// <summary>
        /// Identifies the StaysOpenOnShowProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty StaysOpenOnShowProperty = DependencyProperty.Register("StaysOpenOnShow", typeof(bool), typeof(RadRadialMenu), new PropertyMetadata(false));

        /// <summary>
        ///  Identifies the PreviewToolTipOpen routed event.
        /// </summary>
        public static readonly RoutedEvent PreviewToolTipOpenEvent = EventManager.RegisterRoutedEvent("PreviewToolTipOpen", RoutingStrategy.Bubble, typeof(MenuToolTipEventHandler), typeof(RadRadialMenu));

        /// <summary>
        /// Identifies the PopupPlacement DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty PopupPlacementProperty =
            DependencyProperty.Register("PopupPlacement", typeof(PlacementMode), typeof(RadRadialMenu), new PropertyMetadata(PlacementMode.Right));

        /// <summary>
        /// Identifies the PopupHorizontalOffset DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty PopupHorizontalOffsetProperty =
            DependencyProperty.Register("PopupHorizontalOffset", typeof(double), typeof(RadRadialMenu), null);

        /// <summary>
        /// Identifies the PopupVerticalOffset DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty PopupVerticalOffsetProperty =
            DependencyProperty.Register("PopupVerticalOffset", typeof(double), typeof(RadRadialMenu), null);

        /// <summary>
        /// Identifies the OuterBorderPadding DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OuterBorderPaddingProperty =
            DependencyProperty.Register("OuterBorderPadding", typeof(double), typeof(RadRadialMenu), new PropertyMetadata(3.0));

        /// <summary>
        ///  Identifies the Navigated routed event.
        /// </summary>
        public static readonly RoutedEvent NavigatedEvent = EventManager.RegisterRoutedEvent("Navigated", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadRadialMenu));

        /// <summary>
        ///  Identifies the Opened routed event.
        /// </summary>
        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent("Opened", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadRadialMenu));

        /// <summary>
        ///  Identifies the Closed routed event.
        /// </summary>
        public static readonly RoutedEvent ClosedEvent = EventManager.RegisterRoutedEvent("Closed", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadRadialMenu));

        /// <summary>
        ///  Identifies the Opening routed event.
        /// </summary>
        public static readonly RoutedEvent OpeningEvent = EventManager.RegisterRoutedEvent("Opening", RoutingStrategy.Direct, typeof(RadRoutedEventHandler), typeof(RadRadialMenu));

        /// <summary>
        /// Identifies the ShowEventName dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowEventNameProperty = DependencyProperty.Register("ShowEventName", typeof(string), typeof(RadRadialMenu), new PropertyMetadata(OnShowEventNameChanged));

        /// <summary>
        /// Identifies the HideEventName dependency property.
        /// </summary>
        public static readonly DependencyProperty HideEventNameProperty = DependencyProperty.Register("HideEventName", typeof(string), typeof(RadRadialMenu), new PropertyMetadata(OnHideEventNameChanged));

        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable<IRadialMenuItem>), typeof(RadRadialMenu), new PropertyMetadata(null, OnItemsSourcePropertyChanged));

        /// <summary>
        /// True until the first ItemsSource change. After that, every further change closes an open
        /// menu, even when the old value was null.
        /// </summary>
        private bool firstTimeItemsSourceSet = true;

        /// <summary>
        /// Built in the constructor and exposed through CommandService; Open, Close, NavigateBack
        /// and NavigateToView all run through it.
        /// </summary>
        private CommandService commandService;

        /// <summary>
        /// The element the attached property was set on. Later changes to ShowEventName or
        /// HideEventName edit that element's event bindings. It is held weakly so the menu does not
        /// keep the element alive.
        /// </summary>
        private WeakReference eventListenerTargetElementReference;
        /// <summary>
        /// The element the menu is currently shown for; held weakly so a removed element can still
        /// be collected.
        /// </summary>
        private WeakReference targetElementReference;

        /// <summary>
        /// True only when the current template supplied both the radial panel and the centre
        /// button.
        /// </summary>
        private bool isTemplateApplied;

        /// <summary>
        /// Set when IsOpen is already true as the template is applied. OnRadRadialMenuSizeChanged
        /// then performs the open once the control has a size, so the rings can be measured.
        /// </summary>
        private bool openRequested;

        /// <summary>
        /// Records whether the last Opening event was handled. A handled Opening cancels the open,
        /// and the IsOpen=false that follows must then skip Close and the button reset.
        /// </summary>
        private bool openingHandled;

        /// <summary>
        /// Class command bindings on FrameworkElement let a Show or Hide command raised on any
        /// element reach the static handlers, with that element as sender.
        /// </summary>
        static RadRadialMenu()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRadialMenu), new FrameworkPropertyMetadata(typeof(RadRadialMenu)));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(RadialMenuCommands.Show, new ExecutedRoutedEventHandler(OnShowCommandInvoke)));
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(RadialMenuCommands.Hide, new ExecutedRoutedEventHandler(OnHideCommandInvoke)));
        }

        /// <summary>
        /// Initializes a new instance of the RadRadialMenu class.
        /// </summary>
        public RadRadialMenu()
        {
            // Model must be created before Items is touched, because Items forwards to
            // Model.MenuItems; that is why the CollectionChanged subscription comes last.
            TelerikLicense.Verify(this);
            this.ItemContainerGenerator = new RadialMenuItemContainerGenerator();
            this.Model = new RadialMenuModel(this);
            this.HitTestService = new HitTestService(this);
            this.VisualstateService = new VisualStateService(this);
            this.commandService = new CommandService(this);
            this.SizeChanged += this.OnRadRadialMenuSizeChanged;
            // One tooltip popup per instance; OnTemplateApplied moves it into the panel of each
            // new template.
            this.TooltipPopup = new Popup();
            this.TooltipPopup.AllowsTransparency = true;
            this.Loaded += this.OnRadRadialMenuLoaded;
            this.MenuToolTipContent = new MenuToolTip();
            this.TooltipPopup.Child = this.MenuToolTipContent;
            this.Items.CollectionChanged += this.OnItemsCollectionChanged;
        }

        /// <summary>
        /// Represents the method that will handle PreviewToolTipOpen and ToolTip open events.
        /// </summary>
        public delegate void MenuToolTipEventHandler(object sender, MenuToolTipEventArgs e);

        /// <summary>
        /// Occurs before ToolTip is about to show and enables canceling the event.
        /// </summary>
        public event MenuToolTipEventHandler PreviewToolTipOpen
        {
            add { this.AddHandler(PreviewToolTipOpenEvent, value); }
            remove { this.RemoveHandler(PreviewToolTipOpenEvent, value); }
        }

        /// <summary>
        /// Occurs when the RadRadialMenu navigates to a new child item.
        /// </summary>
        [SRCategory("Behavior")]
        public event RadRoutedEventHandler Navigated
        {
            add { this.AddHandler(NavigatedEvent, value); }
            remove { this.RemoveHandler(NavigatedEvent, value); }
        }

        /// <summary>
        /// Occurs when the RadRadialMenu is opened.
        /// </summary>
        [SRCategory("Behavior")]
        public event RadRoutedEventHandler Opened
        {
            add { this.AddHandler(OpenedEvent, value); }
            remove { this.RemoveHandler(OpenedEvent, value); }
        }

        /// <summary>
        /// Occurs when the RadRadialMenu is closed.
        /// </summary>
        [SRCategory("Behavior")]
        public event RadRoutedEventHandler Closed
        {
            add { this.AddHandler(ClosedEvent, value); }
            remove { this.RemoveHandler(ClosedEvent, value); }
        }

        /// <summary>
        /// Occurs when the RadRadialMenu is about to open.
        /// </summary>
        [SRCategory("Behavior")]
        public event RadRoutedEventHandler Opening
        {
            add { this.AddHandler(OpeningEvent, value); }
            remove { this.RemoveHandler(OpeningEvent, value); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when the selection changes in the MenuView.
        /// </summary>
        public event EventHandler<MenuSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Gets or sets the animation speed factor.
        /// </summary>
        public static double AnimationSpeedFactor
        {
            get
            {
                return RadRadialMenu.animationSpeedFactor;
            }
            set
            {
                // Clamped only from below: 0.05 becomes 0.1, while 5 is kept as given.
                RadRadialMenu.animationSpeedFactor = value < AnimationSpeedFactorMinValue ? AnimationSpeedFactorMinValue : value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the quick mode is enabled.
        /// </summary>
        public static bool EnableQuickMode
        {
            get
            {
                // Quick mode is the inverse of ActionService's shared animation switch, so it
                // affects every menu. With animations off, ExecuteAction runs actions at once
                // instead of queueing them.
                return !ActionService.Instance.AnimationsEnabled;
            }
            set
            {
                ActionService.Instance.AnimationsEnabled = !value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadRadialMenu stays open immediately after show.
        /// </summary>
        public bool StaysOpenOnShow
        {
            get
            {
                return (bool)GetValue(RadRadialMenu.StaysOpenOnShowProperty);
            }
            set
            {
                SetValue(RadRadialMenu.StaysOpenOnShowProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item's tooltip is shown.
        /// </summary>
        public bool ShowToolTip
        {
            get { return (bool)GetValue(RadRadialMenu.ShowToolTipProperty); }
            set { SetValue(RadRadialMenu.ShowToolTipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup placement value.
        /// </summary>
        public PlacementMode PopupPlacement
        {
            get
            {
                return (PlacementMode)this.GetValue(PopupPlacementProperty);
            }
            set
            {
                this.SetValue(PopupPlacementProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the popup horizontal offset.
        /// </summary>
        public double PopupHorizontalOffset
        {
            get
            {
                return (double)this.GetValue(PopupHorizontalOffsetProperty);
            }
            set
            {
                this.SetValue(PopupHorizontalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the popup vertical offset.
        /// </summary>
        public double PopupVerticalOffset
        {
            get
            {
                return (double)this.GetValue(PopupVerticalOffsetProperty);
            }
            set
            {
                this.SetValue(PopupVerticalOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the outer border padding.
        /// </summary>
        public double OuterBorderPadding
        {
            get
            {
                return (double)this.GetValue(OuterBorderPaddingProperty);
            }
            set
            {
                this.SetValue(OuterBorderPaddingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the menu is open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return (bool)this.GetValue(RadRadialMenu.IsOpenProperty);
            }
            set
            {
                this.SetValue(RadRadialMenu.IsOpenProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the StartAngle property.
        /// </summary>
        public double StartAngle
        {
            get { return (double)this.GetValue(RadRadialMenu.StartAngleProperty); }
            set { this.SetValue(RadRadialMenu.StartAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the InnerNavigationRadiusFactor property.
        /// </summary>
        public double InnerNavigationRadiusFactor
        {
            get { return (double)this.GetValue(RadRadialMenu.InnerNavigationRadiusFactorProperty); }
            set { this.SetValue(RadRadialMenu.InnerNavigationRadiusFactorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the InnerRadiusFactor property.
        /// </summary>
        public double InnerRadiusFactor
        {
            get { return (double)this.GetValue(RadRadialMenu.InnerRadiusFactorProperty); }
            set { this.SetValue(RadRadialMenu.InnerRadiusFactorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the OuterRadiusFactor property.
        /// </summary>
        public double OuterRadiusFactor
        {
            get { return (double)this.GetValue(RadRadialMenu.OuterRadiusFactorProperty); }
            set { this.SetValue(RadRadialMenu.OuterRadiusFactorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ContentMenuBackgroundStyle property.
        /// </summary>
        public Style ContentMenuBackgroundStyle
        {
            get
            {
                // Returns the field filled by OnContentMenuStylePropertyChanged, so a value from a
                // style or binding is visible here once that callback has run.
                return this.contentMenuBackgroundStyleCache;
            }
            set
            {
                this.SetValue(RadRadialMenu.ContentMenuBackgroundStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the NavigationMenuBackgroundStyle property.
        /// </summary>
        public Style NavigationMenuBackgroundStyle
        {
            get
            {
                // Same caching scheme as ContentMenuBackgroundStyle, filled by
                // OnNavigationMenuStylePropertyChanged.
                return this.navigationMenuBackgroundStyleCache;
            }
            set
            {
                this.SetValue(RadRadialMenu.NavigationMenuBackgroundStyleProperty, value);
            }
        }

        ///<summary>
        /// Gets the commands manager for the RadialMenu.
        /// </summary>
        public CommandService CommandService
        {
            get
            {
                return this.commandService;
            }
        }

        /// <summary>
        /// Gets the RadialMenu commands collection.
        /// </summary>
        public CommandCollection<RadRadialMenu> Commands
        {
            get
            {
                return this.CommandService.UserCommands;
            }
        }

        /// <summary>
        /// Gets or sets the name of the event, which triggers the context menu.
        /// </summary>
        public string ShowEventName
        {
            get
            {
                return (string)this.GetValue(RadRadialMenu.ShowEventNameProperty);
            }
            set
            {
                this.SetValue(RadRadialMenu.ShowEventNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the event, which hides the context menu.
        /// </summary>
        public string HideEventName
        {
            get
            {
                return (string)this.GetValue(RadRadialMenu.HideEventNameProperty);
            }
            set
            {
                this.SetValue(RadRadialMenu.HideEventNameProperty, value);
            }
        }

        /// <summary>
        /// Gets the items collection.
        /// </summary>
        public ObservableCollection<RadRadialMenuItem> Items
        {
            get
            {
                // Items is the model's collection itself, so edits here change what the model lays
                // out directly.
                return this.Model.MenuItems;
            }
        }

        /// <summary>
        /// Gets or sets the items collection for data binding.
        /// </summary>
        public IEnumerable<IRadialMenuItem> ItemsSource
        {
            get { return (IEnumerable<IRadialMenuItem>)GetValue(RadRadialMenu.ItemsSourceProperty); }
            set { SetValue(RadRadialMenu.ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets items container generator.
        /// </summary>
        public RadialMenuItemContainerGenerator ItemContainerGenerator { get; private set; }

        /// <summary>
        /// Gets the target element of the radialMenu.
        /// </summary>
        public FrameworkElement TargetElement
        {
            get
            {
                // Returns null both when no target was ever set and when the weakly held element
                // has been collected.
                if (this.targetElementReference == null || !this.targetElementReference.IsAlive)
                {
                    return null;
                }
                return this.targetElementReference.Target as FrameworkElement;
            }
            internal set
            {
                // Acts only on a real change: from one element to another, from an element to
                // null, or from null to an element. Setting the current element again does
                // nothing.
                if((this.targetElementReference != null && this.targetElementReference.Target != value) ||
                    (this.targetElementReference == null && value != null))
                {
                    // The Unloaded handler must be removed while TargetElement still returns the
                    // old element, because RemoveHandlers reads it.
                    if(this.targetElementReference != null && this.targetElementReference.IsAlive)
                    {
                        this.RemoveHandlers();
                    }
                    if(value == null)
                    {
                        this.targetElementReference = null;
                    }
                    else
                    {
                        // Stored before AttachHandlers runs, because AttachHandlers subscribes
                        // through the TargetElement getter.
                        this.targetElementReference = new WeakReference(value);
                        if(this.targetElementReference.IsAlive)
                        {
                            this.AttachHandlers();
                        }
                    }
                        this.OnPropertyChanged("TargetElement");
                    // Items are re-queried against the new target after every change, including a
                    // reset to null.
                    this.Model.InvalidateRequerySuggested(this.Items);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the test mode is enabled. The delay between the actions actions in ActionService is skipped during tests.
        /// </summary>
        internal static bool IsInTestMode { get; set; }

        /// <summary>
        /// Weak reference to the context menu shown most recently, shared by all instances. It is
        /// used to close that menu when another opens or when the window is deactivated.
        /// </summary>
        internal static WeakReference LastOpenedMenu { get; set; }

        internal RadialPanel RadialMenuPanel { get; private set; }

        /// <summary>
        /// Pixel radii written by CalculateRingsAspectRatio from the factor properties and the
        /// control size.
        /// </summary>
        internal double InnerRadiusCache { get; set; }

        internal double InnerNavigationRadiusCache { get; set; }

        internal double OuterRadiusCache { get; set; }

        /// <summary>
        /// Kept in step with StartAngle by OnStartAnglePropertyChanged, so internal code can read
        /// the angle without a dependency property lookup.
        /// </summary>
        internal double StartAngleCache
        {
            get
            {
                return startAngleCache;
            }
            set
            {
                startAngleCache = value;
            }
        }

        internal RadialMenuModel Model { get; set; }

        internal HitTestService HitTestService { get; set; }

        internal VisualStateService VisualstateService { get; set; }

        internal RadialMenuButton MenuButton { get; set; }

        internal Popup TooltipPopup { get; private set; }

        internal MenuToolTip MenuToolTipContent { get; set; }

        internal bool ItemsSourceUsed { get; set; }

        internal bool UpdateItemsFromItemsSourceOperation { get; set; }

        protected internal bool IsTemplateApplied
        {
            get
            {
                return this.isTemplateApplied;
            }
        }

        /// <summary>
        /// Gets the a value that indicates the RadRadialMenu of the specified DependencyObject.
        /// </summary>
        public static RadRadialMenu GetRadialContextMenu(DependencyObject obj)
        {
            // Null input yields null instead of throwing, and the setter below ignores null in the
            // same way.
            if (obj != null)
            {
                return (RadRadialMenu)obj.GetValue(RadRadialMenu.RadialContextMenuProperty);
            }
            return null;
        }

        /// <summary>
        /// Sets the specified RadRadialMenu value to specified DependencyObject.
        /// </summary>
        public static void SetRadialContextMenu(DependencyObject obj, RadRadialMenu value)
        {
            if (obj != null)
            {
                obj.SetValue(RadRadialMenu.RadialContextMenuProperty, value);
            }
        }

        /// <summary>
        /// Performs a custom action when a template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            bool recreateMenu = false;

            // Replacing the template while the menu is open closes it first and reopens it
            // afterwards, so the new template parts go through a full open.
            if (this.IsOpen && this.IsTemplateApplied)
            {
                this.IsOpen = false;
                recreateMenu = true;
            }

            this.isTemplateApplied = this.ApplyTemplateCore();
            // New template parts need new layers, so the model is told its layers are no longer
            // initialised.
            this.Model.LayersInitialized = false;

            if (this.isTemplateApplied)
            {
                this.OnTemplateApplied();
            }

            base.OnApplyTemplate();

            if (recreateMenu)
            {
                // Deferred through the Dispatcher so the reopen comes after the current template
                // pass has finished.
                this.Dispatcher.BeginInvoke(new Action(() => this.IsOpen = true));
            }
        }

        /// <summary>
        /// Loads the default control style.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadRadialMenu));
        }

        /// <summary>
        /// Computes the start angle of a child ring so that the children are centred around the
        /// current angle in 45° steps. For 5 children, half is 2, so an angle of 90 gives 0. For 4
        /// children, half 2 drops to 1, so 90 gives 45. For 3 children at 30, the result is -15,
        /// which wraps to 345.
        /// </summary>
        internal static double GetNextLevelStartAngle(double currentStartAngle, int childrenCount)
        {
            int halfChildCount = childrenCount / 2;
            if (halfChildCount > 0 && childrenCount % 2 == 0)
            {
                halfChildCount--;
            }

            if (currentStartAngle - halfChildCount * 45 < 0)
            {
                return currentStartAngle + 360 - halfChildCount * 45;
            }

            return currentStartAngle - halfChildCount * 45;
        }

        /// <summary>
        /// Queues two steps. The first closes the last opened menu when this element's menu is not
        /// already shown for it. The second attaches the menu to the element. Because both steps
        /// are queued behind running animations, the hide finishes before the new attach starts.
        /// </summary>
        internal static void ShowRadialMenu(FrameworkElement targetElement)
        {
            ExecuteAction(new DelegateAction(() =>
            {
                RadRadialMenu newMenu = RadRadialMenu.GetRadialContextMenu(targetElement);
                if (newMenu != null && newMenu.TargetElement != targetElement)
                {
                    // hide last opened menu
                    if (LastOpenedMenu != null && LastOpenedMenu.IsAlive && LastOpenedMenu.Target != null)
                    {
                        RadRadialMenu lastOpened = LastOpenedMenu.Target as RadRadialMenu;
                        if (lastOpened.targetElementReference != null && lastOpened.targetElementReference.IsAlive)
                        {
                            RadRadialMenu.HideRadialMenu(lastOpened.targetElementReference.Target as FrameworkElement);
                        }
                    }
                }
            }));

            ExecuteAction(new DelegateAction(() =>
            {
                RadRadialMenu menu = RadRadialMenu.GetRadialContextMenu(targetElement);
                if (menu != null && menu.TargetElement != targetElement)
                {
                    menu.TargetElement = targetElement;
                    menu.Attach(targetElement);
                    // A zero desired size means the rings have no radius yet, so overlay size and
                    // offsets would come out as zero. OnOwnerLayoutUpdated applies them after the
                    // first layout pass instead.
                    if (menu.DesiredSize.Height == 0 || menu.DesiredSize.Width == 0)
                    {
                        menu.LayoutUpdated += menu.OnOwnerLayoutUpdated;
                    }
                    else
                    {
                        menu.PrepareOverlayAndPopup();
                    }

                    // With StaysOpenOnShow the menu opens as soon as it is shown; otherwise only
                    // the centre button is shown until it is pressed.
                    if (menu.StaysOpenOnShow)
                    {
                        menu.IsOpen = true;
                    }
                }
            }));
        }

        /// <summary>
        /// Close is queued before detach, so the closing transition runs while the popup is still
        /// attached. OnDetached also drops any pending LayoutUpdated handler left by
        /// ShowRadialMenu.
        /// </summary>
        internal static void HideRadialMenu(FrameworkElement targetElement)
        {
            RadRadialMenu menu = RadRadialMenu.GetRadialContextMenu(targetElement);
            if (menu != null)
            {
                if (menu.IsOpen)
                {
                    ExecuteAction(new DelegateAction(() =>
                    {
                        menu.IsOpen = false;
                    }));
                }
                ExecuteAction(new DelegateAction(() =>
                {
                    menu.OnDetached(targetElement);
                    menu.Detach();
                }));
            }
        }

        /// <summary>
        /// Only a back navigation carries the start angle into the context; a forward navigation
        /// leaves StartAngle unset.
        /// </summary>
        internal void RaiseNavigateCommand(RadRadialMenuItem targetMenuSegment, RadRadialMenuItem sourceMenuItem, double startAngle, bool isBackButtonPressed = false)
        {
            NavigateContext context = new NavigateContext() { MenuItemTarget = targetMenuSegment, MenuItemSource = sourceMenuItem, IsBackButtonPressed = isBackButtonPressed };
            if (isBackButtonPressed)
            {
                context.StartAngle = startAngle;
            }

            this.CommandService.ExecuteCommand(CommandId.NavigateToView, context);
        }

        internal void RaiseRoutedEvent(RoutedEvent routedEvent)
        {
            this.RaiseEvent(new RadRoutedEventArgs(routedEvent, this));
        }

        /// <summary>
        /// Shows the model view and, for a context menu, the overlay. It then recomputes the ring
        /// radii and restores the layout start angle from the first recorded level before raising
        /// Opened.
        /// </summary>
        internal void Open()
        {
            if (this.TargetElement != null && !this.popup.IsOpen && this.TargetElement != null && RadRadialMenu.GetRadialContextMenu(this.TargetElement) == this.TargetElement)
            {
                RadRadialMenu.ShowRadialMenu(this.TargetElement);
            }

            this.Model.ShowView();

            // Inline menus have no target and no popup, so the overlay handler is wired only for
            // context use.
            if (this.TargetElement != null)
            {
                this.DisplayOverlay();
            }

            this.CalculateRingsAspectRatio();
            // The start angle of the first recorded level is restored so the rings line up with
            // the stored navigation state.
            if (this.Model.ViewState.StartAngleLevels.Count > 0)
            {
                this.Model.Layout.StartAngle = this.Model.ViewState.StartAngleLevels[0];
                this.Model.UpdateRingsRadius();
            }

            this.RaiseRoutedEvent(OpenedEvent);
        }

        /// <summary>
        /// Reverses Open: hides the view, the overlay and the tooltip, then resets the model's view
        /// state before raising Closed.
        /// </summary>
        internal void Close()
        {
            this.Model.HideView();

            if (this != null)
            {
                this.HideOverlay();
            }

            MenuToolTipContent.HideToolTip(false);
            this.Model.ResetViewState();
            this.RaiseRoutedEvent(ClosedEvent);
        }

        internal T GetTemplatePartField<T>(string name) where T : DependencyObject
        {
            return this.GetTemplateChild(name) as T;
        }

        /// <summary>
        /// Detaching first keeps a layer from being added to the panel twice when it is initialised
        /// again for the same panel.
        /// </summary>
        internal void InitializeLayer(LayerBase layer)
        {
            layer.DetachFromPanel(this.RadialMenuPanel);
            layer.AttachToPanel(this.RadialMenuPanel);
            layer.Owner = this;
        }

        internal void DestroyLayer(LayerBase layer)
        {
            layer.DetachFromPanel(this.RadialMenuPanel);
            layer.Owner = null;
        }

        /// <summary>
        /// Ignores clicks while an animation is running. A navigate item takes priority: when it
        /// can navigate, the menu moves into it. When a navigate item is hit that cannot navigate,
        /// nothing is clicked, even if a segment lies under the same point. Hover state is
        /// refreshed afterwards, because the content under the point may have changed.
        /// </summary>
        internal void ClickItem(Point point)
        {
            //do not allow actions during animations
            if (ActionService.Instance.ActionInProgress)
            {
                return;
            }

            // Materialised once, so both type filters below read the same hit results.
            var items = this.HitTestService.HitTest(point).ToList();

            RadialNavigateItem navigateItem = items.OfType<RadialNavigateItem>().FirstOrDefault();
            RadialSegment menuItem = items.OfType<RadialSegment>().FirstOrDefault();

            if (navigateItem != null && navigateItem.TargetItem != null && navigateItem.TargetItem.CanNavigate)
            {
                // The first menu level is passed as the navigation source, along with the hit
                // item's slot angle.
                this.RaiseNavigateCommand(navigateItem.TargetItem, this.Model.ViewState.MenuLevels.FirstOrDefault(), navigateItem.LayoutSlot.StartAngle);
            }
            else if (navigateItem == null && menuItem != null && menuItem.TargetItem.IsEnabled)
            {
                menuItem.TargetItem.OnClickInternal();
            }

            this.UpdateItemHoverState(point);
        }

        internal void UpdateItemHoverState(Point point)
        {
            IEnumerable<RadialSegment> items = this.HitTestService.HitTest(point);
            RadialSegment item = items.OfType<RadialSegment>().FirstOrDefault();
            // Disabled items get no hover state, and passing null clears the current hover.
            RadialSegment itemWithHover = item != null && item.TargetItem.IsEnabled ? item : null;

            this.VisualstateService.UpdateItemHoverState(itemWithHover);
        }

        protected internal virtual void OnSelectionChanged(RadRadialMenuItem item)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new MenuSelectionChangedEventArgs() { Item = item });
            }
        }

        protected internal virtual void UpdateVisualState(bool animate)
        {
            // Does nothing until the template has been applied, because there are no states to
            // move to before that.
            if (!this.CanUpdateVisualState())
            {
                return;
            }

            string newState = this.ComposeVisualStateName();
            this.SetVisualState(newState, animate);
        }

        /// <summary>
        /// Raises the bubbling preview event and returns the args, so the caller can read the
        /// placement, offsets or cancellation that handlers set.
        /// </summary>
        protected internal virtual MenuToolTipEventArgs OnPreviewToolTipOpen(RadRadialMenuItem menuItem, PlacementMode placement, double horizontalOffset, double verticalOffset, double outerRadius)
        {
            MenuToolTipEventArgs args = new MenuToolTipEventArgs(RadRadialMenu.PreviewToolTipOpenEvent, menuItem);
            args.Placement = placement;
            args.HorizontalOffset = horizontalOffset;
            args.VerticalOffset = verticalOffset;
            args.OuterRadius = outerRadius;
            this.RaiseEvent(args);
            return args;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Apply default style
            StyleManager.SetDefaultStyleKey(this, typeof(RadRadialMenu));
        }

        /// <summary>
        /// Looks up both named parts and hooks their events. It returns true only when both parts
        /// exist. A false result keeps IsTemplateApplied false, which blocks visual states, ring
        /// sizing and opening.
        /// </summary>
        protected bool ApplyTemplateCore()
        {
            this.RadialMenuPanel = this.GetTemplatePartField<RadialPanel>("PART_RadialPanel");
            if (this.RadialMenuPanel != null)
            {
                this.RadialMenuPanel.SizeChanged += this.OnRadialMenuPanelSizeChanged;
            }

            this.MenuButton = this.GetTemplatePartField<RadialMenuButton>("PART_RadialButton");
            if (this.MenuButton != null)
            {
                this.MenuButton.Click += this.OnMainButtonPressed;
            }

            bool isTemplateApplied = this.RadialMenuPanel != null && this.MenuButton != null;

            return isTemplateApplied;
        }

        /// <summary>
        /// Applies each comma-separated name in order, so "Normal,Closed" becomes two GoToState
        /// calls; a null or empty string does nothing.
        /// </summary>
        protected virtual void SetVisualState(string state, bool animate)
        {
            if (string.IsNullOrEmpty(state))
            {
                return;
            }

            string[] states = state.Split(RadRadialMenu.VisualStateDelimiter);
            foreach (string stateName in states)
            {
                VisualStateManager.GoToState(this, stateName, animate);
            }
        }

        /// <summary>
        /// Only Disabled and Normal are produced here; derived classes can compose longer lists
        /// with VisualStateDelimiter.
        /// </summary>
        protected virtual string ComposeVisualStateName()
        {
            if (!this.IsEnabled)
            {
                return "Disabled";
            }

            return "Normal";
        }

        protected virtual bool CanUpdateVisualState()
        {
            return this.isTemplateApplied;
        }

        protected void OnTemplateApplied()
        {
            // A popup can have only one parent, so the shared tooltip popup is removed from the
            // previous template's panel before it is added to the new one.
            if (this.TooltipPopup != null && this.TooltipPopup.Parent != null && this.TooltipPopup.Parent is RadialPanel)
            {
                (this.TooltipPopup.Parent as RadialPanel).Children.Remove(this.TooltipPopup);
            }

            this.UpdateVisualState(false);
            this.CalculateRingsAspectRatio();
            // Ring radii are computed before the layers are initialised, so the layers start from
            // current sizes.
            this.Model.InitializeLayers();
            this.Model.UpdateItemsSelection(this.Items);
            if (this.IsOpen)
            {
                // An open requested before the template arrived is deferred to the next size
                // change, when the rings can be measured.
                this.openRequested = true;
            }

            this.RadialMenuPanel.Children.Add(this.TooltipPopup);
            this.MenuToolTipContent.Owner = this;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The null checks guard against direct calls to these overrides with no event args.
            if (e != null)
            {
                this.UpdateItemHoverState(e.GetPosition(this));
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (e != null)
            {
                this.VisualstateService.UpdateItemHoverState(null);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (e != null)
            {
                // A click is handled on button release, at the position relative to the menu.
                this.ClickItem(e.GetPosition(this));
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Chooses the peer by the global automation mode: no peer when disabled, the base
            // control peer in basic mode, and the menu's own peer otherwise.
            switch (Telerik.Windows.Automation.Peers.AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadRadialMenuAutomationPeer(this);
            }
        }

        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local before the null check, so a handler removed on
            // another thread between the check and the call does not cause a null call.
            var propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// With animations on, actions join the ActionService queue and run after the animations in
        /// progress; in quick mode they run at once, synchronously.
        /// </summary>
        private static void ExecuteAction(DelegateAction attachDelegateAction)
        {
            if (ActionService.Instance.AnimationsEnabled)
            {
                ActionService.Instance.PushAction(attachDelegateAction);
            }
            else
            {
                attachDelegateAction.Execute();
            }
        }

        /// <summary>
        /// Applies only when a menu is set on a UIElement. It records that element, adds event
        /// bindings that raise Show and Hide for the configured names, and registers a tap-and-hold
        /// handler. The touch handler is removed before it is added, so setting the property again
        /// leaves a single handler.
        /// </summary>
        private static void OnRadialContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newMenu = e.NewValue as RadRadialMenu;
            UIElement element = d as UIElement;

            if (element != null && newMenu != null)
            {
                newMenu.eventListenerTargetElementReference = new WeakReference(d);

                if (newMenu != null && newMenu.eventListenerTargetElementReference.Target != null && newMenu.eventListenerTargetElementReference.IsAlive)
                {
                    var eventss = EventToCommandBehavior.GetEventBindings(newMenu.eventListenerTargetElementReference.Target as UIElement);
                    // Names still empty at this point are bound later by OnShowEventNameChanged
                    // and OnHideEventNameChanged, through the recorded element.
                    if (!string.IsNullOrEmpty(newMenu.ShowEventName))
                    {
                        eventss.Add(new EventBinding() { EventName = newMenu.ShowEventName, Command = RadialMenuCommands.Show });
                    }
                    if (!string.IsNullOrEmpty(newMenu.HideEventName))
                    {
                        eventss.Add(new EventBinding() { EventName = newMenu.HideEventName, Command = RadialMenuCommands.Hide });
                    }

                    TouchManager.RemoveTapHoldAndReleaseEventHandler(element, TapHoldAndReleaseFired);
                    TouchManager.AddTapHoldAndReleaseEventHandler(element, TapHoldAndReleaseFired, true);
                }
            }
        }

        /// <summary>
        /// Touch tap-and-hold opens the element's menu directly, without going through the Show
        /// command.
        /// </summary>
        static void TapHoldAndReleaseFired(object sender, System.Windows.Input.TouchEventArgs e)
        {
            var targetElement = sender as FrameworkElement;
            if (targetElement != null)
            {
                RadRadialMenu radialMenu = targetElement.GetValue(RadRadialMenu.RadialContextMenuProperty) as RadRadialMenu;
                if (radialMenu != null)
                {
                    RadRadialMenu.ShowRadialMenu(targetElement);
                }
            }
        }

        /// <summary>
        /// Closes the last opened context menu, if its target is still alive, when its window loses
        /// activation.
        /// </summary>
        private static void OnParentWindowDeactivated(object sender, EventArgs e)
        {
            if (LastOpenedMenu != null && LastOpenedMenu.IsAlive && LastOpenedMenu.Target != null)
            {
                RadRadialMenu lastOpened = LastOpenedMenu.Target as RadRadialMenu;
                if (lastOpened.targetElementReference != null && lastOpened.targetElementReference.IsAlive)
                {
                    RadRadialMenu.HideRadialMenu(lastOpened.targetElementReference.Target as FrameworkElement);
                }
            }
        }

        /// <summary>
        /// Walks logical parents and matches only the exact runtime type, not subclasses; it
        /// returns null once the root is reached.
        /// </summary>
        private static FrameworkElement GetParentOfType(FrameworkElement element, Type type)
        {
            FrameworkElement parent = (FrameworkElement)element.Parent;
            if (parent == null)
            {
                return null;
            }
            else if (parent.GetType() == type)
            {
                return parent;
            }
            else
            {
                return GetParentOfType(parent, type);
            }
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //needs to be pushed to ensure every animation group inits respectively (closing => opened etc.)
            ActionService.Instance.PushAction(new DelegateAction(() =>
            {
                var menu = d as RadRadialMenu;
                // Runs inside the queued action. Before the template is applied nothing happens
                // here, and OnTemplateApplied defers the open through openRequested.
                if (e.OldValue == e.NewValue || !menu.IsTemplateApplied)
                {
                    return;
                }

                if (menu.IsOpen)
                {
                    RadRoutedEventArgs args = new RadRoutedEventArgs(RadRadialMenu.OpeningEvent, menu);
                    menu.RaiseEvent(args);
                    // A handled Opening cancels the open and resets IsOpen. The resulting false
                    // change then skips Close because openingHandled is still true.
                    menu.openingHandled = args.Handled;

                    if (!menu.openingHandled)
                    {
                        menu.Open();
                    }
                    else
                    {
                        menu.IsOpen = false;
                    }
                }
                else
                {
                    if (!menu.openingHandled)
                    {
                        if (menu.MenuButton != null)
                        {
                            // The centre button returns to its normal look before the rings close.
                            menu.MenuButton.TransformToNormal();
                        }
                        menu.Close();
                    }
                }
            }));
        }

        /// <summary>
        /// Clamps to [0, 1], then into [InnerRadiusFactor, OuterRadiusFactor]. For example, with
        /// Inner 0.2 and Outer 0.9, setting 0.95 stores 0.9. A corrected value is written back and
        /// returns early, and the callback raised by that write does the recalculation.
        /// </summary>
        private static void OnInnerNavigationRadiusFactorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var radialMenu = d as RadRadialMenu;
            if (radialMenu != null)
            {
                double newValue = (double)e.NewValue;
                double correctedValue = newValue;
                if (correctedValue < 0)
                {
                    correctedValue = 0;
                }
                else if (correctedValue > 1)
                {
                    correctedValue = 1;
                }

                if (correctedValue > radialMenu.OuterRadiusFactor)
                {
                    correctedValue = radialMenu.OuterRadiusFactor;
                }

                if (correctedValue < radialMenu.InnerRadiusFactor)
                {
                    correctedValue = radialMenu.InnerRadiusFactor;
                }

                if (correctedValue != newValue)
                {
                    radialMenu.SetValue(RadRadialMenu.InnerNavigationRadiusFactorProperty, correctedValue);
                    return;
                }

                radialMenu.CalculateRingsAspectRatio();
            }
        }

        /// <summary>
        /// Clamps to [0, 1] and caps at InnerNavigationRadiusFactor, so setting 0.9 with a
        /// navigation factor of 0.85 stores 0.85. The write-back re-enters this callback, which
        /// then recalculates the radii.
        /// </summary>
        private static void OnInnerRadiusFactorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var radialMenu = d as RadRadialMenu;
            if (radialMenu != null)
            {
                double newValue = (double)e.NewValue;
                double correctedValue = newValue;
                if (correctedValue < 0)
                {
                    correctedValue = 0;
                }
                else if (correctedValue > 1)
                {
                    correctedValue = 1;
                }

                if (correctedValue > radialMenu.InnerNavigationRadiusFactor)
                {
                    correctedValue = radialMenu.InnerNavigationRadiusFactor;
                }

                if (correctedValue != newValue)
                {
                    radialMenu.SetValue(RadRadialMenu.InnerRadiusFactorProperty, correctedValue);
                    return;
                }

                radialMenu.CalculateRingsAspectRatio();
            }
        }

        /// <summary>
        /// Clamps to [0, 1] and raises the value to at least InnerNavigationRadiusFactor, so 1.3
        /// becomes 1, and 0.5 with a navigation factor of 0.85 becomes 0.85.
        /// </summary>
        private static void OnOuterRadiusFactorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var radialMenu = d as RadRadialMenu;
            if (radialMenu != null)
            {
                double newValue = (double)e.NewValue;
                double correctedValue = newValue;
                if (correctedValue < 0)
                {
                    correctedValue = 0;
                }
                else if (correctedValue > 1)
                {
                    correctedValue = 1;
                }

                if (correctedValue < radialMenu.InnerNavigationRadiusFactor)
                {
                    correctedValue = radialMenu.InnerNavigationRadiusFactor;
                }

                if (correctedValue != newValue)
                {
                    radialMenu.SetValue(RadRadialMenu.OuterRadiusFactorProperty, correctedValue);
                    return;
                }

                radialMenu.CalculateRingsAspectRatio();
            }
        }

        /// <summary>
        /// Caches the style for the CLR getter, and rebuilds the ring visuals only when template
        /// parts exist.
        /// </summary>
        private static void OnContentMenuStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var radialMenu = (RadRadialMenu)target;
            radialMenu.contentMenuBackgroundStyleCache = args.NewValue as Style;
            if (radialMenu.IsTemplateApplied)
            {
                radialMenu.Model.UpdateRingsVisualPanel();
            }
        }

        private static void OnNavigationMenuStylePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var radialMenu = (RadRadialMenu)target;
            radialMenu.navigationMenuBackgroundStyleCache = args.NewValue as Style;
            if (radialMenu.IsTemplateApplied)
            {
                radialMenu.Model.UpdateRingsVisualPanel();
            }
        }

        /// <summary>
        /// Clamps to [0, 360], so -10 becomes 0 and 400 becomes 360, and writes the corrected value
        /// back. The callback raised by that write updates the cache and the model, and, for a
        /// fixed segment layout, the layout angle and ring radii.
        /// </summary>
        private static void OnStartAnglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var radialMenu = d as RadRadialMenu;
            if (radialMenu != null)
            {
                double newValue = (double)e.NewValue;
                double correctedStartAngle = newValue;
                if (correctedStartAngle < 0)
                {
                    correctedStartAngle = 0;
                }
                else if (correctedStartAngle > 360)
                {
                    correctedStartAngle = 360;
                }

                if (correctedStartAngle != newValue)
                {
                    radialMenu.SetValue(RadRadialMenu.StartAngleProperty, correctedStartAngle);
                    return;
                }

                FixedSegmentLayout layout = radialMenu.Model.Layout as FixedSegmentLayout;
                radialMenu.StartAngleCache = newValue;
                radialMenu.Model.UpdateStartAngle(newValue);
                if (layout != null)
                {
                    layout.StartAngle = newValue;
                    radialMenu.Model.UpdateRingsRadius();
                }
            }
        }

        private static void OnHideCommandInvoke(object sender, ExecutedRoutedEventArgs e)
        {
            // The sender is the element the class command binding fired on; an element without a
            // radial context menu is ignored.
            var targetElement = sender as FrameworkElement;
            if (targetElement == null)
            {
                return;
            }

            RadRadialMenu radialMenu = RadRadialMenu.GetRadialContextMenu(targetElement);
            if (radialMenu != null)
            {
                RadRadialMenu.HideRadialMenu(sender as FrameworkElement);
            }
        }

        private static void OnShowCommandInvoke(object sender, ExecutedRoutedEventArgs e)
        {
            var targetElement = sender as FrameworkElement;
            if (targetElement == null)
            {
                return;
            }

            RadRadialMenu radialMenu = RadRadialMenu.GetRadialContextMenu(targetElement);
            if (radialMenu != null)
            {
                RadRadialMenu.ShowRadialMenu(sender as FrameworkElement);
            }
        }

        /// <summary>
        /// Replaces the Show event binding on the recorded element: the binding for the old name,
        /// if any, is removed before one for the new name is added. Nothing happens before the
        /// attached property has been set on an element.
        /// </summary>
        private static void OnShowEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadialMenu radialMenu = (RadRadialMenu)d;
            if (radialMenu.eventListenerTargetElementReference != null && radialMenu.eventListenerTargetElementReference.IsAlive)
            {
                var eventss = EventToCommandBehavior.GetEventBindings(radialMenu.eventListenerTargetElementReference.Target as DependencyObject);
                if (e.OldValue != null)
                {
                    var eventBindingToRemove = eventss.FirstOrDefault(eb => eb.EventName == e.OldValue.ToString() && eb.Command == RadialMenuCommands.Show);
                    if (eventBindingToRemove != null)
                    {
                        eventss.Remove(eventBindingToRemove);
                    }
                }

                eventss.Add(new EventBinding() { EventName = radialMenu.ShowEventName, Command = RadialMenuCommands.Show });
            }
        }

        /// <summary>
        /// Same replacement as OnShowEventNameChanged, but for the binding that raises the Hide
        /// command.
        /// </summary>
        private static void OnHideEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadialMenu radialMenu = (RadRadialMenu)d;
            if (radialMenu.eventListenerTargetElementReference != null && radialMenu.eventListenerTargetElementReference.IsAlive)
            {
                var eventss = EventToCommandBehavior.GetEventBindings(radialMenu.eventListenerTargetElementReference.Target as DependencyObject);
                if (e.OldValue != null)
                {
                    var eventBindingToRemove = eventss.FirstOrDefault(eb => eb.EventName == e.OldValue.ToString() && eb.Command == RadialMenuCommands.Hide);
                    if (eventBindingToRemove != null)
                    {
                        eventss.Remove(eventBindingToRemove);
                    }
                }

                eventss.Add(new EventBinding() { EventName = radialMenu.HideEventName, Command = RadialMenuCommands.Hide });
            }
        }

        /// <summary>
        /// Validates and swaps the bound source. It closes the menu on a replacement or on any
        /// later change, then unhooks and clears the items of the old source. It then generates
        /// items from the new source and listens for its changes when the source supports
        /// notification.
        /// </summary>
        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadialMenu menu = (RadRadialMenu)d;
            // Set before any items are generated, because OnItemsCollectionChanged uses it to
            // reject direct edits.
            menu.ItemsSourceUsed = (e.NewValue != null);

            if (e.OldValue != null || !menu.firstTimeItemsSourceSet)
            {
                if (menu.IsOpen)
                {
                    menu.IsOpen = false;
                }
            }

            if (menu.firstTimeItemsSourceSet)
            {
                menu.firstTimeItemsSourceSet = false;
            }

            // Directly added items cannot be mixed with a bound source, so a first non-null source
            // on a non-empty Items collection throws.
            if (e.OldValue == null && menu.ItemsSourceUsed && menu.Items.Count > 0)
            {
                throw new InvalidOperationException("Items collection must be empty before using ItemsSource.");
            }

            IEnumerable<IRadialMenuItem> oldEnumerable = e.OldValue as IEnumerable<IRadialMenuItem>;
            if (oldEnumerable != null)
            {
                INotifyCollectionChanged notify = oldEnumerable as INotifyCollectionChanged;
                if (notify != null)
                {
                    notify.CollectionChanged -= menu.OnItemsSourceCollectionChanged;
                }

                RadialMenu.RadialItemsSourceHelper.ClearMenuItemCollectionAndGeneratedItems(menu, menu.Items, oldEnumerable);
            }

            IEnumerable<IRadialMenuItem> newenumerable = e.NewValue as IEnumerable<IRadialMenuItem>;
            if (newenumerable != null)
            {
                INotifyCollectionChanged notify = newenumerable as INotifyCollectionChanged;
                if (notify != null)
                {
                    notify.CollectionChanged += menu.OnItemsSourceCollectionChanged;
                }

                RadialMenu.RadialItemsSourceHelper.AddItemsFromItemsSource(menu, menu.Items, newenumerable);
            }
        }

        /// <summary>
        /// Any change in the bound source closes the menu and regenerates every item, instead of
        /// applying the change item by item.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.IsOpen)
            {
                this.IsOpen = false;
            }

            RadialMenu.RadialItemsSourceHelper.RegenerateItemsFromItemsSource(this, Items, ItemsSource);
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Direct edits to Items are rejected while ItemsSource is set, except while
            // UpdateItemsFromItemsSourceOperation is true.
            if (ItemsSourceUsed && !UpdateItemsFromItemsSourceOperation)
            {
                throw new InvalidOperationException("Operation is not valid while ItemsSource is in use. Access and modify elements with ItemsSource instead.");
            }
        }

        /// <summary>
        /// When the target leaves the tree, the menu closes and detaches; detaching clears
        /// TargetElement, which also unhooks this handler.
        /// </summary>
        private void OnTargetElementUnloaded(object sender, RoutedEventArgs e)
        {
            this.IsOpen = false;
            this.Detach();
        }

        private void AttachHandlers()
        {
            if (this.TargetElement != null)
            {
                this.TargetElement.Unloaded += this.OnTargetElementUnloaded;
            }
        }

        private void RemoveHandlers()
        {
            if (this.TargetElement != null)
            {
                this.TargetElement.Unloaded -= this.OnTargetElementUnloaded;
            }
        }

        /// <summary>
        /// Converts the factors into pixel radii from the smaller of the control's width and
        /// height, never going below the centre button. For example, a 300×400 control with a 40 px
        /// button and factors 1.0, 0.85 and 0.2 gives outer max(40, 150) = 150, navigation max(40,
        /// 127.5) = 127.5 and inner max(20, 30) = 30.
        /// </summary>
        private void CalculateRingsAspectRatio()
        {
            if (!this.IsTemplateApplied)
            {
                return;
            }

            // MenuButton is non-null here, because IsTemplateApplied requires both template parts.
            double actualSize = Math.Min(this.ActualWidth, this.ActualHeight);
            double centerWidth = Math.Max(this.MenuButton.ActualWidth, this.MenuButton.ActualHeight);

            this.OuterRadiusCache = Math.Max((centerWidth), actualSize * this.OuterRadiusFactor / 2);
            this.InnerNavigationRadiusCache = Math.Max((centerWidth), actualSize * this.InnerNavigationRadiusFactor / 2);
            this.InnerRadiusCache = Math.Max(centerWidth / 2, actualSize * this.InnerRadiusFactor / 2);
            this.Model.UpdateRingsRadius();
        }

        private void OnMainButtonPressed(object sender, RoutedEventArgs e)
        {
            // Ignored while an animation is running.
            if (ActionService.Instance.ActionInProgress)
            {
                return;
            }

            if (!this.IsOpen)
            {
                // IsOpen follows the Open command's result, unless an Opening handler cancelled
                // the open.
                bool result = this.CommandService.ExecuteCommand(CommandId.Open);
                this.IsOpen = this.openingHandled ? false : result;
            }
            else
            {
                // While the button shows back content, a press moves up one level instead of
                // closing; otherwise the menu stays open only if the Close command fails.
                if (!this.MenuButton.DisplayBackContent)
                {
                    bool result = !this.CommandService.ExecuteCommand(CommandId.Close);
                    this.IsOpen = result;
                }
                else
                {
                    this.CommandService.ExecuteCommand(CommandId.NavigateBack);
                }
            }
        }

        /// <summary>
        /// The panel size drives both the ring radii and the overlay diameter.
        /// </summary>
        private void OnRadialMenuPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.CalculateRingsAspectRatio();
            this.SetOverlaySize();
        }

        /// <summary>
        /// Completes an open deferred by OnTemplateApplied once the control has a size, raising
        /// Opening with the same cancel rule as OnIsOpenChanged. Any other resize closes an open
        /// menu unless StaysOpenOnShow is set.
        /// </summary>
        private void OnRadRadialMenuSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.CalculateRingsAspectRatio();
            if (this.openRequested)
            {
                this.openRequested = false;

                RadRoutedEventArgs args = new RadRoutedEventArgs(RadRadialMenu.OpeningEvent, this);
                this.RaiseEvent(args);
                this.openingHandled = args.Handled;

                if (!this.openingHandled)
                {
                    this.Open();
                }
                else
                {
                    this.IsOpen = false;
                }
            }
            else
            {
                if (this.IsOpen && !this.StaysOpenOnShow)
                {
                    this.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Removes the pending layout handler, so a detached menu does not size its overlay later.
        /// </summary>
        private void OnDetached(FrameworkElement previousOwner)
        {
            if (previousOwner != null)
            {
                this.LayoutUpdated -= this.OnOwnerLayoutUpdated;
            }
        }

        /// <summary>
        /// One-shot: it unsubscribes first, so overlay sizing runs on the first layout pass only.
        /// </summary>
        private void OnOwnerLayoutUpdated(object sender, object e)
        {
            this.LayoutUpdated -= this.OnOwnerLayoutUpdated;
            this.PrepareOverlayAndPopup();
        }

        /// <summary>
        /// For a context menu, closes the menu when the target's window is deactivated. The
        /// subscription goes through a WeakEventListener created for that window, not a direct
        /// handler on the window.
        /// </summary>
        private void OnRadRadialMenuLoaded(object sender, RoutedEventArgs e)
        {
            if (this.TargetElement != null)
            {
                var radialMenu = RadRadialMenu.GetRadialContextMenu(this.TargetElement);
                if (radialMenu != null)
                {
                    var window = Window.GetWindow(this.TargetElement);
                    if (window != null)
                    {
                        WeakEventListener<FrameworkElement, object, EventArgs> weakListener = new WeakEventListener<FrameworkElement, object, EventArgs>(window);
                        weakListener.OnEventAction = new Action<FrameworkElement, object, EventArgs>((instance, source, eventArgs) =>
                        {
                            OnParentWindowDeactivated(source, eventArgs);
                        });

                        window.Deactivated += weakListener.OnEvent;
                    }
                }
            }
        }
    }
}
