using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    /// <exclude/>
    [TelerikToolboxCategory("Navigation")]
    public class RadRibbonBackstage : RadTabControl
    {
        /// <summary>
        /// Identifies the <see cref="WindowMinHeightProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WindowMinHeightProperty = DependencyProperty.Register(
            nameof(WindowMinHeight),
            typeof(double),
            typeof(RadRibbonBackstage),
            new PropertyMetadata(400d));

        /// <summary>
        /// Identifies the <see cref="WindowMinWidthProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WindowMinWidthProperty = DependencyProperty.Register(
            nameof(WindowMinWidth),
            typeof(double),
            typeof(RadRibbonBackstage),
            new PropertyMetadata(485d));

        /// <summary>
        /// Identifies the <see cref="BackstagePositionProperty" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty BackstagePositionProperty = DependencyProperty.Register(
            nameof(BackstagePosition),
            typeof(BackstagePosition),
            typeof(RadRibbonBackstage),
            new PropertyMetadata(BackstagePosition.Office2010, OnBackStagePositionChanged));

        private RadRibbonView parentRibbonView;
        private ItemsPresenter itemsPresenterElement;
        private bool shouldCloseBackstageOnEscape = false;

        /// <summary>
        /// Initializes static members of the <see cref="RadRibbonBackstage"/> class.
        /// </summary>
        static RadRibbonBackstage()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RadRibbonBackstage),
                new FrameworkPropertyMetadata(typeof(RadRibbonBackstage)));

            // The binding is registered for the class, so every instance handles CloseBackstage
            // without per-instance setup.
            CommandBinding closeBackstageCommandBinding = new CommandBinding(RibbonCommands.CloseBackstage, OnCloseBackstageExecuted, OnCloseBackstageCanExecute);
            CommandManager.RegisterClassCommandBinding(typeof(RadRibbonBackstage), closeBackstageCommandBinding);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRibbonBackstage"/> class.
        /// </summary>
        public RadRibbonBackstage()
        {
            TelerikLicense.Verify(this);

            this.Unloaded += this.OnBackstageUnloaded;
            // The default selection is made on Loaded through PrepareBackstage, not by the base
            // control.
            this.IsDefaultItemSelected = false;
            this.Loaded += this.OnBackstageLoaded;
            this.PreviewSelectionChanged += this.OnPreviewSelectionChanged;

            // The clip is built from ActualWidth and ActualHeight, so it has to be rebuilt
            // whenever the size changes.
            this.SizeChanged += (s, e) =>
            {
                this.ApplyClipping();
            };
        }

        /// <summary>
        /// Gets or sets the value indicating the position of the backstage pane.
        /// </summary>
        public BackstagePosition BackstagePosition
        {
            get
            {
                return (BackstagePosition)this.GetValue(BackstagePositionProperty);
            }
            set
            {
                this.SetValue(BackstagePositionProperty, value);
            }
        }

        /// <summary>
        /// Minimum height of the <see cref="RadRibbonWindow" /> when backstage is opened.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the window is using an Aero.* theme (i.e. Windows theme, Windows 7 theme, Windows 8 theme) it will be constrained in accordance with this property's value.
        /// Otherwise all the backstage should be drawn in the RadPane area.
        /// </para>
        /// <para>
        /// Note that the backstage is visible only when the <see cref="RadRibbonView"/> is hosted in a <see cref="RadRibbonWindow" />.
        /// If the view is not hosted in it the visibility of the backstage has no meaning as it will be
        /// fit in the <see cref="RadRibbonView" />'s area.
        /// </para>
        /// </remarks>
        /// <seealso cref="RadRibbonWindow"/>
        public double WindowMinHeight
        {
            get
            {
                return (double)this.GetValue(WindowMinHeightProperty);
            }
            set
            {
                this.SetValue(WindowMinHeightProperty, value);
            }
        }

        /// <summary>
        /// Minimum width of the <see cref="RadRibbonWindow" /> when backstage is opened.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the window is using an Aero.* theme (i.e. Windows theme, Windows 7 theme, Windows 8 theme) it will be constrained in accordance with this property's value.
        /// Otherwise all the backstage should be drawn in the RadPane area.
        /// </para>
        /// <para>
        /// Note that the backstage is visible only when the <see cref="RadRibbonView"/> is hosted in a <see cref="RadRibbonWindow" />.
        /// If the view is not hosted in it the visibility of the backstage has no meaning as it will be
        /// fit in the <see cref="RadRibbonView" />'s area.
        /// </para>
        /// </remarks>
        /// <seealso cref="RadRibbonWindow"/>
        public double WindowMinWidth
        {
            get
            {
                return (double)this.GetValue(WindowMinWidthProperty);
            }
            set
            {
                this.SetValue(WindowMinWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:System.Windows.Controls.ControlTemplate" /> for the bottom content of the <see cref="RadRibbonBackstage"/>. This property is of no use in RadRibbonBackstage.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.Windows.DataTemplate" /> for the bottom content of elements in the RadTabControl.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ControlTemplate BottomTemplate
        {
            get
            {
                return base.BottomTemplate;
            }
            set
            {
                // The base tab control layout parts are not used by the backstage, so setting them
                // throws; reading still returns the base value.
                throw new NotSupportedException("BottomTemplate is not supported by RadRibbonBackstage");
            }
        }


        /// <summary>
        /// Gets or sets the <see cref="T:System.Windows.Controls.ControlTemplate" />  for the left side content of the <see cref="RadRibbonBackstage"/>. This property is of no use in RadRibbonBackstage.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.Windows.DataTemplate" />  for the left side content of elements in the RadTabControl .
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ControlTemplate LeftTemplate
        {
            get
            {
                return base.LeftTemplate;
            }
            set
            {
                throw new NotSupportedException("LeftTemplate is not supported by RadRibbonBackstage");
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether tab rows should be reordered depending on number of tabs that it contains - row that has a selected tab must be the lowest. This property is of no use in RadRibbonBackstage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ReorderTabRows
        {
            get
            {
                return base.ReorderTabRows;
            }
            set
            {
                throw new NotSupportedException("ReorderTabRows is not supported by RadRibbonBackstage");
            }
        }


        /// <summary>
        /// Gets or sets the  <see cref="T:System.Windows.Controls.ControlTemplate" />  for the right side content of the <see cref="RadRibbonBackstage"/>. This property is of no use in RadRibbonBackstage.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.Windows.DataTemplate" /> for the right side content of elements in the RadTabControl.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ControlTemplate RightTemplate
        {
            get
            {
                return base.RightTemplate;
            }
            set
            {
                throw new NotSupportedException("RightTemplate is not supported by RadRibbonBackstage");
            }
        }

        /// <summary>
        /// Gets or sets the ScrollMode of animation through the tab items collection. This property is of not use in RadRibbonBackstage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new TabControlScrollMode ScrollMode
        {
            get
            {
                return base.ScrollMode;
            }
            set
            {
                throw new NotSupportedException("ScrollMode is not supported by RadRibbonBackstage");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:System.Windows.Controls.ControlTemplate" /> for the top content of the RadRibbonBackstage. This property is of no use in RadRibbonBackstage.
        /// </summary>
        /// <value>The <see cref="T:System.Windows.DataTemplate" /> for the top content of elements in the RadTabControl. </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ControlTemplate TopTemplate
        {
            get
            {
                return base.TopTemplate;
            }
            set
            {
                throw new NotSupportedException("TopTemplate is not supported by RadRibbonBackstage");
            }
        }

        /// <summary>
        /// <c>RadRibbonView</c> that contains current instance.
        /// </summary>
        internal RadRibbonView ParentRibbonView
        {
            get
            {
                return this.parentRibbonView;
            }
            set
            {
                // Assigning the same ribbon again is ignored, so the KeyUp handler is never
                // attached twice.
                if (this.parentRibbonView != value)
                {
                    if (this.parentRibbonView != null)
                    {
                        // The handler is detached from the previous ribbon before the field
                        // changes, so a backstage moved between ribbons never reacts to key
                        // presses of the old one.
                        this.parentRibbonView.KeyUp -= this.ParentRibbonView_KeyUp;
                    }

                    this.parentRibbonView = value;

                    if (this.parentRibbonView != null)
                    {
                        this.parentRibbonView.KeyUp += this.ParentRibbonView_KeyUp;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether ESCAPE click should close the backstage.
        /// </summary>
        internal bool ShouldCloseBackstageOnEscape
        {
            get
            {
                return this.shouldCloseBackstageOnEscape;
            }
        }


        /// <summary>
        /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to associate with the <see cref="RadRibbonBackstage"/> subclass.
        /// </summary>
        /// <returns>
        /// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled automation exposes no peer, Native uses the base tab control peer, and any
            // other mode uses the backstage peer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }
            if (AutomationManager.AutomationMode == AutomationMode.Native)
            {
                return base.OnCreateAutomationPeer();
            }
            else
            {
                return new BackstageAutomationPeer(this);
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such
        /// as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Content from the previous template is released before the new template parts are
            // looked up.
            this.ClearContentSafely();

            this.ContentElement = this.GetTemplateChild("ContentElement") as ContentPresenter;
            this.ContentElementsPanel = this.GetTemplateChild("ContentElementsPanel") as Grid;
            this.itemsPresenterElement = this.GetTemplateChild("ItemsPresenter") as ItemsPresenter;

            // The backstage has no tab strip, so the tab strip update is always marked as pending
            // instead of being run.
            this.TabStrip = null;

            if (this.TabStrip != null)
            {
                this.UpdateTabStrip();
            }
            else
            {
                this.TabFlags.IsTabStripUpdated = false;
            }

            this.TabFlags.IsLoaded = true;
            this.ChangeVisualState(false);

            this.RefreshBackstageItemsStyle();
        }

        /// <summary>
        /// Sets the default style key.
        /// </summary>
        internal override void SetDefaultStyleKey()
        {
            Theme theme = StyleManager.GetTheme(this);

            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(RadRibbonBackstage));
        }

        /// <summary>
        /// Returns the container style for the specified item and element.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="element">The element.</param>
        /// <returns>The container style for the specified item and element.</returns>
        internal Style GetContainerStyle(object item, DependencyObject element)
        {
            Style style = null;
            if (this.ItemContainerStyleSelector != null)
            {
                style = this.ItemContainerStyleSelector.SelectStyle(item, element);
            }

            return style;
        }

        internal void CloseBackstage()
        {
            if (this.ParentRibbonView != null)
            {
                this.ParentRibbonView.IsBackstageOpen = false;
            }
        }

        internal void ApplyClipping()
        {
            // Clipping applies only to the Office2010 position; any other position removes a clip
            // left from an earlier layout.
            if (this.BackstagePosition != BackstagePosition.Office2010)
            {
                Clip = null;
                return;
            }

            // With no parent ribbon there is no title bar height to clip against. When hosted in a
            // ribbon window with the Windows theme enabled, the existing clip is left in place.
            if (this.ParentRibbonView == null || this.ParentRibbonView.IsHostedInRibbonWindow && RadRibbonWindow.IsWindowsThemeEnabled)
            {
                return;
            }

            // The figure is the whole control minus the top-right rectangle beside the items list.
            // With items 200 wide, a title bar 30 high and a control of 800 by 600, the cut-out is
            // the area from (200,0) to (800,30).
            PathGeometry pg = new PathGeometry();
            PathFigure cutGeometry = new PathFigure();

            double titleBarHeight = this.ParentRibbonView.RibbonTitleBarHeight;

            // Before the template supplies the items presenter this is 0, so the whole title bar
            // strip is cut out.
            double emptySpaceStart = this.itemsPresenterElement != null ? this.itemsPresenterElement.ActualWidth : 0;

            cutGeometry.StartPoint = new Point(0, 0);
            cutGeometry.Segments.Add(new LineSegment { Point = new Point(emptySpaceStart, 0) });
            cutGeometry.Segments.Add(new LineSegment { Point = new Point(emptySpaceStart, titleBarHeight) });
            cutGeometry.Segments.Add(new LineSegment { Point = new Point(this.ActualWidth, titleBarHeight) });
            cutGeometry.Segments.Add(new LineSegment { Point = new Point(this.ActualWidth, this.ActualHeight) });
            cutGeometry.Segments.Add(new LineSegment { Point = new Point(0, this.ActualHeight) });
            cutGeometry.Segments.Add(new LineSegment { Point = new Point(0, 0) });

            pg.Figures.Add(cutGeometry);

            this.Clip = pg;
        }

        internal void PrepareBackstage()
        {
            // The default item is selected before focus is moved, so focus goes to the default
            // item and not to whatever was selected before.
            this.SelectDefaultItem();

            RadRibbonBackstageItem currentSelectedItem = this.SelectedItem as RadRibbonBackstageItem;
            if (currentSelectedItem != null)
            {
                currentSelectedItem.Focus();
            }
        }

        /// <summary>
        /// Processes the event where the focus tries to move to next tab item if it is selectable.
        /// </summary>
        /// <returns>
        /// True if the focus was set to a selected tab item.
        /// </returns>
        internal bool TryFocusNextTabIfSelectable()
        {
            return this.TryFocusNextTabIfSelectable(false);
        }

        /// <summary>
        /// Processes the event where the focus tries to move to previous tab item if it is selectable.
        /// </summary>
        /// <returns>
        /// True if the focus was set to a selected tab item.
        /// </returns>
        internal bool TryFocusPreviousTabIfSelectable()
        {
            return this.TryFocusNextTabIfSelectable(true);
        }

        /// <summary>
        /// Called when the <see cref="FrameworkElement"/> has been constructed and added to the object tree.
        /// </summary>
        /// <exclude/>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonBackstage));
        }

        /// <summary>
        /// Called when the specified element is being prepared to display the specified item.
        /// </summary>
        /// <param name="element">Element used to display the specified item. </param>
        /// <param name="item">Specified item to display.  </param>
        /// <exclude/>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            RadRibbonBackstageItem backstageItem = element as RadRibbonBackstageItem;
            // This assumes every container is a RadRibbonBackstageItem, which
            // GetContainerForItemOverride and IsItemItsOwnContainerOverride ensure.
            backstageItem.ParentBackstage = this;

            // The theme is taken from the backstage before the container style is chosen, so the
            // selector sees the themed element.
            StyleManager.SetThemeFromParent(backstageItem, this);

            // A style from ItemContainerStyleSelector replaces the themed style; when the selector
            // is missing or returns null, the container keeps its style.
            Style containerStyle = this.GetContainerStyle(item, element);
            if (containerStyle != null)
            {
                element.SetValue(FrameworkElement.StyleProperty, containerStyle);
            }
        }

        /// <summary>
        /// Creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns>
        /// The element that is used to display the given item.
        /// </returns>
        /// <exclude/>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadRibbonBackstageItem();
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <returns>
        /// true if the item is (or is eligible to be) its own container; otherwise, false.
        /// </returns>
        /// <param name="item">The item to check.</param>
        /// <exclude/>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadRibbonBackstageItem;
        }

        /// <exclude/>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            this.HandleKey(e);
        }

        /// <summary>
        /// Handles a released key and closes the backstage when ESCAPE was not handled.
        /// </summary>
        /// <param name="e">The key event data.</param>
        protected virtual void HandleKey(KeyEventArgs e)
        {
            // This flag is set on every released key, not only Escape, and nothing in this class
            // clears it again.
            this.shouldCloseBackstageOnEscape = true;
            // The close is deferred to a later dispatcher pass so that handlers running after this
            // one, including those further along the route, can still mark the event as handled;
            // the backstage closes only if Escape reaches that pass unhandled.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!e.Handled && e.Key == Key.Escape && this.ParentRibbonView != null)
                {
                    this.ParentRibbonView.IsBackstageOpen = false;
                }
            }));
        }

        private static void OnCloseBackstageCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadRibbonBackstage backstage = sender as RadRibbonBackstage;
            // The close command is available only while a parent ribbon exists, because closing
            // means clearing the ribbon's IsBackstageOpen.
            e.CanExecute = backstage != null && backstage.ParentRibbonView != null;
        }

        private static void OnCloseBackstageExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RadRibbonBackstage backstage = sender as RadRibbonBackstage;
            if (backstage != null)
            {
                backstage.CloseBackstage();
            }
        }

        private static void OnBackStagePositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonBackstage backstage = d as RadRibbonBackstage;
            if (backstage != null && backstage.parentRibbonView != null)
            {
                // A position change is passed on to the parent ribbon, which does the
                // repositioning; before a parent is set, the change is only stored.
                backstage.parentRibbonView.UpdateBackstagePosition();
            }
        }

        private void ParentRibbonView_KeyUp(object sender, KeyEventArgs e)
        {
            // Key releases on the parent ribbon go through the same deferred Escape check, so
            // Escape closes the backstage even when focus is outside it.
            this.HandleKey(e);
        }

        private void SelectDefaultItem()
        {
            // The first container marked IsDefault wins; if none is marked, the current selection
            // stays as it is.
            RadRibbonBackstageItem defaultItem = this.GetContainers<RadRibbonBackstageItem>().FirstOrDefault(i => i != null && i.IsDefault);
            if (defaultItem != null)
            {
                // The selection is set to the data item rather than the container, because
                // SelectedItem holds data items when the control is bound.
                this.SelectedItem = this.ItemContainerGenerator.ItemFromContainer(defaultItem);
            }
        }

        private void OnPreviewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RadRibbonBackstage backstage = sender as RadRibbonBackstage;
            if (backstage == null || e.AddedItems.Count == 0)
            {
                return;
            }

            RadRibbonBackstageItem selectedItem = backstage.ItemContainerGenerator.ContainerFromItem(e.AddedItems[0]) as RadRibbonBackstageItem;
            // A selection that lands on a non-selectable item is cancelled by marking the preview
            // event handled; the item's visual state is refreshed so it does not stay drawn as
            // pressed.
            if (selectedItem != null && !selectedItem.IsSelectable)
            {
                selectedItem.ChangeVisualState(false);
                e.Handled = true;
                return;
            }

            // This branch runs only when the item being selected already reports itself as
            // selected.
            if (selectedItem != null && selectedItem.IsSelectable && selectedItem.IsSelected)
            {
                // The state change is queued to run after the input already in progress, so it is
                // applied after the pressed state.
                this.Dispatcher.BeginInvoke(new Action(() => 
                {
                    // This is done, because when you double click the selected item, it is switched to RadioButtonPressed Visual State,
                    // because both events are fired. The key here is to understand that the event raises are asynchronous once the are 
                    // made by the InputManager. By doing so, we ensure that the UI is update when the processment to the radio button is 
                    // complete.
                    selectedItem.ChangeVisualState(false);
                }));

                // Only the first removed item is refreshed, since the backstage holds a single
                // selection.
                if (e.RemovedItems.Count != 0)
                {
                    RadRibbonBackstageItem deselectedItem = backstage.ItemContainerGenerator.ContainerFromItem(e.RemovedItems[0]) as RadRibbonBackstageItem;
                    if (deselectedItem != null && deselectedItem.IsSelectable)
                    {
                        deselectedItem.ChangeVisualState(false);
                    }
                }
            }
        }

        private void OnBackstageLoaded(object sender, RoutedEventArgs e)
        {
            this.PrepareBackstage();
            // Clipping runs after the default item is selected so the geometry uses the sizes
            // known once loading is done.
            this.ApplyClipping();
        }

        private void OnBackstageUnloaded(object sender, RoutedEventArgs e)
        {
            // Font bindings are cleared on unload so the backstage no longer takes its font from
            // the source it was bound to.
            BindingOperations.ClearBinding(this, Control.FontSizeProperty);
            BindingOperations.ClearBinding(this, Control.FontFamilyProperty);
            // The clip is dropped on unload; Loaded builds it again from the current sizes.
            this.Clip = null;
        }

        private void RefreshBackstageItemsStyle()
        {
            EventHandler handler = null;
            // The handler removes itself on its first run, so the styles are refreshed once, after
            // the next layout pass, when the item containers exist.
            handler = (b, _) =>
            {
                this.LayoutUpdated -= handler;

                foreach (var item in this.Items)
                {
                    RadRibbonBackstageItem backstageItem = this.ItemContainerGenerator.ContainerFromItem(item) as RadRibbonBackstageItem;
                    if (backstageItem != null)
                    {
                        // Invalidating Style makes each container pick up the style from the
                        // current theme again after a template change.
                        backstageItem.InvalidateProperty(FrameworkElement.StyleProperty);
                    }
                }
            };
            this.LayoutUpdated += handler;
        }

        private bool TryFocusNextTabIfSelectable(bool isReversed)
        {
            RadRibbonBackstageItem focusedItem = FocusManagerHelper.GetFocusedElement(this) as RadRibbonBackstageItem;
            if (focusedItem == null)
            {
                return false;
            }

            int direction = isReversed ? -1 : +1;
            // The neighbour is found by the container's index, so the step is always one position
            // away from the focused item.
            int nextTabIndex = this.ItemContainerGenerator.IndexFromContainer(focusedItem) + direction;
            // Returning false lets the normal keyboard navigation handle the move when there is no
            // neighbouring index to step to.
            if (nextTabIndex <= -1 || nextTabIndex >= this.Items.Count)
            {
                return false;
            }

            for (int i = nextTabIndex; i < this.Items.Count; i++)
            {
                RadRibbonBackstageItem nextTabItem = this.ContainerFromIndex(i) as RadRibbonBackstageItem;
                // Collapsed or hidden items are skipped when looking for the item that should
                // receive focus.
                if (nextTabItem.Visibility != Visibility.Visible)
                {
                    continue;
                }

                // make sure radio visual state is maintained when when not selecting radio item
                if (!focusedItem.IsSelectable)
                {
                    // Leaving a non-selectable item turns its visual state updates back on and
                    // restores its state, so it does not stay looking hovered.
                    focusedItem.SuppressVisualStateUpdates = false;
                    focusedItem.ChangeVisualState(false);
                }

                // A non-selectable item gets focus without being selected. Tab stops move to it,
                // and its visual state updates are suppressed so the mouse-over look set below is
                // kept.
                if (!nextTabItem.IsSelectable)
                {
                    // the next available tab is not selectable, set focus to it and update the visual state to mouse over            
                    focusedItem.IsTabStop = false;
                    nextTabItem.IsTabStop = true;
                    nextTabItem.SuppressVisualStateUpdates = true;
                    nextTabItem.Focus();
                    VisualStateManager.GoToState(nextTabItem, "ButtonMouseOver", false);
                    return true;
                }
                else
                {
                    // if the next tab is selectable
                    nextTabItem.IsTabStop = true;
                    // Focus is moved here only when leaving a non-selectable item onto the item
                    // that is already selected; in every other case false is returned so default
                    // navigation moves the selection.
                    if (!focusedItem.IsSelectable && nextTabItem.IsSelected)
                    {
                        nextTabItem.Focus();
                        return true;
                    }
                    return false;
                }
            }

            return false;
        }
    }
}
