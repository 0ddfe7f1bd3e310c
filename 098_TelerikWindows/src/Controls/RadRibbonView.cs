using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.RibbonView;
using Telerik.Windows.Controls.RibbonView.Primitives;
using Telerik.Windows.Controls.TabControl;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a control that organizes and displays commands in a convenient and compact manner.
    /// </summary>
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    [TemplatePart(Name = "ApplicationButton", Type = typeof(RadRibbonApplicationDropDownButton))]
    [TemplatePart(Name = "AboveToolBarHost", Type = typeof(ContentPresenter))]    
    [TemplatePart(Name = "BelowToolBarHost", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "HelpButton", Type = typeof(RadRibbonButton))]
    [TemplatePart(Name = "TabsScrollViewer", Type = typeof(RibbonScrollViewer))]
    [TemplatePart(Name = "SelectedTabContent", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "SelectedTabContentPopup", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "titleBarBackground", Type = typeof(Border))]
    [TemplatePart(Name = "ContextualGroupsHeaders", Type = typeof(StackPanel))]
    [TemplatePart(Name = "WindowTitle", Type = typeof(WindowTitle))]
    [TemplatePart(Name = "RootPanel", Type = typeof(Grid))]
    [StyleTypedProperty(Property = "ApplicationButtonStyle", StyleTargetType = typeof(RadRibbonApplicationDropDownButton))]
    [StyleTypedProperty(Property = "HelpButtonStyle", StyleTargetType = typeof(RadRibbonButton))]
    [StyleTypedProperty(Property = "MinimizeButtonStyle", StyleTargetType = typeof(RadRibbonToggleButton))]
    [StyleTypedProperty(Property = "WindowTitleStyle", StyleTargetType = typeof(WindowTitle))]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(RadRibbonTab))]
    [StyleTypedProperty(Property = "ContextualTabsStyle", StyleTargetType = typeof(RadRibbonTab))]
    [StyleTypedProperty(Property = "ContextualGroupsStyle", StyleTargetType = typeof(RadRibbonContextualGroup))]
    [Themable]
    [TelerikToolboxCategoryAttribute("Navigation")]
    public class RadRibbonView : RadTabControlBase, IThemable
    {
        // Used as the default of ContentHeight; NaN leaves the height to layout, as with any unset
        // WPF size.
        private const double DefaultWidth = double.NaN;

        // Largest gap, in DateTime ticks, between two left-button presses on the application
        // button for AppButtonMouseDown to raise ApplicationButtonDoubleClick; assigned once in
        // the static constructor.
        internal static readonly long DoubleClickDuration;

        // Maps data items from ContextualGroupsItemsSource to the RadRibbonContextualGroup
        // generated for them; items that already are groups are not stored. A new dictionary
        // replaces it whenever the source changes, and entries are removed when their group leaves
        // ContextualGroups.
        private Dictionary<object, DependencyObject> preparedContextualGroupsContainers;
        // Adorner hosting Backstage over topLevelElement; built by CreateBackstageAdorner and
        // removed from its layer by HideBackstage. The reference itself is kept after removal and
        // is used by UpdateBackstagePosition and Window_StateChanged.
        private BackstageAdorner backstageAdorner;
        // Records that the window used CanResizeWithGrip when the backstage opened; HideBackstage
        // writes CanResizeWithGrip back to the window and resets this field to CanResize, so
        // CanResize here means there is nothing to restore.
        private ResizeMode windowResizeMode = ResizeMode.CanResize;

        // Window size captured by CalculateWindowSize when the backstage opens; HideBackstage puts
        // it back only when the window ended up exactly at the backstage minimum size and the
        // saved size is smaller on both axes.
        private double lastWindowWidth;
        private double lastWindowHeight;
        // Window MinHeight and MinWidth read in OnApplyTemplate, before CalculateWindowSize can
        // raise them, and written back to the window by HideBackstage.
        private double initialWindowMinHeight;
        private double initialWindowMinWidth;
        // Index of the tab that was selected before minimizing or opening the backstage cleared
        // the selection. It stays -1 until a real selection has been saved, and
        // RestoreSelectionState then falls back to index 0.
        private int lastSelectedIndex = -1;
        // Element the backstage adorner is attached to and whose coordinates
        // CalculateBackStageAdornerTopOffset uses: BackstageClippingElement when set, otherwise
        // the element directly below the topmost logical parent.
        private FrameworkElement topLevelElement;

        // Tells ShowBackstage whether a new adorner must be built; HideBackstage and OnUnloaded
        // clear it, so the next opening creates and adds a fresh adorner.
        private bool isBackstageAdornerCreated;
        // Window whose Deactivated, StateChanged and LocationChanged events OnLoaded subscribes
        // to; kept so the same handlers can be removed on a later load or on unload.
        private Window parentWindow;
        // Set once ShowBackstage has copied the ribbon's FlowDirection onto the backstage, so
        // later openings keep copying it even though the backstage now holds a local value.
        private bool isBackstageFlowDirectionChangedInternally;
        // True only while UpdateSelectedIndexInternal assigns SelectedIndex; OnSelectionChanged
        // then treats the change as not user-driven and does not close an open backstage because
        // of it.
        private bool isInternalSelection;
        // Cleared by ShowBackstage around its own write of false to IsMinimizable, so
        // OnIsMinimizableChanged does not overwrite the user's value saved in isRibbonMinimizable.
        private bool shouldChangeIsRibbonMinimizable = true;

        // Template parts resolved in OnApplyTemplate; each one is null when the applied template
        // lacks an element of that name and type.
        private Grid rootPanel;
        private ContentPresenter aboveToolBarHostElement;
        private ContentPresenter belowToolBarHostElement;
        private ContentPresenter selectedTabContent;
        private ContentPresenter selectedTabContentPopup;
        private RibbonScrollViewer tabsScrollViewer;
        private Panel contextualGroupsHeadersPanel;
        // Fixed palette of five brushes built in the constructor; GetContextualGroupColor hands
        // them out in turn.
        private List<Brush> contextualColors;
        // Running counter for GetContextualGroupColor; it only increases, and the modulo by the
        // palette size picks the brush.
        private int contextualGroupColorIndex;
        // Tick count of the previous left-button press on the application button; it starts at
        // zero, so the first press can never count as a double click.
        private long lastAppButtonDown;
        // User-intended value of IsMinimizable, preserved while ShowBackstage forces IsMinimizable
        // to false and written back by HideBackstage.
        private bool isRibbonMinimizable;
        // True only during base.OnItemsChanged; ShowSelectedTab reads it so that a selection that
        // is briefly empty while the items change does not clear the inline tab content.
        private bool isCollectionChanged;
        // First tab container that is contextual and has IsContextualTabVisible true, recomputed
        // by SetFirstContextualTab; GetContextualTabsPosition measures the strip up to this tab.
        private RadRibbonTab firstVisibleContextualTab;
        // Set in OnLoaded and cleared in OnUnloaded; IsBackstageOpen changes are acted on only
        // while it is true, and OnSelectionChanged uses it to tell startup selection from later
        // selection.
        private bool isLoaded;
        // Panel named RibbonTitleBarPanel in the template; RefreshTitleBar invalidates its
        // measure, and TrimTitleBarPanel and ResetTitleBarPanel change its width and alignment.
        private Panel ribbonTitleBarPanel;
        // True while the ribbon itself edits ContextualGroups on behalf of
        // ContextualGroupsItemsSource, so ContextualGroups_CollectionChanged lets those edits
        // through.
        private bool isContextualGroupInnerChange;
        // Height of the title bar panel captured when the backstage adorner is created, exposed
        // through RibbonTitleBarHeight.
        private double ribbonTitleBarHeight;

        #region Routed events

        /// <summary>
        /// Routed Event for RadRibbonView ToolBarPositionChanged.
        /// </summary>
        public static readonly RoutedEvent ToolBarPositionChangedEvent = EventManager.RegisterRoutedEvent(
            "ToolBarPositionChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for RadRibbonView CollapsedChanged.
        /// </summary>
        public static readonly RoutedEvent CollapsedChangedEvent = EventManager.RegisterRoutedEvent(
            "CollapsedChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for RadRibbonView MinimizedChanged.
        /// </summary>
        public static readonly RoutedEvent MinimizedChangedEvent = EventManager.RegisterRoutedEvent(
            "MinimizedChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for RadRibbonView PreviewMinimizedChanged.
        /// </summary>
        public static readonly RoutedEvent PreviewMinimizedChangedEvent = EventManager.RegisterRoutedEvent(
            "PreviewMinimizedChanged",
            RoutingStrategy.Tunnel,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for RadRibbonView MinimizedPopupOpenStateChanged.
        /// </summary>
        public static readonly RoutedEvent MinimizedPopupStateChangedEvent = EventManager.RegisterRoutedEvent(
            "MinimizedPopupStateChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for ApplicationButtonDoubleClick.
        /// </summary>
        public static readonly RoutedEvent ApplicationButtonDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "ApplicationButtonDoubleClick",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for ApplicationMenuOpenStateChanged.
        /// </summary>
        public static readonly RoutedEvent ApplicationMenuOpenStateChangedEvent = EventManager.RegisterRoutedEvent(
            "ApplicationMenuOpenStateChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for HelpRequested.
        /// </summary>
        public static readonly RoutedEvent HelpRequestedEvent = EventManager.RegisterRoutedEvent(
            "HelpRequested",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for SelectedTabChanged.
        /// </summary>
        public static readonly RoutedEvent SelectedTabChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedTabChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for PreviewPopupOpened.
        /// </summary>
        public static readonly RoutedEvent PreviewPopupOpenedEvent = EventManager.RegisterRoutedEvent(
            "PreviewPopupOpened",
            RoutingStrategy.Tunnel,
            typeof(RadRoutedEventHandler),
            typeof(RadRibbonView));

        /// <summary>
        /// Routed Event for PopupOpened.
        /// </summary>
        public static readonly RoutedEvent PopupOpenedEvent = EventManager.RegisterRoutedEvent(
            "PopupOpened",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(RadRibbonView));

        /// <summary>
        /// Event triggered when ToolBar position is changed.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> ToolBarPositionChanged
        {
            // Raised after QuickAccessToolBarPosition changes, once RenderQuickAccessToolBar has
            // moved the toolbar to its new host.
            add
            {
                this.AddHandler(ToolBarPositionChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ToolBarPositionChangedEvent, value);
            }
        }

        /// <summary>
        /// Event triggered when IsCollapsed state has been changed
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> CollapsedChanged
        {
            // Raised when IsCollapsed changes after the template is applied, after the root panel
            // has already been hidden or shown.
            add
            {
                this.AddHandler(CollapsedChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(CollapsedChangedEvent, value);
            }
        }

        /// <summary>
        /// Event triggered when IsMinimized state has been changed
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> MinimizedChanged
        {
            // The property callback raises this after the selection and presenters have been
            // updated, and only when IsMinimizable is true.
            add
            {
                this.AddHandler(MinimizedChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(MinimizedChangedEvent, value);
            }
        }

        /// <summary>
        /// Event triggered before IsMinimized state is about to change
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> PreviewMinimizedChanged
        {
            // Tunnel event raised from OnCoerceIsMinimized on each write to IsMinimized while
            // minimizing is allowed; a handler that marks it handled makes the coercion return the
            // negation of the requested value.
            add
            {
                this.AddHandler(PreviewMinimizedChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PreviewMinimizedChangedEvent, value);
            }
        }

        /// <summary>
        /// Event triggered when the popup IsOpen value is changed
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> MinimizedPopupOpenStateChanged
        {
            // Raised on every change of IsMinimizedPopupOpen, after RealPopup has been opened or
            // closed.
            add
            {
                this.AddHandler(MinimizedPopupStateChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(MinimizedPopupStateChangedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the applicaiton button has been double clicked
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> ApplicationButtonDoubleClick
        {
            // Raised by AppButtonMouseDown when two presses on the application button come closer
            // together than DoubleClickDuration.
            add
            {
                this.AddHandler(ApplicationButtonDoubleClickEvent, value);
            }
            remove
            {
                this.RemoveHandler(ApplicationButtonDoubleClickEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the applicaiton menu has toggled
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> ApplicationMenuOpenStateChanged
        {
            add
            {
                this.AddHandler(ApplicationMenuOpenStateChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ApplicationMenuOpenStateChangedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the help button is clicked.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> HelpRequested
        {
            // Raised from HelpButton_Click, which listens to the Activate event of the template's
            // help button.
            add
            {
                this.AddHandler(HelpRequestedEvent, value);
            }
            remove
            {
                this.RemoveHandler(HelpRequestedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when another tab becomes the selected tab.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> SelectedTabChanged
        {
            // Raised from the SelectedTab change callback after ShowSelectedTab has moved the new
            // tab's content into place.
            add
            {
                this.AddHandler(SelectedTabChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(SelectedTabChangedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a popup content is about to open.
        /// </summary>
        public event RadRoutedEventHandler PreviewPopupOpened
        {
            // Raised when IsMinimizedPopupOpen becomes true; handling it sets the property back to
            // false before RealPopup opens.
            add
            {
                this.AddHandler(PreviewPopupOpenedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PreviewPopupOpenedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the popup content is opened.
        /// </summary>
        public event RoutedEventHandler PopupOpened
        {
            // Raised after RealPopup.IsOpen is set to true, and only when PreviewPopupOpened was
            // not handled.
            add
            {
                this.AddHandler(PopupOpenedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PopupOpenedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a dropdown has opened on an item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override event DropDownEventHandler DropDownOpened
        {
            // Overridden only to hide the inherited event from designers and IntelliSense;
            // handlers still attach to the same routed event.
            add { this.AddHandler(DropDownOpenedEvent, value); }
            remove { this.RemoveHandler(DropDownOpenedEvent, value); }
        }

        /// <summary>
        /// Occurs when a dropdown is closing on an item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override event DropDownEventHandler DropDownClosed
        {
            add { this.AddHandler(DropDownClosedEvent, value); }
            remove { this.RemoveHandler(DropDownClosedEvent, value); }
        }

        #endregion

        #region DependencyProperties

        #region ContextualGroupsItemsSourceProperty

        /// <summary>
        /// Registers the ContextualGroupsItemsSource DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ContextualGroupsItemsSourceProperty = DependencyProperty.Register(
            "ContextualGroupsItemsSource",
            typeof(IEnumerable),
            typeof(RadRibbonView),
            new PropertyMetadata(null, OnContextualGroupsItemsSourcePropertyChanged));

        /// <summary>
        /// Get or set the collection object used to generate the content of the ContextualGroupsItemsSource of the RadTabStrip.
        /// </summary>
        public IEnumerable ContextualGroupsItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ContextualGroupsItemsSourceProperty);
            }
            set
            {
                // Assigning a source when none was set before requires ContextualGroups to be
                // empty, otherwise an ArgumentException is thrown; the change handler then
                // rebuilds all groups from the source and follows Add and Remove on an
                // INotifyCollectionChanged source.
                this.SetValue(ContextualGroupsItemsSourceProperty, value);
            }
        }

        #endregion

        #region HelpCommandProperty

        /// <summary>
        /// Registers the HelpCommand DependencyProperty.
        /// Specifies the ICommand that should be executed when the Help Button is clicked.
        /// </summary>
        public static readonly DependencyProperty HelpCommandProperty = DependencyProperty.Register(
            "HelpCommand",
            typeof(ICommand),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the ICommand that should be executed when the Help Button is clicked.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return (ICommand)this.GetValue(HelpCommandProperty);
            }
            set
            {
                this.SetValue(HelpCommandProperty, value);
            }
        }

        #endregion

        #region HelpCommandParameterProperty

        /// <summary>
        /// Registers the HelpCommandParameter DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HelpCommandParameterProperty = DependencyProperty.Register(
            "HelpCommandParameter",
            typeof(object),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the parameter for HelpCommand.
        /// </summary>
        public object HelpCommandParameter
        {
            get
            {
                return this.GetValue(RadRibbonView.HelpCommandParameterProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.HelpCommandParameterProperty, value);
            }
        }

        #endregion

        #region HelpCommandTargetProperty

        /// <summary>
        /// Registers the HelpCommandTarget DependencyProperty.
        /// Specifies the target element that the HelpCommand will be propagated on.
        /// </summary>
        public static readonly DependencyProperty HelpCommandTargetProperty = DependencyProperty.Register(
            "HelpCommandTarget",
            typeof(UIElement),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the target element that the HelpCommand will be propagated on.
        /// </summary>
        public UIElement HelpCommandTarget
        {
            get
            {
                return (UIElement)this.GetValue(RadRibbonView.HelpCommandTargetProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.HelpCommandTargetProperty, value);
            }
        }

        #endregion

        #region SelectedTabProperty

        /// <summary>
        /// Registers the SelectedTab DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty SelectedTabProperty = DependencyProperty.Register(
            "SelectedTab",
            typeof(RadRibbonTab),
            typeof(RadRibbonView),
            new PropertyMetadata(OnSelectedTabChanged));

        /// <summary>
        /// For internal usage only.
        /// </summary>
        public RadRibbonTab SelectedTab
        {
            get
            {
                return (RadRibbonTab)this.GetValue(SelectedTabProperty);
            }
            // Assigned only by the ribbon, from OnSelectionChanged or
            // PrepareContainerForItemOverride; each change runs ShowSelectedTab and raises
            // SelectedTabChanged.
            private set
            {
                this.SetValue(SelectedTabProperty, value);
            }
        }

        #endregion

        #region IsMinimizedProperty

        /// <summary>
        /// Registers the IsMinimized DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsMinimizedProperty = DependencyPropertyExtensions.Register(
            "IsMinimized",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(false, OnIsMinimizedChanged, OnCoerceIsMinimized));        

        /// <summary>
        /// Changes the visibility of the SelectedTabContent area and hides and show the selected content as soon as you click on a RibbonTab.
        /// </summary>
        public bool IsMinimized
        {
            get
            {
                return (bool)this.GetValue(IsMinimizedProperty);
            }
            // The value passes through OnCoerceIsMinimized: it becomes false whenever
            // IsMinimizable is false, and is negated when a PreviewMinimizedChanged handler marks
            // the event handled. For example, setting true while such a handler cancels yields
            // false.
            set
            {
                this.SetValue(IsMinimizedProperty, value);
            }
        }

        #endregion

        #region IsCollapsedProperty

        /// <summary>
        /// Registers the IsCollapsed DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(
            "IsCollapsed",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(OnIsCollapsedChanged));

        /// <summary>
        /// Gets if we are in collapsed state. (Allows us to style when narrower than x.).
        /// </summary>
        public bool IsCollapsed
        {
            get
            {
                return (bool)this.GetValue(IsCollapsedProperty);
            }
            // Set only by UpdateCollapsedState, which compares the ancestor's actual size with
            // CollapseThresholdSize; the change callback hides the root panel and closes the
            // minimized popup and application menu.
            private set
            {
                this.SetValue(IsCollapsedProperty, value);
            }
        }

        #endregion

        #region ContextualGroupsProperty

        /// <summary>
        /// Registers the ContextualGroups DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ContextualGroupsProperty = DependencyProperty.Register("ContextualGroups", typeof(ContextualGroupCollection), typeof(RadRibbonView), null);

        /// <summary>
        /// Gets a collection of RadRibbonContextualGroup elements.
        /// </summary>
        public ContextualGroupCollection ContextualGroups
        {
            get
            {
                return (ContextualGroupCollection)this.GetValue(RadRibbonView.ContextualGroupsProperty);
            }
        }

        #endregion

        #region QuickAccessToolBarPositionProperty

        /// <summary>
        /// Registers the QuickAccessToolBarPosition DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty QuickAccessToolBarPositionProperty = DependencyProperty.Register(
            "QuickAccessToolBarPosition",
            typeof(QuickAccessToolBarPosition),
            typeof(RadRibbonView),
            new PropertyMetadata(QuickAccessToolBarPosition.AboveRibbon, OnQuickAccessToolBarPositionChanged));        

        /// <summary>
        /// Gets or sets the QuickAccessToolBarPosition.
        /// </summary>
        public QuickAccessToolBarPosition QuickAccessToolBarPosition
        {
            get
            {
                return (QuickAccessToolBarPosition)this.GetValue(QuickAccessToolBarPositionProperty);
            }
            // Changing the position re-hosts the toolbar in the above or below presenter and then
            // raises ToolBarPositionChanged.
            set
            {
                this.SetValue(QuickAccessToolBarPositionProperty, value);
            }
        }

        #endregion

        #region QuickAccessToolBarProperty

        /// <summary>
        /// Registers the QuickAccessToolBar DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty QuickAccessToolBarProperty = DependencyProperty.Register(
            "QuickAccessToolBar",
            typeof(QuickAccessToolBar),
            typeof(RadRibbonView),
            new PropertyMetadata(OnQuickAccessToolBarChanged));

        /// <summary>
        /// Gets or sets the QuickAccessToolBar.
        /// </summary>
        public QuickAccessToolBar QuickAccessToolBar
        {
            get
            {
                return (QuickAccessToolBar)this.GetValue(QuickAccessToolBarProperty);
            }
            // On change the old toolbar is marked NotHosted and the new one receives a reference
            // to this ribbon before RenderQuickAccessToolBar places it.
            set
            {
                this.SetValue(QuickAccessToolBarProperty, value);
            }
        }

        #endregion

        #region ApplicationButtonImageSourceProperty

        /// <summary>
        /// Registers the ApplicationButtonImageSource DependencyProperty.
        /// Specifies the image of the application button
        /// </summary>
        public static readonly DependencyProperty ApplicationButtonImageSourceProperty = DependencyProperty.Register(
            "ApplicationButtonImageSource",
            typeof(ImageSource),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the image of the application button
        /// </summary>
        public ImageSource ApplicationButtonImageSource
        {
            get
            {
                return (ImageSource)this.GetValue(RadRibbonView.ApplicationButtonImageSourceProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.ApplicationButtonImageSourceProperty, value);
            }
        }

        #endregion

        #region ApplicationButtonContentProperty

        /// <summary>
        /// Registers the ApplicationButtonContent DependencyProperty.
        /// Specifies the Content of the application button.
        /// </summary>
        public static readonly DependencyProperty ApplicationButtonContentProperty = DependencyProperty.Register(
            "ApplicationButtonContent",
            typeof(object),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the Content of the application button.
        /// </summary>
        public object ApplicationButtonContent
        {
            get
            {
                return this.GetValue(RadRibbonView.ApplicationButtonContentProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.ApplicationButtonContentProperty, value);
            }
        }

        #endregion

        #region ApplicationButtonStyleProperty

        /// <summary>
        /// Registers the ApplicationButtonStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ApplicationButtonStyleProperty = DependencyPropertyExtensions.Register(
            "ApplicationButtonStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the ApplicationButton.
        /// </summary>
        public Style ApplicationButtonStyle
        {
            get
            {
                return (Style)this.GetValue(RadRibbonView.ApplicationButtonStyleProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.ApplicationButtonStyleProperty, value);
            }
        }

        #endregion

        #region HelpButtonStyleProperty

        /// <summary>
        /// Registers the HelpButtonStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HelpButtonStyleProperty = DependencyPropertyExtensions.Register(
            "HelpButtonStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the HelpButton.
        /// </summary>
        public Style HelpButtonStyle
        {
            get { return (Style)this.GetValue(RadRibbonView.HelpButtonStyleProperty); }
            set { this.SetValue(RadRibbonView.HelpButtonStyleProperty, value); }
        }

        #endregion

        #region ContextualTabsStyleProperty

        /// <summary>
        /// Registers the ContextualTabsStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ContextualTabsStyleProperty = DependencyPropertyExtensions.Register(
            "ContextualTabsStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the Contextual Tabs of the RadRibbonView.
        /// </summary>
        public Style ContextualTabsStyle
        {
            get
            {
                return (Style)this.GetValue(RadRibbonView.ContextualTabsStyleProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.ContextualTabsStyleProperty, value);
            }
        }

        #endregion

        #region ContextualGroupsStyleProperty

        /// <summary>
        /// Registers the ContextualGroupsStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ContextualGroupsStyleProperty = DependencyPropertyExtensions.Register(
            "ContextualGroupsStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the Contextual Groups of the RadRibbonView.
        /// </summary>
        public Style ContextualGroupsStyle
        {
            get
            {
                return (Style)this.GetValue(RadRibbonView.ContextualGroupsStyleProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.ContextualGroupsStyleProperty, value);
            }
        }

        #endregion

        #region MinimizeButtonStyleProperty

        /// <summary>
        /// Registers the MinimizeButtonStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty MinimizeButtonStyleProperty = DependencyPropertyExtensions.Register(
            "MinimizeButtonStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the MinimizeButton.
        /// </summary>
        public Style MinimizeButtonStyle
        {
            get
            {
                return (Style)this.GetValue(RadRibbonView.MinimizeButtonStyleProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.MinimizeButtonStyleProperty, value);
            }
        }

        #endregion

        #region WindowTitleStyle

        /// <summary>
        /// Registers the WindowTitleStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty WindowTitleStyleProperty = DependencyPropertyExtensions.Register(
            "WindowTitleStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the WindowTitle.
        /// </summary>
        public Style WindowTitleStyle
        {
            get
            {
                return (Style)this.GetValue(RadRibbonView.WindowTitleStyleProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.WindowTitleStyleProperty, value);
            }
        }

        #endregion

        #region RibbonGroupsPresenterStyle

        /// <summary>
        /// Registers the RibbonGroupsPresenterStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty RibbonGroupsPresenterStyleProperty = DependencyPropertyExtensions.Register(
            "RibbonGroupsPresenterStyle",
            typeof(Style),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the custom style which defines the appearance of the RibbonGroupsPresenter that presents the Items of a tab.
        /// </summary>
        public Style RibbonGroupsPresenterStyle
        {
            get
            {
                return (Style)this.GetValue(RibbonGroupsPresenterStyleProperty);
            }
            set
            {
                this.SetValue(RibbonGroupsPresenterStyleProperty, value);
            }
        }

        #endregion

        #region ApplicationButtonVisibility

        /// <summary>
        /// Registers the ApplicationButtonVisibility DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ApplicationButtonVisibilityProperty = DependencyProperty.Register(
            "ApplicationButtonVisibility",
            typeof(Visibility),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or Sets the visibility of the application menu
        /// </summary>
        public Visibility ApplicationButtonVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RadRibbonView.ApplicationButtonVisibilityProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.ApplicationButtonVisibilityProperty, value);
            }
        }

        #endregion

        #region TitleBarVisibility

        /// <summary>
        /// Registers the TitleBarVisibility DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty TitleBarVisibilityProperty = DependencyProperty.Register(
            "TitleBarVisibility",
            typeof(Visibility),
            typeof(RadRibbonView),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the visibility of the RibbonTitleBar element.
        /// </summary>
        public Visibility TitleBarVisibility
        {
            get
            {
                return (Visibility)this.GetValue(TitleBarVisibilityProperty);
            }
            set
            {
                this.SetValue(TitleBarVisibilityProperty, value);
            }
        }

        #endregion

        #region MinimizeButtonVisibilityProperty

        /// <summary>
        /// Registers the MinimizeButtonVisibility DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty MinimizeButtonVisibilityProperty = DependencyProperty.Register(
            "MinimizeButtonVisibility",
            typeof(Visibility),
            typeof(RadRibbonView),
            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the visibility of the MinimizeButton.
        /// </summary>
        public Visibility MinimizeButtonVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RadRibbonView.MinimizeButtonVisibilityProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.MinimizeButtonVisibilityProperty, value);
            }
        }

        #endregion        

        #region HelpButtonVisibilityProperty

        /// <summary>
        /// Registers the HelpButtonVisibility DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HelpButtonVisibilityProperty = DependencyProperty.Register(
            "HelpButtonVisibility",
            typeof(Visibility),
            typeof(RadRibbonView),
            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the visibility of the HelpButton.
        /// </summary>
        public Visibility HelpButtonVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RadRibbonView.HelpButtonVisibilityProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.HelpButtonVisibilityProperty, value);
            }
        }

        #endregion

        #region HelpButtonImageSourceProperty

        /// <summary>
        /// Registers the HelpButtonImageSource DependencyProperty.
        /// Specifies the image of the ribbon help button.
        /// </summary>
        public static readonly DependencyProperty HelpButtonImageSourceProperty = DependencyProperty.Register(
            "HelpButtonImageSource",
            typeof(ImageSource),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the image of the ribbon help button.
        /// </summary>
        public ImageSource HelpButtonImageSource
        {
            get
            {
                return (ImageSource)this.GetValue(RadRibbonView.HelpButtonImageSourceProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.HelpButtonImageSourceProperty, value);
            }
        }

        #endregion

        #region ApplicationNameProperty

        /// <summary>
        /// Registers ApplicationName DependencyProperty.
        /// Specifies the text, displayed on the header of the application.
        /// </summary>
        public static readonly DependencyProperty ApplicationNameProperty = DependencyProperty.Register(
            "ApplicationName",
            typeof(string),
            typeof(RadRibbonView),
            new PropertyMetadata("My Application", OnApplicationNameChanged));

        /// <summary>
        /// Gets or sets the text, displayed on the header of the application.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return (string)this.GetValue(RadRibbonView.ApplicationNameProperty);
            }
            // Joined with Title into the window title when hosted in a RadRibbonWindow whose own
            // title is hidden; for example Title "Doc1" and name "Editor" give "Doc1 - Editor".
            set
            {
                this.SetValue(RadRibbonView.ApplicationNameProperty, value);
            }
        }

        #endregion

        #region ApplicationMenuProperty

        /// <summary>
        /// Registers ApplicationMenu DependencyProperty.
        /// Specifies the ApplicationMenu to show on the corresponding ribbon tab. 
        /// </summary>
        public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register(
            "ApplicationMenu",
            typeof(ApplicationMenu),
            typeof(RadRibbonView),
            new PropertyMetadata(null, OnApplicationMenuChanged));

        /// <summary>
        /// Gets or sets the ApplicationMenu to show on the corresponding ribbon tab.
        /// </summary>
        public ApplicationMenu ApplicationMenu
        {
            get
            {
                return (ApplicationMenu)this.GetValue(RadRibbonView.ApplicationMenuProperty);
            }
            // Mutually exclusive with Backstage: any assignment, null included, throws
            // ArgumentException while Backstage is non-null. A new menu gets a reference to this
            // ribbon and becomes the application button's drop-down content.
            set
            {
                this.SetValue(RadRibbonView.ApplicationMenuProperty, value);
            }
        }

        #endregion

        #region Backstage Properties

        /// <summary>
        /// Registers Backstage DependencyProperty.
        /// Specifies the backstage to show when the user clicks on the applicaiton button.
        /// </summary>
        public static readonly DependencyProperty BackstageProperty = DependencyProperty.Register(
            "Backstage",
            typeof(RadRibbonBackstage),
            typeof(RadRibbonView),
            new PropertyMetadata(null, OnBackstageChanged));

        /// <summary>
        /// Gets or sets the backstage to show when the user clicks on the applicaiton button.
        /// </summary>
        public RadRibbonBackstage Backstage
        {
            get
            {
                return (RadRibbonBackstage)this.GetValue(RadRibbonView.BackstageProperty);
            }
            // Any assignment throws ArgumentException while ApplicationMenu is non-null; a
            // non-null backstage gets ParentRibbonView set to this ribbon.
            set
            {
                this.SetValue(RadRibbonView.BackstageProperty, value);
            }
        }

        /// <summary>
        /// Registers BackstageClippingElement DependencyProperty.
        /// Specifies the element which will be used for establishing an adorner top and left offset.
        /// </summary>
        public static readonly DependencyProperty BackstageClippingElementProperty = DependencyProperty.Register(
            "BackstageClippingElement",
            typeof(FrameworkElement),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the element which will be used for establishing an adorner top and left offset.
        /// </summary>
        public FrameworkElement BackstageClippingElement
        {
            get
            {
                return (FrameworkElement)this.GetValue(RadRibbonView.BackstageClippingElementProperty);
            }
            // When null, CreateBackstageAdorner walks logical parents to choose the adorned
            // element; when set, this element is adorned directly and serves as the origin for the
            // backstage's vertical offset.
            set
            {
                this.SetValue(RadRibbonView.BackstageClippingElementProperty, value);
            }
        }
        #endregion

        #region IsApplicationMenuOpenProperty

        /// <summary>
        /// Registers IsApplicationMenuOpen DependencyProperty.
        /// Defines if IsApplicationMenuOpen is open or closed.
        /// </summary>
        public static readonly DependencyProperty IsApplicationMenuOpenProperty = DependencyProperty.Register(
            "IsApplicationMenuOpen",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(OnIsApplicationMenuOpenChanged));

        /// <summary>
        /// Gets or sets if the ApplicationMenu, is open or closed.
        /// </summary>
        public bool IsApplicationMenuOpen
        {
            get
            {
                return (bool)this.GetValue(RadRibbonView.IsApplicationMenuOpenProperty);
            }
            // Opening closes the minimized popup; every change raises
            // ApplicationMenuOpenStateChanged and an expand/collapse automation event on the
            // application button's peer, if it has one of that type.
            set
            {
                this.SetValue(RadRibbonView.IsApplicationMenuOpenProperty, value);
            }
        }

        #endregion

        #region IsMinimizableProperty

        /// <summary>
        /// Registers IsMinimizable DependencyProperty.
        /// Specifies if the ribbon can minimize.
        /// </summary>
        public static readonly DependencyProperty IsMinimizableProperty = DependencyProperty.Register(
            "IsMinimizable",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(true, OnIsMinimizableChanged));

        /// <summary>
        /// Gets or sets if the ribbon can minimize.
        /// </summary>
        public bool IsMinimizable
        {
            get
            {
                return (bool)this.GetValue(RadRibbonView.IsMinimizableProperty);
            }
            // Its change callback stores the new value in isRibbonMinimizable unless ShowBackstage
            // is forcing it to false; while false, every write to IsMinimized is coerced to false.
            set
            {
                this.SetValue(RadRibbonView.IsMinimizableProperty, value);
            }
        }

        #endregion

        #region IsMouseWheelTabScrollingEnabled

        /// <summary>
        /// Registers the IsMouseWheelTabScrollingEnabled DependencyProperty.
        /// Specifies if the selection of the tabs will be changed by scrolling with the mouse wheel.
        /// </summary>
        public static readonly DependencyProperty IsMouseWheelTabScrollingEnabledProperty = DependencyProperty.Register(
            "IsMouseWheelTabScrollingEnabled",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets if the selection of the tabs will be changed by scrolling with the mouse wheel. The defalt vlaue is true.
        /// </summary>
        public bool IsMouseWheelTabScrollingEnabled
        {
            get
            {
                return (bool)this.GetValue(RadRibbonView.IsMouseWheelTabScrollingEnabledProperty);
            }
            // Read by ShouldHandleMouseWheel; when false the wheel never changes the selected tab.
            set
            {
                this.SetValue(RadRibbonView.IsMouseWheelTabScrollingEnabledProperty, value);
            }
        }

        #endregion

        #region IsMinimizedPopupOpenProperty

        /// <summary>
        /// Registers IsMinimizedPopupOpen DependencyProperty.
        /// Specifies if the popup will be open or closed.
        /// </summary>
        public static readonly DependencyProperty IsMinimizedPopupOpenProperty = DependencyProperty.Register(
            "IsMinimizedPopupOpen",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(OnIsMinimizedPopupOpenChanged));

        /// <summary>
        /// Gets or sets if the popup will be open or closed.
        /// </summary>
        public bool IsMinimizedPopupOpen
        {
            get
            {
                return (bool)this.GetValue(IsMinimizedPopupOpenProperty);
            }
            // Setting true raises PreviewPopupOpened first; if it is handled the value is set back
            // to false, otherwise RealPopup opens and PopupOpened is raised.
            // MinimizedPopupStateChanged follows every effective change.
            internal set
            {
                this.SetValue(IsMinimizedPopupOpenProperty, value);
            }
        }

        #endregion

        #region IsBackstageOpenProperty

        /// <summary>
        /// Registers the IsBackstageOpen DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsBackstageOpenProperty = DependencyProperty.Register("IsBackstageOpen", typeof(bool), typeof(RadRibbonView), new PropertyMetadata(OnIsBackstageOpenChanged));

        /// <summary>
        /// Gets or sets if the Backstage, is open or closed.
        /// </summary>
        public bool IsBackstageOpen
        {
            get
            {
                return (bool)this.GetValue(IsBackstageOpenProperty);
            }
            // Acted on only after Loaded and when the application button part exists; then
            // ToggleIsBackstageOpen shows or hides the backstage. A value set earlier is applied
            // by the deferred ToggleIsBackstageOpen queued in OnApplyTemplate.
            set
            {
                this.SetValue(IsBackstageOpenProperty, value);
            }
        }

        #endregion

        #region IsApplicationButtonEnabledProperty

        /// <summary>
        /// Registers the IsApplicationButtonEnabled DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsApplicationButtonEnabledProperty = DependencyProperty.Register(
            "IsApplicationButtonEnabled",
            typeof(bool),
            typeof(RadRibbonView),
            new PropertyMetadata(true));
                
        /// <summary>
        /// Gets or sets whether the application button is enabled.
        /// </summary>
        public bool IsApplicationButtonEnabled
        {
            get { return (bool)this.GetValue(IsApplicationButtonEnabledProperty); }
            set { this.SetValue(RadRibbonView.IsApplicationButtonEnabledProperty, value); }
        }

        #endregion

        #region CollapseThresholdSizeProperty

        /// <summary>
        /// Registers the CollapseThresholdSize DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CollapseThresholdSizeProperty = DependencyProperty.Register(
            "CollapseThresholdSize",
            typeof(Size),
            typeof(RadRibbonView),
            new PropertyMetadata(new Size(300, 250), OnCollapseThresholdSizeChanged));

        /// <summary>
        /// Gets or sets the minimum width for the RibbonView that when passed will lead to IsCollapsed property being un-/set.
        /// </summary>
        public Size CollapseThresholdSize
        {
            get
            {
                return (Size)this.GetValue(CollapseThresholdSizeProperty);
            }
            // Either dimension below the threshold collapses the ribbon: with the default 300 by
            // 250, an ancestor 280 wide and 600 high gives IsCollapsed true, and 400 by 200 does
            // too.
            set
            {
                this.SetValue(CollapseThresholdSizeProperty, value);
            }
        }

        #endregion

        #region TitleProperty

        /// <summary>
        /// Registers the Title DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title",
            typeof(string),
            typeof(RadRibbonView),
            new PropertyMetadata(String.Empty, OnTitleChanged));

        /// <summary>
        /// Gets or sets the Title of the tabStrip.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)this.GetValue(RadRibbonView.TitleProperty);
            }
            // Combined with ApplicationName into the hosting ribbon window's title; the separator
            // appears only when both strings are non-empty.
            set
            {
                this.SetValue(RadRibbonView.TitleProperty, value);
            }
        }

        #endregion

        #region TabStripAdditionalContentProperty

        /// <summary>
        /// Registers the TabStripAdditionalContent DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty TabStripAdditionalContentProperty = DependencyProperty.Register(
            "TabStripAdditionalContent",
            typeof(object),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or sets the TabStripAdditionalContent.
        /// </summary>
        public object TabStripAdditionalContent
        {
            get
            {
                return this.GetValue(RadRibbonView.TabStripAdditionalContentProperty);
            }
            set
            {
                this.SetValue(RadRibbonView.TabStripAdditionalContentProperty, value);
            }
        }

        #endregion

        #region TitleBarBackgroundProperty

        /// <summary>
        /// Registers the TitleBarBackground DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty TitleBarBackgroundProperty = DependencyProperty.Register(
            "TitleBarBackground",
            typeof(Brush),
            typeof(RadRibbonView),
            null);

        /// <summary>
        /// Gets or Sets the background of the TitleBarBorder
        /// </summary>
        public Brush TitleBarBackground
        {
            get
            {
                return (Brush)this.GetValue(TitleBarBackgroundProperty);
            }
            set
            {
                this.SetValue(TitleBarBackgroundProperty, value);
            }
        }

        #endregion

        #region ContentHeightProperty

        /// <summary>
        /// Registers the ContentHeight DependencyProperty
        /// </summary>
        public static readonly DependencyProperty ContentHeightProperty = DependencyProperty.Register(
            "ContentHeight",
            typeof(double),
            typeof(RadRibbonView),
            new PropertyMetadata(DefaultWidth));

        /// <summary>
        /// Gets or sets a fixed height to the content of the selected tab.
        /// </summary>
        public double ContentHeight
        {
            get
            {
                return (double)this.GetValue(ContentHeightProperty);
            }
            set
            {
                this.SetValue(ContentHeightProperty, value);
            }
        }
        #endregion        

        #region WindowIconVisibilityProperty
        /// <summary>
        /// Registers the WindowIconVisibilty DependecyProperty
        /// </summary>
        public static readonly DependencyProperty WindowIconVisibilityProperty = DependencyProperty.Register(
            "WindowIconVisibility",
            typeof(Visibility),
            typeof(RadRibbonView),
            new UIPropertyMetadata(Visibility.Visible, OnWindowIconVisibilityChanged));

        /// <summary>
        /// Gets or sets the visibility of the window icon.
        /// </summary>
        public Visibility WindowIconVisibility
        {
            get
            {
                return (Visibility)this.GetValue(WindowIconVisibilityProperty);
            }
            // Copied onto the hosting RadRibbonWindow's IconVisibility on change when
            // IsHostedInRibbonWindow is true; OnApplyTemplate also copies it whenever the ribbon
            // sits in a ribbon window.
            set
            {
                this.SetValue(WindowIconVisibilityProperty, value);
            }
        }

        // Read-only key; the value is set only from CheckIsHostedInRibbonWindow's result in
        // OnApplyTemplate.
        private static readonly DependencyPropertyKey IsHostedInRibbonWindowPropertyKey = DependencyProperty.RegisterReadOnly(
            "IsHostedInRibbonWindow",
            typeof(bool),
            typeof(RadRibbonView),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Registers the IsHostedInRibbonWindow DependecyProperty
        /// </summary>
        public static readonly DependencyProperty IsHostedInRibbonWindowProperty = IsHostedInRibbonWindowPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets whether the ribbon is hosted in a RadRibbonWindow.
        /// </summary>
        public bool IsHostedInRibbonWindow
        {
            get 
            {
                return (bool)this.GetValue(IsHostedInRibbonWindowProperty);
            }
            private set
            {
                this.SetValue(IsHostedInRibbonWindowPropertyKey, value);
            }
        }
        #endregion
 
        #endregion

        #region Properties

        internal RadDropDownButton ApplicationButtonElement { get; private set; }

        // Popup named TabContentPopup in the template, wired up by InitializePopup; it shows the
        // selected tab's content while the ribbon is minimized.
        internal Popup RealPopup { get; set; }

        // Filters ContextualGroups for IsActive anew on each enumeration;
        // PrepareContainerForItemOverride queries it by group name.
        internal IEnumerable<RadRibbonContextualGroup> ActiveContextualGroups
        {
            get { return this.ContextualGroups.OfType<RadRibbonContextualGroup>().Where(g => g.IsActive); }
        }

        // True while OnSelectionChanged runs its own logic, so HideBackstage and
        // RestoreSelectionState, which can be triggered by its property writes, do not reselect a
        // tab in the middle of it.
        internal bool IsSelectionChanging { get; set; }

        internal WindowTitle WindowTitle { get; set; }

        internal RadToggleButton MinimizeButton { get; set; }

        internal RadButton HelpButton { get; set; }

        internal double RibbonTitleBarHeight
        {
            get { return this.ribbonTitleBarHeight; }
            private set { this.ribbonTitleBarHeight = value; }
        }

        // Resolved on every access, so it follows the ribbon into another window and is null while
        // the ribbon is in none.
        private Window Window
        {
            get
            {
                return Window.GetWindow(this);
            }
        }

        // Design-time guard that skips popup wiring, screen positioning and backstage adorner
        // work.
        private bool IsInDesignMode
        {
            get
            {
                return DesignerProperties.GetIsInDesignMode(this);
            }
        }

        #endregion

        #region Hidden tab control properties

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Obsolete("This property will be removed.", false)]
        public virtual ControlTemplate RightTemplate
        {
            // Tab control members that do not apply to the ribbon: getters return fixed values and
            // setters discard the assignment, so XAML or bindings that set them have no effect.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed. It is not applicable to RibbonView.", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public virtual TabStripAlign Align
        {
            get { return TabStripAlign.Center; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        public virtual bool AllowDragOverTab
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property will be removed.", false)]
        public virtual bool AllowDragReorder
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property will be removed.", false)]
        public virtual bool AllTabsEqualHeight
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DataTemplate ContentTemplate
        {
            // These overrides keep the base getter but ignore sets, so the value stays whatever
            // the base class holds.
            get { return base.ContentTemplate; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DataTemplateSelector ContentTemplateSelector
        {
            get { return base.ContentTemplateSelector; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Style DropDownButtonStyle
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string DropDownDisplayMemberPath
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [Obsolete("This property will be removed.", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual TabControlDropDownDisplayMode DropDownDisplayMode
        {
            get { return default(TabControlDropDownDisplayMode); }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        public virtual Style DropDownStyle
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsContentPreserved
        {
            get { return base.IsContentPreserved; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool IsDropDownOpen
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual DataTemplate ItemDropDownContentTemplate
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [Obsolete("This property will be removed.", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual DataTemplateSelector ItemDropDownContentTemplateSelector
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [Obsolete("This property will be removed.", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual ControlTemplate LeftTemplate
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property will be removed.", false)]
        public virtual TabOverflowMode OverflowMode
        {
            get { return default(TabOverflowMode); }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ReorderTabRows
        {
            get { return base.ReorderTabRows; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [Obsolete("This property will be removed.", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual TabControlScrollMode ScrollMode
        {
            get { return default(TabControlScrollMode); }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override object SelectedContent
        {
            get { return base.SelectedContent; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DataTemplate SelectedContentTemplate
        {
            get { return base.SelectedContentTemplate; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DataTemplateSelector SelectedContentTemplateSelector
        {
            get { return base.SelectedContentTemplateSelector; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool SupressSelectedContentTemplateReapplying
        {
            get { return base.SupressSelectedContentTemplateReapplying; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Orientation TabOrientation
        {
            get { return Orientation.Horizontal; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Dock TabStripPlacement
        {
            get { return Dock.Top; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property will be removed.", false)]
        public virtual ControlTemplate TopTemplate
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not applicable to RadRibbonView.
        /// </summary>
        [Obsolete("This property will be removed.", false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual ControlTemplate BottomTemplate
        {
            get { return null; }
            set { }
        }

        #endregion

        #region Initialization

        static RadRibbonView()
        {
            // Makes the ribbon look up its own default style rather than the base tab control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonView), new FrameworkPropertyMetadata(typeof(RadRibbonView)));
            // A tick is 100 nanoseconds, so 5,000,000 ticks allows half a second between two
            // presses.
            RadRibbonView.DoubleClickDuration = 5000000;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRibbonView"/> class.
        /// </summary>
        public RadRibbonView()
        {
            TelerikLicense.Verify(this);
            // Only one ribbon tab can be selected at a time.
            this.CanSelectMultipleItems = false;

            this.preparedContextualGroupsContainers = new Dictionary<object, DependencyObject>();
            // Seeds the saved value with the property default, so HideBackstage has something to
            // restore even if IsMinimizable was never set.
            this.isRibbonMinimizable = this.IsMinimizable;

            // ContextualGroupsProperty has no default, so each instance creates its own collection
            // and stores it as a local value; the subscription links added groups to this ribbon
            // and to the header panel.
            ContextualGroupCollection groups = new ContextualGroupCollection();
            this.SetValue(RadRibbonView.ContextualGroupsProperty, groups);
            groups.CollectionChanged += this.ContextualGroups_CollectionChanged;

            // Palette used by GetContextualGroupColor when ChangeContextualGroupColor is not given
            // a brush.
            this.contextualColors = new List<Brush>()
            {
                new SolidColorBrush() { Color = Color.FromArgb(255, 255, 100, 100) },
                new SolidColorBrush() { Color = Color.FromArgb(255, 135, 174, 211) },
                new SolidColorBrush() { Color = Color.FromArgb(255, 228, 107, 107) },
                new SolidColorBrush() { Color = Color.FromArgb(255, 193, 237, 63) },
                new SolidColorBrush() { Color = Color.FromArgb(255, 26, 239, 255) }
            };

            this.SizeChanged += this.RadRibbonView_SizeChanged;
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
            // Registered with handledEventsToo false, so only wheel events that no inner element
            // has handled reach OnMouseWheel.
            base.AddHandler(Mouse.MouseWheelEvent, new MouseWheelEventHandler(this.OnMouseWheel), false); 
        }
        #endregion

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application 
        /// code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest 
        /// terms, this means the method is called just before a UI element 
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Evaluated before the template parts are read; besides returning the flag,
            // CheckIsHostedInRibbonWindow lets a ribbon window with a hidden title adjust this
            // ribbon.
            this.IsHostedInRibbonWindow = this.CheckIsHostedInRibbonWindow();

            // The steps up to the part lookups detach state from the previous template: content,
            // header children and handlers are removed so nothing stays parented to, or subscribed
            // on, elements that are about to be replaced.
            if (this.selectedTabContent != null)
            {
                this.selectedTabContent.Content = null;
            }

            if (this.contextualGroupsHeadersPanel != null)
            {
                // A visual can have only one parent, so groups must leave the old header panel
                // before they are added to the new one further down.
                foreach (RadRibbonContextualGroup group in this.ContextualGroups)
                {
                    if (this.contextualGroupsHeadersPanel.Children.Contains(group))
                    {
                        this.contextualGroupsHeadersPanel.Children.Remove(group);
                    }
                }
            }

            if (this.HelpButton != null)
            {
                this.HelpButton.Activate -= this.HelpButton_Click;
            }

            if (this.belowToolBarHostElement != null)
            {
                this.belowToolBarHostElement.Content = null;
            }

            if (this.aboveToolBarHostElement != null)
            {
                this.aboveToolBarHostElement.Content = null;
            }

            if (this.ApplicationButtonElement != null)
            {
                this.ApplicationButtonElement.DropDownContent = null;
                // Removal must name the same handler that InitializeApplicationButton added;
                // RemoveHandler matches on the delegate's target and method.
                this.ApplicationButtonElement.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.AppButtonMouseDown));
            }

            if (this.tabsScrollViewer != null)
            {
                this.tabsScrollViewer.OffsetChanged -= this.TabsScrollViewer_OffsetChanged;
            }

            // A part missing from the template, or of a different type, leaves the field null.
            this.rootPanel = this.GetTemplateChild("RootPanel") as Grid;
            this.aboveToolBarHostElement = this.GetTemplateChild("AboveToolBarHost") as ContentPresenter;
            this.belowToolBarHostElement = this.GetTemplateChild("BelowToolBarHost") as ContentPresenter;
            this.HelpButton = this.GetTemplateChild("HelpButton") as RadRibbonButton;
            this.ApplicationButtonElement = this.GetTemplateChild("ApplicationButton") as RadRibbonDropDownButton;
            this.selectedTabContent = this.GetTemplateChild("SelectedTabContent") as ContentPresenter;
            this.selectedTabContentPopup = this.GetTemplateChild("SelectedTabContentPopup") as ContentPresenter;
            this.contextualGroupsHeadersPanel = this.GetTemplateChild("ContextualGroupsHeaders") as Panel;
            this.ribbonTitleBarPanel = this.GetTemplateChild("RibbonTitleBarPanel") as Panel;

            this.tabsScrollViewer = this.GetTemplateChild("TabsScrollViewer") as RibbonScrollViewer;
            this.WindowTitle = this.GetTemplateChild("WindowTitle") as WindowTitle;
            this.MinimizeButton = this.GetTemplateChild("MinimizeButton") as RadToggleButton;

            // Window-related setup only happens when the ribbon is already inside a window at
            // template time.
            if (this.Window != null)
            {
                this.ChangeRibbonWindowIconVisibility();

                RadRibbonWindow rw = this.Window as RadRibbonWindow;
                // In a ribbon window with a hidden title, the above-toolbar margin follows the
                // window's IconVisibility through a converter; without such an ancestor the
                // fallback of zero applies.
                if (this.aboveToolBarHostElement != null && rw != null && !rw.IsTitleVisible)
                {
                    Binding visibilityMarginToThicknessBinding = new Binding
                    {
                        RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadRibbonWindow), 1),
                        Path = new PropertyPath("IconVisibility"),
                        Converter = new VisibilityToThicknessConverter(),
                        FallbackValue = 0
                    };
                    BindingOperations.SetBinding(this.aboveToolBarHostElement, MarginProperty, visibilityMarginToThicknessBinding);
                }

                // Captured here so HideBackstage can undo the minimum sizes raised by
                // CalculateWindowSize.
                this.initialWindowMinHeight = this.Window.MinHeight;
                this.initialWindowMinWidth = this.Window.MinWidth;
            }

            if (this.tabsScrollViewer != null)
            {
                this.tabsScrollViewer.OffsetChanged += this.TabsScrollViewer_OffsetChanged;
            }

            if (this.HelpButton != null)
            {
                this.HelpButton.Activate += this.HelpButton_Click;
            }

            // Re-adds each group to the new header panel after the loop above took them out of the
            // old one.
            if (this.contextualGroupsHeadersPanel != null)
            {
                foreach (RadRibbonContextualGroup contextualGroup in this.ContextualGroups)
                {
                    this.contextualGroupsHeadersPanel.Children.Add(contextualGroup);
                }
            }

            // Popup and application button wiring must exist before ShowSelectedTab and the
            // backstage toggle run; those two are queued at Loaded priority, after pending layout,
            // so their position calculations work on arranged elements.
            this.InitializePopup();
            this.InitializeApplicationButton();
            this.ShowActiveContextualGroup();
            this.RenderQuickAccessToolBar();
            this.PropagateTheme();

            this.Dispatch(() =>
            {
                this.ShowSelectedTab();
                this.ToggleIsBackstageOpen();
            });
        }

        /// <summary>
        /// Resets the theme to RibbonView/Office2007
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonView));
        }

        internal void TryToggleIsMinimized()
        {
            // Does nothing when minimizing is disabled; otherwise the new value still passes
            // through OnCoerceIsMinimized and can be cancelled by a PreviewMinimizedChanged
            // handler.
            if (this.IsMinimizable)
            {
                this.IsMinimized = !this.IsMinimized;
            }
        }

        internal void HideBackstage()
        {
            // No adorner or window changes are made in design mode, so there is nothing to undo.
            if (this.IsInDesignMode)
            {
                return;
            }

            // The adorner object is kept, but clearing the flag makes ShowBackstage build and add
            // a new one on the next opening.
            if (this.topLevelElement != null && this.backstageAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.topLevelElement);
                if (layer != null)
                {
                    layer.Remove(this.backstageAdorner);
                }

                this.isBackstageAdornerCreated = false;
            }

            // Window size handling is skipped for browser-hosted applications, as in
            // CalculateWindowSize.
            bool isInBrowser = System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted;

            if (this.Window != null && this.Backstage != null && !isInBrowser)
            {
                this.Window.MinHeight = this.initialWindowMinHeight;
                this.Window.MinWidth = this.initialWindowMinWidth;

                // The old size returns only if the window sits exactly at the backstage minimum on
                // both axes and was smaller before: a 600 by 400 window raised to an 800 by 600
                // minimum goes back to 600 by 400, but one resized to 900 wide stays.
                if (this.Window.ActualHeight == this.Backstage.WindowMinHeight &&
                    this.Window.ActualWidth == this.Backstage.WindowMinWidth &&
                    this.lastWindowHeight < this.Window.ActualHeight &&
                    this.lastWindowWidth < this.Window.ActualWidth)
                {
                    this.Window.Height = this.lastWindowHeight;
                    this.Window.Width = this.lastWindowWidth;
                }

                // Restores the grip mode recorded by CalculateWindowSize and marks it as consumed.
                if (this.windowResizeMode == ResizeMode.CanResizeWithGrip)
                {
                    this.Window.ResizeMode = ResizeMode.CanResizeWithGrip;
                    this.windowResizeMode = ResizeMode.CanResize;
                }
            }

            if (this.ApplicationButtonElement != null)
            {
                // IsOpen is written while KeepOpen is false, then KeepOpen is set back to true,
                // the value InitializeApplicationButton uses when a backstage is present.
                this.ApplicationButtonElement.KeepOpen = false;
                this.ApplicationButtonElement.IsOpen = false;
                this.ApplicationButtonElement.KeepOpen = true;
            }

            // Undoes ShowBackstage, which disabled the toolbar and collapsed it in the
            // BesideRibbon position.
            if (this.QuickAccessToolBar != null)
            {
                this.QuickAccessToolBar.IsEnabled = true;
            }

            if (this.QuickAccessToolBar != null)
            {
                this.QuickAccessToolBar.Visibility = Visibility.Visible;
            }

            // Puts back the user's value; ShowBackstage forced IsMinimizable to false while the
            // backstage was open.
            this.IsMinimizable = this.isRibbonMinimizable;

            // If the backstage left no selection and the ribbon is expanded, the saved tab is
            // selected again; skipped during OnSelectionChanged, where a new selection is already
            // being applied.
            if (!this.IsMinimized && !this.IsSelectionChanging && this.SelectedIndex == -1)
            {
                this.UpdateSelectedIndexInternal(this.lastSelectedIndex);
            }
        }

        // Returns the x offset, relative to the ribbon, at which the first visible contextual tab
        // starts: the scroll viewer's position, plus the desired widths of the counted tabs before
        // it and its left margin, minus the scroll offset. For example, viewer at 40, tabs of 60
        // and 70 before it, margin 2 and offset 10 give 40 + 60 + 70 + 2 - 10 = 162. With no
        // visible contextual tab the result is the negated scroll offset.
        internal double GetContextualTabsPosition()
        {
            double result = 0;
            if (this.firstVisibleContextualTab != null)
            {
                RibbonTabStripPanel ribbonTabStripPanel = this.tabsScrollViewer.FindChildByType<RibbonTabStripPanel>();

                if (ribbonTabStripPanel != null)
                {
                    // TransformToVisual throws when the two elements share no visual ancestor; the
                    // viewer's position then counts as zero.
                    try
                    {
                        double newPos   = this.tabsScrollViewer.TransformToVisual(this).Transform(new Point(0, 0)).X;
                        result += newPos;
                    }
                    catch
                    {
                    }

                    foreach (RadRibbonTab tab in ribbonTabStripPanel.Children.OfType<RadRibbonTab>())
                    {
                        // Hidden contextual tabs take no room in the strip, so their width is not
                        // added.
                        if (tab.IsContextualTab && tab.IsContextualTabVisible == false)
                        {
                            continue;
                        }

                        if (this.firstVisibleContextualTab == tab)
                        {
                            result += tab.Margin.Left;
                            break;
                        }

                        // DesiredSize comes from the last measure pass, so the sum follows
                        // measured widths rather than arranged ones.
                        result += tab.DesiredSize.Width;
                    }
                }
            }

            return result - (this.tabsScrollViewer?.Offset ?? 0);
        }

        // Routes the selected tab's content into one of two presenters: the popup presenter when
        // minimized, the inline one otherwise, emptying the other presenter first so the content
        // element is never in both. Returns early until both presenter parts exist.
        internal void ShowSelectedTab()
        {
            if (this.selectedTabContent == null || this.selectedTabContentPopup == null)
            {
                return;
            }

            // Minimized: a selected tab opens the popup and records its index in
            // lastSelectedIndex, and no selection closes the popup.
            if (this.IsMinimized)
            {
                if (!this.IsInDesignMode)
                {
                    // ContentPopup alignment
                    this.SetPositionAndSizeToMinimizedContentPopup();
                }

                this.selectedTabContent.Content = null;
                this.selectedTabContent.Visibility = Visibility.Collapsed;

                if (this.SelectedTab != null)
                {
                    this.IsMinimizedPopupOpen = true;
                    this.SetTabContent(this.selectedTabContentPopup);
                    this.lastSelectedIndex = this.SelectedIndex;
                }
                else
                {
                    this.IsMinimizedPopupOpen = false;
                }
            }
            else
            {
                this.IsMinimizedPopupOpen = false;
                this.selectedTabContentPopup.Content = null;
                this.selectedTabContent.Visibility = Visibility.Visible;

                if (this.SelectedTab != null)
                {
                    this.SetTabContent(this.selectedTabContent);
                }
                else if (this.Items.Count == 0 || !this.isCollectionChanged)
                {
                    this.selectedTabContent.Content = null;
                }
            }
        }

        // Lazily yields tab containers whose ContextualGroupName equals the given name; tabs with
        // a null or empty group name are never returned, even for an empty name.
        internal IEnumerable<RadRibbonTab> GetContextualTabs(string groupName)
        {
            foreach (var t in this.GetContainers<RadRibbonTab>())
            {
                if (t != null && !string.IsNullOrEmpty(t.ContextualGroupName) && t.ContextualGroupName == groupName)
                {
                    yield return t;
                }
            }
        }

        // Makes the title bar panel measure again, for instance after the tabs scroll or a
        // contextual group is shown or hidden.
        internal void RefreshTitleBar()
        {
            if (this.ribbonTitleBarPanel != null)
            {
                this.ribbonTitleBarPanel.InvalidateMeasure();
            }
        }

        // Finds the tab strip panel inside the scroll viewer's visual tree and invalidates its
        // measure; nothing happens before the template is applied.
        internal void RefreshTabStripPanel()
        {
            RibbonTabStripPanel ribbonTabStripPanel = this.tabsScrollViewer != null ? this.tabsScrollViewer.FindChildByType<RibbonTabStripPanel>() : null;

            if (ribbonTabStripPanel != null)
            {
                ribbonTabStripPanel.InvalidateMeasure();
            }
        }

        // Called when the application button resizes; moves an existing adorner to the newly
        // computed top offset.
        internal void UpdateBackstagePosition()
        {
            if (this.backstageAdorner != null)
            {
                double verticalOffset = this.CalculateBackStageAdornerTopOffset();
                backstageAdorner.UpdateBackStageAdorner(verticalOffset);
            }
        }

        // Computes the adorner's top in topLevelElement coordinates. Beside the ribbon it is the
        // top of the application button when hosted in a ribbon window with the Windows theme,
        // otherwise the top of the title bar panel; in any other position it is the button's
        // bottom edge. Needs Backstage, the button and topLevelElement, which both callers have by
        // then.
        internal double CalculateBackStageAdornerTopOffset()
        {
            double backstageOffset = 0;

            if (this.Backstage.BackstagePosition == BackstagePosition.BesideRibbon)
            {
                backstageOffset = this.IsHostedInRibbonWindow && RadRibbonWindow.IsWindowsThemeEnabled ? this.ApplicationButtonElement.TranslatePoint(new Point(), this.topLevelElement).Y : this.ribbonTitleBarPanel.TranslatePoint(new Point(), this.topLevelElement).Y;
            }
            else
            {
                // should open below the application button
                backstageOffset = this.ApplicationButtonElement
                    .TranslatePoint(new Point(0, this.ApplicationButtonElement.ActualHeight), this.topLevelElement).Y;
            }

            return backstageOffset;
        }

        internal void TrimTitleBarPanel(double panelWidth)
        {
            // Left-aligns the title bar panel at a fixed width; ResetTitleBarPanel undoes this
            // with Stretch and a NaN width.
            if (this.ribbonTitleBarPanel != null)
            {
                this.ribbonTitleBarPanel.HorizontalAlignment = HorizontalAlignment.Left;
                this.ribbonTitleBarPanel.Width = panelWidth;
            }
        }

        internal void ResetTitleBarPanel()
        {
            if (this.ribbonTitleBarPanel != null)
            {
                this.ribbonTitleBarPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
                this.ribbonTitleBarPanel.Width = double.NaN;
            }
        }

        /// <summary>
        /// Raises the <seealso cref="ToolBarPositionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnToolBarPositionChanged(Telerik.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <seealso cref="MinimizedChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnMinimizedChanged(Telerik.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <seealso cref="CollapsedChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnCollapsedChanged(Telerik.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <seealso cref="HelpRequested"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnHelpRequested(Telerik.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <seealso cref="ApplicationMenuOpenStateChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnApplicationMenuOpenStateChanged(Telerik.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raises the <seealso cref="MinimizedPopupOpenStateChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnMinimizedPopupStateChanged(Telerik.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns>
        /// A new instance of the derived class.
        /// </returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every generated container is a RadRibbonTab, and items that already are RadRibbonTab
            // instances serve as their own containers.
            return new RadRibbonTab();
        }

        /// <summary>
        /// Determines if the item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadRibbonTab;
        }

        /// <summary>
        /// Prepares the specified element to display the specified item.
        /// </summary>
        /// <param name="element">Element used to display the specified item.</param>
        /// <param name="item">Specified item to display.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // Tabs take the ribbon's theme before their style is rebuilt below.
            StyleManager.SetThemeFromParent(element, this);

            RadRibbonTab tab = element as RadRibbonTab;
            
            if (tab != null)
            {
                // Set on every preparation so the tab can reach its ribbon.
                tab.ParentRibbon = this;

                // When a contextual tab's group is already active, ShowActiveContextualGroup runs
                // again, deferred, so tabs prepared late are shown and colored; it shows the first
                // active group, which need not be this tab's.
                if (tab.IsContextualTab && this.ActiveContextualGroups.Any(g => g.Name == tab.ContextualGroupName))
                {
                    this.ShowActiveContextualGroup();
                }

                if (tab.IsContextualTab)
                {
                    // Builds a new style based on ContextualTabsStyle and copies setters from the
                    // tab's own style, except those whose property name the base style already
                    // sets. For example, if ContextualTabsStyle sets Background and the tab's
                    // style sets Background and Height, only Height is copied, so the contextual
                    // Background wins. Triggers and resources of the tab's style are not carried
                    // over.
                    Style newStyle = new Style(typeof(RadRibbonTab));

                    newStyle.BasedOn = this.ContextualTabsStyle;

                    if (tab.Style != null)
                    {
                        foreach (var setter in tab.Style.Setters)
                        {
                            if (newStyle.BasedOn == null || !newStyle.BasedOn.Setters.Any(x => x is Setter && setter is Setter && ((Setter)x).Property.Name.Equals(((Setter)setter).Property.Name)))
                            {
                                newStyle.Setters.Add(setter);
                            }
                        }
                    }

                    tab.Style = newStyle; 
                }
            }

            // Covers a selected item whose container did not exist when OnSelectionChanged ran;
            // tab is null when the element is not a RadRibbonTab.
            if (this.SelectedItem == item)
            {
                this.SelectedTab = tab;
            }
        }

        /// <summary>
        /// When implemented in a derived class, returns class-specific abstraction 
        /// implementations for the automation infrastructure.
        /// </summary>
        /// <returns>
        /// The class-specific subclass that contains the details for how the 
        /// specified element implements the automation infrastructure.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic falls back to the base tab control's peer, and
            // every other mode uses the ribbon-specific peer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new RibbonViewAutomationPeer(this);
        }
        
        /// <summary>
        /// Called when the size changes.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            var value = base.MeasureOverride(availableSize);

            // Queued after measuring so the ancestor's ActualWidth and ActualHeight reflect
            // finished layout and the resulting visibility change happens outside the measure
            // pass; one dispatcher item is queued per measure.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.UpdateCollapsedState();
            }));

            return value;
        }
        
        /// <summary>
        /// Raises the SelectionChanged event.
        /// </summary>
        /// <param name="e">The <see cref="Telerik.Windows.RadSelectionChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnSelectionChanged(RadSelectionChangedEventArgs e)
        {
            // Marks the selection work so HideBackstage and RestoreSelectionState, reachable from
            // the property writes below, do not reselect a tab meanwhile.
            this.IsSelectionChanging = true;

            // Choosing a tab while the backstage is open on a minimized ribbon closes the
            // backstage, saves the chosen index, clears the selection again and closes the
            // minimized popup.
            if (this.IsBackstageOpen && this.IsMinimized && this.SelectedIndex >= 0)
            {
                this.IsBackstageOpen = false;
                this.PreserveAndResetSelectionState();
                this.IsMinimizedPopupOpen = false;
            }
            else
            {
                // A selection counts as user-driven when it was not made through
                // UpdateSelectedIndexInternal and is not the default selection applied before the
                // ribbon has loaded.
                bool setAsSelected = (this.isLoaded || !this.IsDefaultItemSelected) && !this.isInternalSelection;

                if (this.SelectedIndex >= 0)
                {
                    // ContainerFromIndex returns null while the container is not generated;
                    // PrepareContainerForItemOverride assigns SelectedTab later in that case.
                    this.SelectedTab = this.ItemContainerGenerator.ContainerFromIndex(this.SelectedIndex) as RadRibbonTab;
                }
                else
                {
                    this.SelectedTab = null;
                }

                // A real tab selection closes the backstage when it is user-driven, or in any case
                // when no backstage is assigned; selections made through
                // UpdateSelectedIndexInternal leave an open backstage open.
                if ((this.SelectedTab != null && setAsSelected != false) || (this.SelectedTab != null && this.Backstage == null))
                {
                    this.IsBackstageOpen = false;
                }

                // If the backstage is still open, the minimized popup is closed.
                if (this.IsBackstageOpen)
                {
                    this.IsMinimizedPopupOpen = false;
                }
            }

            this.IsSelectionChanging = false;
            // SelectedTab is updated before the base raises SelectionChanged, so handlers see the
            // new tab.
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Raises the ItemsChanged event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // The flag is true only for the duration of the base call; any ShowSelectedTab running
            // inside it keeps the inline content of a non-empty collection.
            this.isCollectionChanged = true;
            base.OnItemsChanged(e);
            this.isCollectionChanged = false;

            // When the change leaves nothing selected, ShowSelectedTab runs again with the flag
            // cleared, emptying the inline presenter or closing the popup.
            if (this.SelectedIndex == -1)
            {
                this.ShowSelectedTab();
            }

            if (e.OldItems != null)
            {
                foreach (RadRibbonTab oldItem in e.OldItems.OfType<RadRibbonTab>())
                {
                    // If a removed tab was the anchor for contextual header positioning, the next
                    // visible contextual tab becomes the anchor.
                    if (oldItem == this.firstVisibleContextualTab)
                    {
                        this.SetFirstContextualTab();
                    }
                }
            }

            this.RefreshTitleBar();
        }

        /// <summary>
        /// Handles the KeyUp event of the RadRibbonView.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Escape during key tip navigation closes the minimized popup; the key is marked
            // handled only when minimized, and the base still processes it.
            if (e.Key == Key.Escape && KeyTipService.IsKeyboardNavigationActive(this))
            {
                e.Handled = this.IsMinimized;
                this.IsMinimizedPopupOpen = false;
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Instantiates an item in the Ribbon ItemTabsPanel
        /// </summary>
        /// <returns>A new RadRibbonTab.</returns>
        protected override IRadTabItem GetContainer()
        {
            // Used by the tab control base to create tab items; it returns the same type as
            // GetContainerForItemOverride.
            return new RadRibbonTab();
        }
        #region InternalNecessities

        /// <summary>
        /// Raises the initialized event for the RadRibbonView
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonView));
        }

        #endregion

        #region Attached events

        private static void OnSelectedTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;
            if (view != null)
            {
                // Presenters are refreshed before SelectedTabChanged is raised, so handlers find
                // the new content in place.
                view.ShowSelectedTab();
                view.RaiseEvent(new Telerik.Windows.RadRoutedEventArgs(SelectedTabChangedEvent, view));
            }
        }

        private static void OnIsMinimizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;
            // Changes are ignored while IsMinimizable is false; coercion already forces the value
            // to false in that state.
            if (view != null && view.IsMinimizable)
            {
                view.OnIsMinimizedChanged();
                view.OnMinimizedChanged(new Telerik.Windows.RadRoutedEventArgs(MinimizedChangedEvent, view));
            }
        }

        private static void OnIsMinimizableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;
            // Any outside write updates the saved value, so a write made while the backstage is
            // open is what HideBackstage restores later.
            if (view.shouldChangeIsRibbonMinimizable)
            {
                view.isRibbonMinimizable = (bool)e.NewValue;
            }
        }

        private static void OnIsCollapsedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;
            if (view != null)
            {
                view.OnIsCollapsedChanged();
            }
        }

        private static void OnQuickAccessToolBarChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = (RadRibbonView)d;

            QuickAccessToolBar oldTB = e.OldValue as QuickAccessToolBar;
            if (oldTB != null)
            {
                // The old toolbar is marked as not hosted; RenderQuickAccessToolBar then clears
                // both hosts, which takes it out of the ribbon's presenters.
                oldTB.InternalPosition = QuickAccessToolBarPosition.NotHosted;
            }

            QuickAccessToolBar newTB = e.NewValue as QuickAccessToolBar;
            if (newTB != null)
            {
                newTB.RibbonView = view;
            }

            view.RenderQuickAccessToolBar();
        }

        private static void OnQuickAccessToolBarPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = (RadRibbonView)d;
            view.RenderQuickAccessToolBar();
            view.OnToolBarPositionChanged(new Telerik.Windows.RadRoutedEventArgs(ToolBarPositionChangedEvent, view));
        }

        private static void OnApplicationMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonView view = (RadRibbonView)d;

            if (view.Backstage != null)
            {
                throw new ArgumentException("You should not add a backstage if you use an application menu.");
            }

            ApplicationMenu newTab = args.NewValue as ApplicationMenu;
            if (newTab != null)
            {
                newTab.Ribbon = view;
            }

            if (view.ApplicationButtonElement != null)
            {
                // Before the template is applied the button is null; InitializeApplicationButton
                // assigns the menu as drop-down content later.
                view.ApplicationButtonElement.DropDownContent = newTab;
            }
        }

        private static void OnBackstageChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonView view = (RadRibbonView)d;

            if (view.ApplicationMenu != null)
            {
                throw new ArgumentException("You should not add an application menu if you use a backstage.");
            }

            RadRibbonBackstage backstage = args.NewValue as RadRibbonBackstage;
            if (backstage != null)
            {
                backstage.ParentRibbonView = view;
            }
        }

        private static void OnIsApplicationMenuOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;

            if ((bool)e.NewValue)
            {
                view.IsMinimizedPopupOpen = false;
            }

            view.OnApplicationMenuOpenStateChanged(new Telerik.Windows.RadRoutedEventArgs(ApplicationMenuOpenStateChangedEvent, view));

            if (view.ApplicationButtonElement != null)
            {
                var peer = UIElementAutomationPeer.FromElement(view.ApplicationButtonElement) as ApplicationButtonAutomationPeer;

                if (peer != null)
                {
                    peer.RaiseExpandCollapseAutomationEvent(!(bool)e.OldValue, !(bool)e.NewValue);
                }
            }
        }

        private static void OnIsMinimizedPopupOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;

            bool isOpen = (bool)e.NewValue;
            if (isOpen)
            {
                Telerik.Windows.RadRoutedEventArgs args = view.RaisePreviewPopupOpened();
                if (args.Handled)
                {
                    // Writing false re-enters this callback, which closes RealPopup and raises
                    // MinimizedPopupStateChanged; returning here keeps the outer call from raising
                    // it a second time.
                    view.IsMinimizedPopupOpen = false;
                    return;
                }

                if (view.RealPopup != null)
                {
                    view.RealPopup.IsOpen = true;
                }

                view.RaiseEvent(new Telerik.Windows.RadRoutedEventArgs(PopupOpenedEvent, view));
            }
            else
            {
                if (view.RealPopup != null)
                {
                    view.RealPopup.IsOpen = false;
                }
            }

            view.OnMinimizedPopupStateChanged(new Telerik.Windows.RadRoutedEventArgs(MinimizedPopupStateChangedEvent, view));
        }

        private static void OnIsBackstageOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView view = d as RadRibbonView;
            
            // Writes before Loaded are not acted on here; OnApplyTemplate's deferred
            // ToggleIsBackstageOpen applies the current value instead.
            if (view != null && view.ApplicationButtonElement != null && view.isLoaded)
            {
                view.ToggleIsBackstageOpen();

                var peer = UIElementAutomationPeer.FromElement(view.ApplicationButtonElement) as ApplicationButtonAutomationPeer;

                if (peer != null)
                {
                    peer.RaiseExpandCollapseAutomationEvent(!(bool)e.OldValue, !(bool)e.NewValue);
                }
            }
        }
        
        private static void OnCollapseThresholdSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView ribbon = d as RadRibbonView;

            if (ribbon != null)
            {
                // Applies a new threshold right away instead of waiting for the next measure pass.
                ribbon.UpdateCollapsedState();
            }
        }

        private static object OnCoerceIsMinimized(DependencyObject sender, object value)
        {
            RadRibbonView view = (RadRibbonView)sender;

            bool newValue = (bool)value;

            // Coercion runs on each write while minimizing is allowed, so PreviewMinimizedChanged
            // is raised even when the written value equals the current one.
            if (!view.IsMinimizable)
            {
                return false;
            }

            Telerik.Windows.RadRoutedEventArgs args = view.RaisePreviewMinimizedChanged();
            if (args.Handled)
            {
                // A handled preview cancels by returning the negation of the requested value.
                return !newValue;
            }

            return value;
        }

        private static void OnApplicationNameChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView ribbon = sender as RadRibbonView;

            if (ribbon != null)
            {
                ribbon.UpdateRibbonWindowTitle();
            }
        }

        private static void OnWindowIconVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView rb = (RadRibbonView)d;

            if (rb != null && rb.IsHostedInRibbonWindow)
            {
                rb.ChangeRibbonWindowIconVisibility();
            }
        }

        private static void OnTitleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView ribbon = sender as RadRibbonView;

            if (ribbon != null)
            {
                ribbon.UpdateRibbonWindowTitle();
            }
        }

        private void UpdateRibbonWindowTitle()
        {
            RadRibbonWindow window = this.Window as RadRibbonWindow;
            if (window != null && !window.IsTitleVisible)
            {
                // The separator is added only when both parts are non-empty, so an empty Title
                // yields just the application name.
                string separator = string.IsNullOrEmpty(this.ApplicationName) || string.IsNullOrEmpty(this.Title) ? string.Empty : " - ";
                window.Title = this.Title + separator + this.ApplicationName;
            }
        }

        #endregion

        #region PopupPositioning

        // Sizes the popup content to the part of the ribbon that lies on the screen under the
        // mouse, treating screens as side-by-side columns each as wide as the primary screen;
        // screenNumber is the 1-based column. For example, with 1920-wide screens and the mouse at
        // 2500, screen 2 spans 1920 to 3840; a ribbon from 1800 to 3000 gets width 3000 - 1920 =
        // 1080 and, left-to-right, HorizontalOffset 1920 - 1800 = 120.
        private void SetPositionAndSizeToMinimizedContentPopup()
        {
            if (!this.IsLoaded)
            {
                return;
            }

            Point ptMouse = this.PointToScreen(Mouse.GetPosition(this));

            double screenWidth = SystemParameters.PrimaryScreenWidth;

            int screenNumber = (int)Math.Ceiling(ptMouse.X / screenWidth);

            Point ptTopLeft = this.PointToScreen(new Point(0, 0));
            double popupWidth = 0;
            double horizontalOffset = 0;

            double popupXPosition = screenNumber * screenWidth;
            // In right-to-left layout PointToScreen of the origin gives the visual right edge, so
            // subtracting ActualWidth yields the left edge.
            double popupXCoordinate = this.FlowDirection == FlowDirection.RightToLeft ? ptTopLeft.X - this.ActualWidth : ptTopLeft.X;
            double popupRightXCoordinate = popupXCoordinate + this.ActualWidth;
            popupWidth = Math.Min(popupXPosition, popupRightXCoordinate) - Math.Max(((screenNumber - 1) * screenWidth), popupXCoordinate);

            // A left-aligned ribbon may be narrower than its parent, so the parent's width sets
            // the right edge; when both edges lie before the end of the current screen the width
            // becomes NaN, which Math.Max passes through, leaving the popup content width
            // automatic.
            if (this.HorizontalAlignment == HorizontalAlignment.Left)
            {
                FrameworkElement parent = this.Parent as FrameworkElement;
                popupRightXCoordinate = parent != null ? popupXCoordinate + parent.ActualWidth : popupRightXCoordinate;
                popupWidth = Math.Min(popupXPosition, popupRightXCoordinate) - Math.Max(((screenNumber - 1) * screenWidth), popupXCoordinate);
                popupWidth = (popupRightXCoordinate < popupXPosition) && (popupXCoordinate < popupXPosition) ? double.NaN : popupWidth;
            }

            double leftPopupMaxValue = Math.Max(popupXCoordinate, ((screenNumber - 1) * screenWidth));
            double rightPopupMinValue = Math.Min(popupRightXCoordinate, popupXPosition);

            horizontalOffset = this.FlowDirection == FlowDirection.LeftToRight ? leftPopupMaxValue - popupXCoordinate : popupRightXCoordinate - rightPopupMinValue + 1;

            this.RealPopup.HorizontalOffset = horizontalOffset;
            this.selectedTabContentPopup.Width = Math.Max(0, popupWidth);
        }

        #endregion

        private void ToggleIsBackstageOpen()
        {
            // Without a backstage nothing happens, so IsBackstageOpen has no visual effect when an
            // application menu is used.
            if (this.Backstage != null)
            {
                if (this.IsBackstageOpen)
                {
                    this.ShowBackstage();
                }
                else
                {
                    this.HideBackstage();
                }
            }
        }

        // Asks the selected tab for its content and places it in the given presenter. Content
        // without its own DataContext is bound to the selected tab's DataContext when
        // PropagateItemDataContextToContent is enabled.
        private void SetTabContent(ContentPresenter presenter)
        {
            FrameworkElement content;
            if (this.SelectedTab != null && presenter != null && this.SelectedTab.TryGetContent(out content))
            {
                presenter.Content = content;

                if (content != null && content.DataContext == null && this.PropagateItemDataContextToContent)
                {
                    Binding binding = new Binding
                    {
                        Path = new PropertyPath("DataContext"),
                        Source = this.SelectedTab,
                    };

                    content.SetBinding(DataContextProperty, binding);
                }
            }
        }

        // Returns the args so the caller can read Handled after all tunneling handlers have run.
        private Telerik.Windows.RadRoutedEventArgs RaisePreviewPopupOpened()
        {
            Telerik.Windows.RadRoutedEventArgs args = new Telerik.Windows.RadRoutedEventArgs(RadRibbonView.PreviewPopupOpenedEvent, this);
            this.RaiseEvent(args);
            return args;
        }

        private Telerik.Windows.RadRoutedEventArgs RaisePreviewMinimizedChanged()
        {
            Telerik.Windows.RadRoutedEventArgs args = new Telerik.Windows.RadRoutedEventArgs(PreviewMinimizedChangedEvent, this);
            this.RaiseEvent(args);
            return args;
        }

        private void ShowBackstage()
        {
            if (this.IsInDesignMode)
            {
                return;
            }

            // The adorner is built once per opening cycle; HideBackstage and OnUnloaded clear the
            // flag.
            if (!this.isBackstageAdornerCreated)
            {
                this.CreateBackstageAdorner();
            }

            // Saves the window size and raises its minimums before the button is opened.
            this.CalculateWindowSize();

            // set the application button to open
            if (this.ApplicationButtonElement != null)
            {
                this.ApplicationButtonElement.IsOpen = true;
            }

            // we need the Backstage FlowDirection to be set before focusing it.
            if (!this.Backstage.IsLocalValueSet(FlowDirectionProperty) || this.isBackstageFlowDirectionChangedInternally)
            {
                // A FlowDirection the user set locally is respected; once the ribbon has set it,
                // the flag lets later openings overwrite it with the ribbon's current value.
                this.Backstage.FlowDirection = this.FlowDirection;
                this.isBackstageFlowDirectionChangedInternally = true;
            }

            // focus the backstage on its rendering
            this.Dispatcher.BeginInvoke(new Action(() => this.Backstage.Focus()));

            // bind font properties from ribbon to backstage
            Binding fontBinding = new Binding();
            // Font size and family are bound to the ribbon only when the backstage gets them from
            // the property default alone; a local, styled or inherited value counts as another
            // source and wins.
            ValueSource vs = DependencyPropertyHelper.GetValueSource(this.Backstage, Control.FontSizeProperty);
            if (vs.BaseValueSource == BaseValueSource.Default)
            {
                fontBinding = new Binding("FontSize");
                fontBinding.Source = this;
                this.Backstage.SetBinding(Control.FontSizeProperty, fontBinding);
            }

            vs = DependencyPropertyHelper.GetValueSource(this.Backstage, Control.FontFamilyProperty);
            if (vs.BaseValueSource == BaseValueSource.Default)
            {
                fontBinding = new Binding("FontFamily");
                fontBinding.Source = this;
                this.Backstage.SetBinding(Control.FontFamilyProperty, fontBinding);
            }

            // The toolbar stays in place but disabled; in the BesideRibbon position it is also
            // collapsed.
            if (this.QuickAccessToolBar != null)
            {
                this.QuickAccessToolBar.IsEnabled = false;
            }

            if (this.QuickAccessToolBar != null)
            {
                this.QuickAccessToolBar.Visibility = this.Backstage.BackstagePosition == BackstagePosition.BesideRibbon
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }

            // Minimizing is disabled while the backstage is open; the guard flag keeps the user's
            // saved value from being overwritten by this write.
            this.shouldChangeIsRibbonMinimizable = false;
            this.IsMinimizable = false;
            this.shouldChangeIsRibbonMinimizable = true;

            // Clears the tab selection and saves it in lastSelectedIndex for HideBackstage to
            // restore.
            this.PreserveAndResetSelectionState();
        }

        // Records the window's actual size and raises MinHeight and MinWidth to the backstage
        // minimums without ever lowering them: MinWidth 500 with a backstage minimum of 800
        // becomes 800, while 900 stays. It also notes whether the window uses CanResizeWithGrip.
        private void CalculateWindowSize()
        {
            bool isInBrowser = System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted;

            // calculate window size
            if (this.Window != null && !isInBrowser)
            {
                this.lastWindowHeight = this.Window.ActualHeight;
                this.lastWindowWidth = this.Window.ActualWidth;

                if (this.Backstage != null)
                {
                    if (this.Window.MinHeight < this.Backstage.WindowMinHeight)
                    {
                        this.Window.MinHeight = this.Backstage.WindowMinHeight;
                    }

                    if (this.Window.MinWidth < this.Backstage.WindowMinWidth)
                    {
                        this.Window.MinWidth = this.Backstage.WindowMinWidth;
                    }
                }

               
                if (this.Window.ResizeMode == ResizeMode.CanResizeWithGrip)
                {
                    this.windowResizeMode = ResizeMode.CanResizeWithGrip;
                }
            }
        }

        // Chooses the adorned element: without a clipping element it walks logical parents and
        // stops at the child of the topmost one, e.g. a Grid that is a window's content when the
        // ribbon sits in that Grid; a ribbon with no parent adorns itself.
        private void CreateBackstageAdorner()
        {
            FrameworkElement child = this;
            this.topLevelElement = this;

            if (this.BackstageClippingElement == null)
            {
                while (child.Parent != null)
                {
                    this.topLevelElement = child;
                    child = child.Parent as FrameworkElement;
                }
            }
            else
            {
                this.topLevelElement = this.BackstageClippingElement;
            }

            if (this.ApplicationButtonElement != null)
            {
                // The adorner is created only when the application button part exists; otherwise
                // the flag stays false and the next ShowBackstage tries again.
                this.ribbonTitleBarHeight = this.ribbonTitleBarPanel.ActualHeight;

                double verticalOffset = this.CalculateBackStageAdornerTopOffset();
                this.backstageAdorner = new BackstageAdorner(this.topLevelElement, this.Backstage, verticalOffset);

                // When no adorner layer is found above the element, the adorner is not added to
                // any layer.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.topLevelElement);
                if (layer != null)
                {
                    layer.Add(this.backstageAdorner);
                }

                this.isBackstageAdornerCreated = true;
            }
        }

        private void RadRibbonView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any resize closes the minimized popup, whose width and offset were computed for the
            // previous size.
            this.IsMinimizedPopupOpen = false;
        }

        private void HelpButton_Click(object sender, Telerik.Windows.RadRoutedEventArgs args)
        {
            this.OnHelpRequested(new Telerik.Windows.RadRoutedEventArgs(RadRibbonView.HelpRequestedEvent, this));
        }
        
        private void TabsScrollViewer_OffsetChanged(object sender, EventArgs e)
        {
            // Scrolling moves the tabs, and GetContextualTabsPosition subtracts the offset, so the
            // title bar is measured again to follow them.
            this.RefreshTitleBar();
        }

        private void InitializePopup()
        {
            if (this.IsInDesignMode)
            {
                return;
            }

            // Handlers on the previous template's popup are removed before the new part is looked
            // up, so re-templating leaves no duplicate subscriptions.
            if (this.RealPopup != null)
            {
                this.RealPopup.Opened -= this.RealPopup_Opened;
                this.RealPopup.Closed -= this.RealPopup_Closed;
                this.RealPopup.KeyDown -= this.RealPopup_KeyDown;
            }

            this.RealPopup = this.GetTemplateChild("TabContentPopup") as Popup;

            if (this.RealPopup != null)
            {
                // Placed relative to the below-toolbar host, so the offset set in
                // SetPositionAndSizeToMinimizedContentPopup is measured from that element;
                // StaysOpen true means outside clicks do not close it, and the ribbon closes it on
                // Escape, resize, deactivation or cleared selection.
                this.RealPopup.PlacementTarget = this.belowToolBarHostElement;
                this.RealPopup.Placement = PlacementMode.Relative;
                this.RealPopup.StaysOpen = true;
                this.RealPopup.Opened += this.RealPopup_Opened;
                this.RealPopup.Closed += this.RealPopup_Closed;
                this.RealPopup.KeyDown += this.RealPopup_KeyDown;
            }
        }

        private void RealPopup_Opened(object sender, EventArgs e)
        {
            // Keeps the property in step when the popup opens by other means; if it is already
            // true no change callback runs.
            this.IsMinimizedPopupOpen = true;
        }

        private void RenderQuickAccessToolBar()
        {
            // Both hosts are emptied first so the toolbar leaves its old host before it is placed
            // in the new one.
            if (this.aboveToolBarHostElement != null)
            {
                this.aboveToolBarHostElement.Content = null;
            }

            if (this.belowToolBarHostElement != null)
            {
                this.belowToolBarHostElement.Content = null;
            }

            if (this.QuickAccessToolBar != null)
            {
                if (this.aboveToolBarHostElement != null && this.QuickAccessToolBarPosition == QuickAccessToolBarPosition.AboveRibbon)
                {
                    this.aboveToolBarHostElement.Content = this.QuickAccessToolBar;
                }
                else if (this.belowToolBarHostElement != null && this.QuickAccessToolBarPosition == QuickAccessToolBarPosition.BelowRibbon)
                {
                    this.belowToolBarHostElement.Content = this.QuickAccessToolBar;
                    // Below the ribbon the toolbar's width is reset to automatic.
                    this.QuickAccessToolBar.Width = double.NaN;
                }

                // Any position other than AboveRibbon is reported to the toolbar as BelowRibbon.
                this.QuickAccessToolBar.InternalPosition = (this.QuickAccessToolBarPosition == QuickAccessToolBarPosition.AboveRibbon) ? QuickAccessToolBarPosition.AboveRibbon : QuickAccessToolBarPosition.BelowRibbon;
            }
        }

        // Menu, backstage and toolbar are not template children, so each receives the ribbon's
        // theme explicitly; the backstage's Style is re-evaluated so the theme takes effect.
        private void PropagateTheme()
        {
            if (this.ApplicationMenu != null)
            {
                StyleManager.SetThemeFromParent(this.ApplicationMenu, this);
            }

            if (this.Backstage != null)
            {
                StyleManager.SetThemeFromParent(this.Backstage, this);
                this.Backstage.InvalidateProperty(FrameworkElement.StyleProperty);
            }

            if (this.QuickAccessToolBar != null)
            {
                StyleManager.SetThemeFromParent(this.QuickAccessToolBar, this);
            }
        }

        private void RealPopup_KeyDown(object sender, KeyEventArgs e)
        {
            // Same rule as OnKeyUp: Escape closes the popup and is marked handled only while
            // minimized.
            if (e.Key == Key.Escape)
            {
                e.Handled = this.IsMinimized;
                this.IsMinimizedPopupOpen = false;
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Switching to another window closes the minimized popup.
            this.IsMinimizedPopupOpen = false;
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.IsBackstageOpen && this.backstageAdorner != null)
            {
                // After a maximize or restore the adorner is re-measured on a later dispatcher
                // turn, once the window has taken its new size.
                this.Dispatcher.BeginInvoke(new Action(() => this.backstageAdorner.InvalidateMeasure()));
            }
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            if (this.IsMinimized)
            {
                // Moving a minimized window clears the selection; the SelectedTab change then
                // closes the popup through ShowSelectedTab.
                this.UpdateSelectedIndexInternal(-1);
            }
        }

        // Each press toggles the backstage when one exists; a press within DoubleClickDuration of
        // the previous one also raises ApplicationButtonDoubleClick, so a double click toggles the
        // backstage twice.
        private void AppButtonMouseDown(object sender, MouseButtonEventArgs e)
        {
            long current = DateTime.Now.Ticks;
            long timespan = current - this.lastAppButtonDown;

            if (timespan < RadRibbonView.DoubleClickDuration)
            {
                this.RaiseEvent(new Telerik.Windows.RadRoutedEventArgs(ApplicationButtonDoubleClickEvent, this));
            }

            if (this.Backstage != null)
            {
                this.IsBackstageOpen = !this.IsBackstageOpen;
            }

            // Updated after the check, so in a quick triple click the third press also counts as a
            // double click with the second.
            this.lastAppButtonDown = current;
        }

        // Changes SelectedIndex with isInternalSelection set for the duration of the assignment,
        // so OnSelectionChanged, running inside it, does not close an open backstage because of
        // it.
        private void UpdateSelectedIndexInternal(int index)
        {
            this.isInternalSelection = true;
            this.SelectedIndex = index;
            this.isInternalSelection = false;
        }

        // Skipped while the backstage is open. Measures against the window, or else the nearest
        // FrameworkElement ancestor, and collapses when either actual dimension is below the
        // threshold.
        private void UpdateCollapsedState()
        {
            if(this.IsBackstageOpen)
            {
                return;
            }

            FrameworkElement ancestor = null;

            if (this.Window != null)
            {
                ancestor = this.Window;
            }
            else
            {
                ancestor = this.ParentOfType<FrameworkElement>();
            }

            if (ancestor != null)
            {
                this.IsCollapsed = ancestor.ActualWidth < this.CollapseThresholdSize.Width || ancestor.ActualHeight < this.CollapseThresholdSize.Height;
            }
        }

        private void OnIsMinimizedChanged()
        {
            if (this.IsMinimized)
            {
                // Clearing IsDefaultItemSelected makes later selections count as user-driven in
                // OnSelectionChanged; the current tab is saved and deselected so only the popup
                // shows content.
                this.IsDefaultItemSelected = false;
                this.PreserveAndResetSelectionState();
            }
            else
            {
                // Expanding selects the saved tab, or the first one when none was saved.
                this.RestoreSelectionState();
            }

            if (this.QuickAccessToolBar != null)
            {
                this.QuickAccessToolBar.UpdateMinimizedState();
            }

            this.ShowSelectedTab();
        }

        private void OnIsCollapsedChanged()
        {
            // Before the template is applied nothing happens and CollapsedChanged is not raised.
            if (this.rootPanel != null)
            {
                this.rootPanel.Visibility = this.IsCollapsed ? Visibility.Collapsed : Visibility.Visible;

                if (this.IsCollapsed)
                {
                    this.IsMinimizedPopupOpen = false;
                    this.IsApplicationMenuOpen = false;
                }

                // The args carry no source, so RaiseEvent fills in this ribbon as the source.
                this.OnCollapsedChanged(new Telerik.Windows.RadRoutedEventArgs(CollapsedChangedEvent));
            }
        }

        private void PreserveAndResetSelectionState()
        {
            // Only a real selection overwrites the saved index, so clearing twice in a row keeps
            // the first saved tab.
            if (this.SelectedIndex >= 0)
            {
                this.lastSelectedIndex = this.SelectedIndex;
            }

            this.UpdateSelectedIndexInternal(-1);
        }

        private void RestoreSelectionState()
        {
            // Does nothing if a tab is already selected or OnSelectionChanged is running;
            // otherwise selects the saved tab, or index 0 when none was saved.
            if (!this.IsSelectionChanging && this.SelectedIndex < 0)
            {
                if (this.lastSelectedIndex >= 0)
                {
                    this.UpdateSelectedIndexInternal(this.lastSelectedIndex);
                }
                else
                {
                    this.UpdateSelectedIndexInternal(0);
                }
            }
        }

        private void RealPopup_Closed(object sender, EventArgs e)
        {
            // When the popup closes while minimized, the selection is cleared and the property is
            // set to false.
            if (this.IsMinimized)
            {
                this.UpdateSelectedIndexInternal(-1);
            }

            this.IsMinimizedPopupOpen = false;
        }

        private void InitializeApplicationButton()
        {
            if (this.ApplicationButtonElement != null)
            {
                // Resizing the application button moves the backstage adorner to the new offset.
                this.ApplicationButtonElement.SizeChanged += (o, e) => this.UpdateBackstagePosition();
                var button = this.ApplicationButtonElement as RadRibbonApplicationDropDownButton;
                
                if (button != null)
                {
                    button.ParentRibbonView = this;
                }

                // With a backstage, the button is kept open between presses and the backstage's
                // DataContext is bound to the ribbon's; with a menu, the menu becomes the
                // drop-down content.
                if (this.Backstage != null)
                {
                    this.ApplicationButtonElement.KeepOpen = true;

                    Binding dataContextBinding = new Binding() { Source = this, Path = new PropertyPath("DataContext") };
                    this.Backstage.SetBinding(FrameworkElement.DataContextProperty, dataContextBinding);
                }
                else if (this.ApplicationMenu != null)
                {
                    this.ApplicationButtonElement.KeepOpen = false;
                    this.ApplicationButtonElement.DropDownContent = this.ApplicationMenu;
                }

                // handledEventsToo is true, so the handler runs even when the button marks the
                // press as handled.
                this.ApplicationButtonElement.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.AppButtonMouseDown), true);
            }
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs args)
        {
            // The event is marked handled only when a tab was actually switched, so unused wheel
            // input can still reach other elements.
            args.Handled = this.ShouldHandleMouseWheel(args.Delta); 

            base.OnMouseWheel(args); 
        }

        // Positive delta moves to the previous tab and negative to the next, skipping tabs that
        // are hidden, disabled or invisible contextual tabs; leaving the item range returns false
        // with the selection unchanged. For example, with tab 2 selected and tab 1 hidden, wheel
        // up selects tab 0; if tab 0 were hidden too, it returns false.
        private bool HandleMouseWheel(int delta)
        {
            int change = delta > 0 ? -1 : 1;
            int nextIndex = this.SelectedIndex + change;

            bool invalidIndex = nextIndex < 0 || nextIndex >= this.Items.Count;

            if (invalidIndex)
            {
                return false;
            }

            while (!this.IsNextItemVisibleAndEnabled(nextIndex))
            {
                nextIndex += change;

                if (nextIndex < 0 || nextIndex >= this.Items.Count)
                {
                    return false;
                }
            }

            this.UpdateSelectedIndexInternal(nextIndex);
            return true;
        }

        // Items without a generated container count as selectable; a contextual tab counts only
        // when IsContextualTabVisible is true, null being treated as false.
        private bool IsNextItemVisibleAndEnabled(int index)
        {
            var container = this.ItemContainerGenerator.ContainerFromIndex(index) as RadRibbonTab;

            bool isContextualTabVisible = false;

            if (container != null && container.IsContextualTabVisible != null)
            {
                isContextualTabVisible = container.IsContextualTabVisible.Value;
            }


            if (container != null && (container.Visibility != Visibility.Visible || !container.IsEnabled || (container.IsContextualTab && !isContextualTabVisible)))
            {
                return false;
            }

            return true;
        }

        // Scrolling is suppressed while minimized, disabled, or while the backstage, application
        // menu or toolbar overflow is open; HandleMouseWheel comes last in the chain, so the
        // selection moves only when every other condition holds.
        private bool ShouldHandleMouseWheel(int mouseWheelDelta)
        {
            bool overFlowIsOpen = this.QuickAccessToolBar != null && this.QuickAccessToolBar.IsOverflowOpen;
            return !this.IsMinimized
                && this.IsMouseWheelTabScrollingEnabled
                && !this.IsBackstageOpen
                && !this.IsApplicationMenuOpen
                && !overFlowIsOpen
                && this.HandleMouseWheel(mouseWheelDelta);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.isLoaded = true;

            // Loaded can fire again after the ribbon is re-parented, so the previous window's
            // handlers are removed before subscribing to the current one.
            if (this.parentWindow != null)
            {
                this.parentWindow.Deactivated -= this.Window_Deactivated;
                this.parentWindow.StateChanged -= this.Window_StateChanged;
                this.parentWindow.LocationChanged -= this.Window_LocationChanged;
            }
            this.parentWindow = Window.GetWindow(this);
            if (this.parentWindow != null)
            {
                this.parentWindow.Deactivated += this.Window_Deactivated;
                this.parentWindow.StateChanged += this.Window_StateChanged;
                this.parentWindow.LocationChanged += this.Window_LocationChanged;
            }

            this.RefreshTitleBar();
            this.RefreshTabStripPanel();

            // Key tip support is created on each load while key tips are enabled for this ribbon.
            if (KeyTipService.GetIsKeyTipsEnabled(this))
            {
                KeyTipService.CreateKeyTipService(this);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.parentWindow != null)
            {
                this.parentWindow.Deactivated -= this.Window_Deactivated;
                this.parentWindow.StateChanged -= this.Window_StateChanged;
                this.parentWindow.LocationChanged -= this.Window_LocationChanged;
            }

            this.parentWindow = null;
            // Clearing the flag makes the next backstage opening build a new adorner.
            this.isBackstageAdornerCreated = false;
            this.isLoaded = false;
        }

        private bool CheckIsHostedInRibbonWindow()
        {
            // Counts as hosted only in a RadRibbonWindow whose own title is hidden; in that case
            // the window also adjusts this ribbon through ModifyRibbonView.
            RadRibbonWindow window = this.Window as RadRibbonWindow;
            if (window != null && !window.IsTitleVisible)
            {
                window.ModifyRibbonView(this);
                return true;
            }

            return false;
        }

        private void ChangeRibbonWindowIconVisibility()
        {
            RadRibbonWindow window = this.Window as RadRibbonWindow;
            if (window != null)
            {
                window.IconVisibility = this.WindowIconVisibility;
            }
        }

        private void Dispatch(Action action)
        {
            // Loaded priority is below Render, so the action runs after layout and rendering work
            // that is already queued.
            this.Dispatcher.BeginInvoke(action, DispatcherPriority.Loaded);
        }

        #region Contextual groups

        /// <summary>
        /// Returns the item that corresponds to the given contextual group container.
        /// </summary>
        public object ItemFromContextualGroupContainer(DependencyObject container)
        {
            // Linear search of the map by container value; returns null for groups added directly
            // rather than generated from the source.
            return this.preparedContextualGroupsContainers.Keys
                .Select(item => new { item = item, preparedContainer = this.preparedContextualGroupsContainers[item] })
                .Where(b => b.preparedContainer.Equals(container))
                .Select(b => b.item)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the contextual group container that corresponds to the given item.
        /// </summary>
        public DependencyObject ContainerFromContextualGroupItem(object item)
        {
            // A group passed in is its own container, a data item returns the group generated for
            // it, and anything else, null included, returns null.
            if (IsItemContextualGroupContainer(item))
            {
                return item as DependencyObject;
            }

            if (item != null && this.preparedContextualGroupsContainers.ContainsKey(item))
            {
                return this.preparedContextualGroupsContainers[item];
            }

            return null;
        }

        #endregion

        #region Contextual Groups

        internal void ChangeContextualGroupColor(RadRibbonContextualGroup contextualGroup, Brush groupColor = null)
        {
            // The group's Name links it to tabs: tabs whose ContextualGroupName matches are
            // recolored. Without an explicit brush the next palette brush is used, so successive
            // calls give different colors.
            string name = contextualGroup.GetValue(FrameworkElement.NameProperty).ToString();

            groupColor = groupColor ?? this.GetContextualGroupColor();

            // modify tabs
            foreach (RadRibbonTab ribbonContextualTab in this.GetContextualTabs(name))
            {
                ribbonContextualTab.Background = groupColor;
            }
        }

        internal Brush GetContextualGroupColor()
        {
            // Cycles through the five brushes: calls one to five return entries 0 to 4 and the
            // sixth returns entry 0 again. Groups getting the same entry share one brush instance.
            return this.contextualColors[this.contextualGroupColorIndex++ % this.contextualColors.Count];
        }

        internal void SelectContextualGroup(RadRibbonContextualGroup contextualGroup)
        {
            RadRibbonTab tab = null;

            // Selects the first tab container whose ContextualGroupName equals the group's Name,
            // whether or not that tab is visible; with no match the selection is unchanged.
            tab = this.GetContainers<RadRibbonTab>().FirstOrDefault(t => t.ContextualGroupName == contextualGroup.Name);

            if (tab != null)
            {
                tab.IsSelected = true;
            }

        }

        internal void ShowActiveContextualGroup()
        {
            // Only the first active group is shown, deferred to the dispatcher so containers and
            // layout exist when ShowContextualGroup runs.
            RadRibbonContextualGroup activeGroup = this.ContextualGroups.FirstOrDefault(g => g.IsActive);

            if (activeGroup != null)
            {
                base.Dispatcher.BeginInvoke(new Action(() => this.ShowContextualGroup(activeGroup)));
            }
        }

        internal void HideContextualGroup(RadRibbonContextualGroup contextualGroup)
        {
            // Hides the group's tabs and header. If the selected tab belonged to the group,
            // selection moves to the first tab; otherwise lastSelectedIndex is reset to 0, the tab
            // restored after minimizing or the backstage.
            string name = contextualGroup.GetValue(FrameworkElement.NameProperty).ToString();

            var tabsToHide = this.GetContextualTabs(name).ToList();

            foreach (RadRibbonTab tabToHide in tabsToHide)
            {
                tabToHide.IsContextualTabVisible = false;
            }

            // Recomputed after hiding so header positioning no longer anchors to one of the hidden
            // tabs.
            this.SetFirstContextualTab();

            if (this.SelectedTab != null && this.SelectedTab.ContextualGroupName == name)
            {
                this.UpdateSelectedIndexInternal(0);
            }
            else
            {
                this.lastSelectedIndex = 0;
            }

            // Hidden rather than Collapsed, so the header keeps its layout slot.
            contextualGroup.Visibility = Visibility.Hidden;
            this.RefreshTitleBar();
        }

        internal void ShowContextualGroup(RadRibbonContextualGroup contextualGroup)
        {
            // Marks the group's visible tabs as shown, applies the group color and chooses a tab
            // index. When expanded the first tab of the group is chosen unless another of its tabs
            // is already selected; when minimized only an already selected tab is chosen. For
            // example, group tabs at 4, 5 and 6 with none selected give 4, and with 6 selected
            // give 6.
            string name = contextualGroup.GetValue(FrameworkElement.NameProperty).ToString();
            bool isSelected = false;
            int index = 0;

            List<RadRibbonTab> tabsCollection = this.GetContainers<RadRibbonTab>().ToList();
            
            foreach (RadRibbonTab tabToShow in this.GetContextualTabs(name))
            {
                if (tabToShow.Visibility == Visibility.Visible)
                {
                    tabToShow.IsContextualTabVisible = true;
                }

                if (contextualGroup.Color != null)
                {
                    tabToShow.Background = contextualGroup.Color;
                }

                if ((!isSelected && !this.IsMinimized) || tabToShow.IsSelected)
                {
                    index = tabsCollection.IndexOf(tabToShow);
                    isSelected = true;
                }
            }

            // call after all ribbon context tabs are set to a visible state -> else the first one will create a re-layout and wont budget for the next one
            if (!this.IsBackstageOpen && !this.IsMinimized && contextualGroup.SelectFirstTabOnActivation)
            {
                // Selection happens only when expanded, with no backstage open, and when the group
                // asks for it; if the chosen tab is not a visible contextual tab, the ribbon's
                // first tab is selected instead. When no tab of the group was chosen, index stays
                // 0.
                if (tabsCollection != null && index > -1 && index < tabsCollection.Count)
                {
                    var tabToSelect = tabsCollection.ElementAt(index);

                    if (tabToSelect != null && tabToSelect.IsContextualTabVisible != null && tabToSelect.IsContextualTabVisible.Value)
                    {
                        this.UpdateSelectedIndexInternal(index);
                    }
                    else
                    {
                        this.UpdateSelectedIndexInternal(0);
                    }
                }
            }

            // Recomputed after the tabs' visibility has changed so header positioning anchors to
            // the right tab.
            this.SetFirstContextualTab();

            // Header visibility and the re-measures are queued at Loaded priority so they run with
            // the tabs' new visibility applied.
            this.Dispatch(() =>
            {
                contextualGroup.Visibility = Visibility.Visible;
                this.RefreshTabStripPanel();
                this.RefreshTitleBar();
            });
        }

        internal void SetFirstContextualTab()
        {
            // Scans containers in order; null when no contextual tab is visible, which makes
            // GetContextualTabsPosition return only the negated scroll offset.
            this.firstVisibleContextualTab = this.GetContainers<RadRibbonTab>().Where(t => t != null && t.IsContextualTab && (t.IsContextualTabVisible ?? false)).FirstOrDefault();
        }

        private static void OnContextualGroupsItemsSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Rebuilds ContextualGroups from the new source. Going from no source to a source
            // requires the collection to be empty; going from one source to another unhooks the
            // old one. The inner-change flag lets the Clear and Add calls pass the guard in
            // ContextualGroups_CollectionChanged.
            RadRibbonView ribbonView = sender as RadRibbonView;
            object newValue = e.NewValue;
            object oldValue = e.OldValue;

            if (ribbonView != null)
            {
                if (oldValue != null)
                {
                    // remove handler for oldValue.CollectionChanged
                    INotifyCollectionChanged oldValueINotifyCollectionChanged = e.OldValue as INotifyCollectionChanged;
                    if (oldValueINotifyCollectionChanged != null)
                    {
                        oldValueINotifyCollectionChanged.CollectionChanged -= ribbonView.OnItemsSourceCollectionChanged;
                    }
                }
                else
                {
                    if (ribbonView.ContextualGroups.Count > 0)
                    {
                        throw new ArgumentException("Items collection must be empty before using ItemsSource");
                    }
                }

                ribbonView.isContextualGroupInnerChange = true;
                // A fresh map replaces the old one, dropping the mappings of every previously
                // generated group.
                ribbonView.preparedContextualGroupsContainers = new Dictionary<object, DependencyObject>();
                ribbonView.ContextualGroups.Clear();

                if (newValue != null)
                {
                    // Each item becomes a group: group instances are used as they are, other
                    // objects get a new group whose DataContext is the item.
                    foreach (object item in e.NewValue as IEnumerable)
                    {
                        // Prepare the contextual group container and add it into the ribbon contextual groups collection
                        RadRibbonContextualGroup preparedContextualGroup = ribbonView.PrepareContextualGroupContainerInternal(item);
                        ribbonView.ContextualGroups.Add(preparedContextualGroup);
                    }

                    // add handler for newValue.CollectionChanged (if possible)
                    INotifyCollectionChanged newValueINotifyCollectionChanged = e.NewValue as INotifyCollectionChanged;
                    if (newValueINotifyCollectionChanged != null)
                    {
                        newValueINotifyCollectionChanged.CollectionChanged += ribbonView.OnItemsSourceCollectionChanged;
                    }
                }

                ribbonView.isContextualGroupInnerChange = false;
            }
        }
        
        private static DependencyObject GetContainerForContextualGroup()
        {
            return new RadRibbonContextualGroup();
        }

        private static void PrepareContextualGroupContainer(DependencyObject element, object item)
        {
            RadRibbonContextualGroup newTabItem = element as RadRibbonContextualGroup;

            // UIElements are never set as DataContext, so a group supplied as its own container
            // keeps its existing DataContext.
            if (newTabItem != null && !(item is UIElement))
            {
                newTabItem.DataContext = item;
            }
        }

        private static bool IsItemContextualGroupContainer(object item)
        {
            return item is RadRibbonContextualGroup;
        }

        private void ContextualGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Direct edits are refused while a source is bound; only the ribbon's own edits,
            // flagged by isContextualGroupInnerChange, get through.
            if (this.ContextualGroupsItemsSource != null && !this.isContextualGroupInnerChange)
            {
                throw new ArgumentException("You can't change the Items collection when using ItemsSource.");
            }

            if (e.NewItems != null)
            {
                // New groups get a reference to this ribbon and join the header panel when the
                // template is applied; otherwise OnApplyTemplate adds them later.
                foreach (RadRibbonContextualGroup newItem in e.NewItems.OfType<RadRibbonContextualGroup>())
                {
                    newItem.RibbonView = this;

                    if (this.contextualGroupsHeadersPanel != null)
                    {
                        this.contextualGroupsHeadersPanel.Children.Add(newItem);
                    }
                }
            }

            if (e.OldItems != null)
            {
                // Removed groups are deactivated before losing their ribbon reference, then
                // dropped from the item map and from the header panel.
                foreach (RadRibbonContextualGroup oldItem in e.OldItems.OfType<RadRibbonContextualGroup>())
                {
                    oldItem.IsActive = false;
                    oldItem.RibbonView = null;

                    var item = this.ItemFromContextualGroupContainer(oldItem);
                    this.ClearContextualGroupContainer(item);

                    if (this.contextualGroupsHeadersPanel != null)
                    {
                        this.contextualGroupsHeadersPanel.Children.Remove(oldItem);
                    }
                }
            }
        }

        // Mirrors Add and Remove on the source, handling only the first item of each change; other
        // actions leave ContextualGroups unchanged.
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.isContextualGroupInnerChange = true;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Prepare the contextual group container and add it into the ribbon contextual groups collection
                    RadRibbonContextualGroup newGroup = this.PrepareContextualGroupContainerInternal(e.NewItems[0]);
                    this.ContextualGroups.Add(newGroup);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // find the container and remove it from the contextual group collection
                    RadRibbonContextualGroup container = this.ContainerFromContextualGroupItem(e.OldItems[0]) as RadRibbonContextualGroup;
                    this.ContextualGroups.Remove(container);
                    break;
                default:
                    break;
            }

            this.isContextualGroupInnerChange = false;
        }

        private void ClearContextualGroupContainer(object item)
        {
            // Only data items have entries; groups that were their own containers were never
            // added.
            if (item != null && this.preparedContextualGroupsContainers.ContainsKey(item))
            {
                this.preparedContextualGroupsContainers.Remove(item);
            }
        }                

        // Generated groups are recorded under their data item, which is how a removal from the
        // source finds its group again; a duplicate item overwrites the earlier mapping.
        private RadRibbonContextualGroup PrepareContextualGroupContainerInternal(object item)
        {
            RadRibbonContextualGroup newTabItem = null;

            if (IsItemContextualGroupContainer(item))
            {
                newTabItem = item as RadRibbonContextualGroup;
                PrepareContextualGroupContainer(newTabItem, item);
            }
            else
            {
                DependencyObject container = GetContainerForContextualGroup();
                newTabItem = container as RadRibbonContextualGroup;

                this.preparedContextualGroupsContainers[item] = container;
                PrepareContextualGroupContainer(newTabItem, item);
            }

            return newTabItem;
        }

        #endregion       
    }
}
