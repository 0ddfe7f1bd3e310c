namespace Telerik.Windows.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using Telerik.Windows.Automation.Peers;

    /// <summary>
    /// RadRibbonBackstageItem class
    /// </summary>
    [TemplatePart(Name = "Image", Type = typeof(Image))]
    [TelerikToolboxCategory("Navigation")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "TabItemStates", Name = "TabItemUnSelected")]
    [TemplateVisualState(GroupName = "TabItemStates", Name = "TabItemSelected")]
    [TemplateVisualState(GroupName = "TabItemStates", Name = "TabItemMouseOver")]
    [TemplateVisualState(GroupName = "ButtonStates", Name = "ButtonNormal")]
    [TemplateVisualState(GroupName = "ButtonStates", Name = "ButtonMouseOver")]
    [TemplateVisualState(GroupName = "ButtonStates", Name = "ButtonMouseLeave")]
#pragma warning disable CS0618 // Type or member is obsolete
    public class RadRibbonBackstageItem : RadTabItem
#pragma warning restore CS0618 // Type or member is obsolete
    {
        /// <summary>
        /// Initializes static members of the RadRibbonBackstageItem class
        /// </summary>
        static RadRibbonBackstageItem()
        {
            // Makes WPF look up the default style keyed by this type rather than the inherited tab
            // item style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonBackstageItem), new FrameworkPropertyMetadata(typeof(RadRibbonBackstageItem)));
        }

        #region Dependency Properties

        /// <summary>
        /// The Command DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(RadRibbonBackstageItem), new PropertyMetadata(OnCommandChanged));

        /// <summary>
        /// The CommandParameter DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(RadRibbonBackstageItem), new PropertyMetadata(OnCommandParameterChanged));

        /// <summary>
        /// The CommandTarget DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty =
            DependencyProperty.Register(nameof(CommandTarget), typeof(UIElement), typeof(RadRibbonBackstageItem), new PropertyMetadata(OnCommandTargetChanged));

        /// <summary>
        /// The IsSelectable DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsSelectableProperty =
            DependencyProperty.Register(nameof(IsSelectable), typeof(bool), typeof(RadRibbonBackstageItem), new PropertyMetadata(true, OnIsSelectableChanged));

        /// <summary>
        /// The IsDefault DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsDefaultProperty =
            DependencyProperty.Register(nameof(IsDefault), typeof(bool), typeof(RadRibbonBackstageItem), null);

        /// <summary>
        /// The IsGroupSeparator DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsGroupSeparatorProperty =
            DependencyProperty.Register(nameof(IsGroupSeparator), typeof(bool), typeof(RadRibbonBackstageItem), new PropertyMetadata(false));

        /// <summary>
        /// The CloseOnClick DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CloseOnClickProperty =
            DependencyProperty.Register(nameof(CloseOnClick), typeof(bool), typeof(RadRibbonBackstageItem), new PropertyMetadata(true));

        /// <summary>
        /// The Icon DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(RadRibbonBackstageItem), new PropertyMetadata(OnIconChanged));

        #endregion

        /// <summary>
        /// Defines the Click routed event.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadRibbonBackstageItem));

        /// <summary>
        /// Filled from the "Image" template part; stays null until a template that has that part is
        /// applied.
        /// </summary>
        private Image image;
        /// <summary>
        /// Kept so the same delegate can be removed from the old command when Command changes; a
        /// fresh delegate would not unsubscribe.
        /// </summary>
        private EventHandler canExecuteChangedEventHandler;
        /// <summary>
        /// While true, ChangeVisualState returns at once, so no visual state moves until LostFocus
        /// clears it on a non-selectable item.
        /// </summary>
        private bool suppressVisualStateUpdates;

        /// <summary>
        /// Initializes a new instance of the RadRibbonBackstageItem class.
        /// </summary>
        public RadRibbonBackstageItem()
        {
            // A mouse release anywhere on the item runs ExecuteClick; for selectable items that
            // call does nothing, so tab selection is left to the base class.
            this.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
            // Lets a button-like item, which is never selected, drop any mouse-over look once
            // focus moves away.
            this.LostFocus += this.RadRibbonBackstageItem_LostFocus;
        }

        #region Properties

        /// <summary>
        /// Occurs when the RadRibbonBackstageItem is clicked.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Gets or sets whether the RadRibbonBackstageItem is selectable.
        /// </summary>
        public bool IsSelectable
        {
            get { return (bool)this.GetValue(RadRibbonBackstageItem.IsSelectableProperty); }
            set { this.SetValue(RadRibbonBackstageItem.IsSelectableProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the RadRibbonBackstageItem is default.
        /// </summary>
        public bool IsDefault
        {
            get { return (bool)this.GetValue(RadRibbonBackstageItem.IsDefaultProperty); }
            set { this.SetValue(RadRibbonBackstageItem.IsDefaultProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the RadRibbonBackstageItem is group separator.
        /// When True, the item act as a group separator.
        /// </summary>
        public bool IsGroupSeparator
        {
            get { return (bool)this.GetValue(RadRibbonBackstageItem.IsGroupSeparatorProperty); }
            set { this.SetValue(RadRibbonBackstageItem.IsGroupSeparatorProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the RadRibbonBackstage closes when the item is clicked.
        /// </summary>
        public bool CloseOnClick
        {
            get { return (bool)this.GetValue(RadRibbonBackstageItem.CloseOnClickProperty); }
            set { this.SetValue(RadRibbonBackstageItem.CloseOnClickProperty, value); }
        }

        /// <summary>
        /// Gets or sets the icon of the RadRibbonBackstageItem.
        /// </summary>
        public ImageSource Icon
        {
            get { return (ImageSource)this.GetValue(RadRibbonBackstageItem.IconProperty); }
            set { this.SetValue(RadRibbonBackstageItem.IconProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command to invoke when this button is pressed. 
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(RadRibbonBackstageItem.CommandProperty); }
            set { this.SetValue(RadRibbonBackstageItem.CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parameter to pass to the Command property of a RadRibbonBackstageItem.
        /// </summary>
        public object CommandParameter
        {
            get { return this.GetValue(RadRibbonBackstageItem.CommandParameterProperty); }
            set { this.SetValue(RadRibbonBackstageItem.CommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the target element on which to fire the command.
        /// </summary>
        public UIElement CommandTarget
        {
            get { return (UIElement)this.GetValue(RadRibbonBackstageItem.CommandTargetProperty); }
            set { this.SetValue(RadRibbonBackstageItem.CommandTargetProperty, value); }
        }

        /// <summary>
        /// Gets or sets a System.Windows.Controls.ControlTemplate that will be applied to the 
        /// bottom side of the current header item. This property has no effect.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ControlTemplate BottomTemplate
        {
            get
            {
                return base.BottomTemplate;
            }
            set
            {
                // The backstage layout has no use for side templates, so setting one fails loudly
                // instead of being silently ignored; reading still returns the base value.
                throw new NotSupportedException("BottomTemplate is not supported by RadRibbonBackstage");
            }
        }

        /// <summary>
        /// Gets or sets whether the current header item is supposed to end
        /// the row by breaking previously started one. This property has no effect.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsBreak
        {
            get
            {
                return base.IsBreak;
            }
            set
            {
                throw new NotSupportedException("IsBreak is not supported by RadRibbonBackstage");
            }
        }

        /// <summary>
        /// Gets or sets a System.Windows.Controls.ControlTemplate that will be applied to the 
        /// left side of the current header item. This property has no effect.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ControlTemplate LeftTemplate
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
        /// Gets or sets a System.Windows.Controls.ControlTemplate that will be applied to the 
        /// right side of the current header item. This property has no effect.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ControlTemplate RightTemplate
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
        /// Gets or sets a System.Windows.Controls.ControlTemplate that will be applied to the 
        /// top side of the current header item. This property has no effect.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ControlTemplate TopTemplate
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
        /// When set, closing goes through the backstage; when null, ExecuteClick falls back to
        /// closing the application menu of the enclosing ribbon view.
        /// </summary>
        internal RadRibbonBackstage ParentBackstage { get; set; }

        internal bool SuppressVisualStateUpdates
        {
            get
            {
                return this.suppressVisualStateUpdates;
            }
            set
            {
                this.suppressVisualStateUpdates = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or 
        /// internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate(). 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template may lack the part, so the cast result can be null and every use of
            // image checks for that.
            this.image = this.GetTemplateChild("Image") as Image;
            // Shows the image only when an icon exists; the template is expected to keep it hidden
            // otherwise. It is never hidden again here if Icon is later cleared.
            if (this.Icon != null && this.image != null)
            {
                this.image.Visibility = Visibility.Visible;
            }
        }

        internal void ExecuteCommand()
        {
            // Routed commands need a target for routing, so they take CommandTarget, or this item
            // when none is set; plain ICommand gets only the parameter.
            RoutedCommand routedCommand = this.Command as RoutedCommand;
            if (routedCommand != null)
            {
                // Execute runs only when CanExecute is true, so a disabled command is a silent
                // no-op rather than an error.
                if (this.CommandCanExecute(routedCommand))
                {
                    routedCommand.Execute(this.CommandParameter, this.CommandTarget ?? this);
                }
            }
            else
            {
                ICommand command = this.Command;
                if (command != null && this.CommandCanExecute(command))
                {
                    command.Execute(this.CommandParameter);
                }
            }
        }

        internal void ExecuteClick()
        {
            // Only button-like items act on click; selectable items behave as tabs and are handled
            // by the tab selection logic instead.
            if (!this.IsSelectable)
            {
                // Click is raised before the command runs and before the menu closes, so handlers
                // still see the backstage open.
                this.RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
                this.ExecuteCommand();
                // With no parent backstage and no ribbon view above the item, nothing is closed.
                if (this.CloseOnClick)
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    if (this.ParentBackstage != null)
#pragma warning restore CS0618 // Type or member is obsolete
                    {
                        this.ParentBackstage.CloseBackstage();
                    }
                    else
                    {
                        RadRibbonView ribbonView = this.ParentOfType<RadRibbonView>();
                        if (ribbonView != null)
                        {
                            ribbonView.IsApplicationMenuOpen = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the UI should be updated. This event is rised when the IsSelected, IsSelectable or IsMouseOver properties are changed. 
        /// </summary>
        /// <param name="useTransitions">
        /// Indicates whether to use a visual state transition, such as a gradual fade between states.
        /// </param>
        protected internal override void ChangeVisualState(bool useTransitions)
        {
            // Skips base state updates too, not just the ribbon specific states.
            if (this.suppressVisualStateUpdates)
            {
                return;
            }

            base.ChangeVisualState(useTransitions);

            bool isSelected;
            // Selectable items use the tab states; non-selectable ones always show ButtonNormal,
            // and mouse-over is applied afterwards on top of that.
            if (this.IsSelectable)
            {
                if (this.IsSelected)
                {
                    VisualStateManager.GoToState(this, "TabItemSelected", useTransitions);
                    isSelected = true;
                }
                else
                {
                    VisualStateManager.GoToState(this, "TabItemUnSelected", useTransitions);
                    isSelected = false;
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "ButtonNormal", useTransitions);
                isSelected = false;
            }

            if (this.IsMouseOver)
            {
                if (!this.IsSelectable)
                {
                    VisualStateManager.GoToState(this, "ButtonMouseOver", useTransitions);
                }
                else if (!this.IsSelected)
                {
                    VisualStateManager.GoToState(this, "TabItemMouseOver", useTransitions);
                }
            }

            // Only the selected tab is a tab stop, so keyboard Tab moves into the backstage at the
            // selected item, not at every item.
            this.IsTabStop = isSelected;
        }

        /// <summary>
        /// Handles the KeyDown event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            if (this.ParentBackstage != null)
#pragma warning restore CS0618 // Type or member is obsolete
            {
                // Return acts like a click only on button-like items, the same rule as a mouse
                // click.
                if (e.Key == Key.Return && !this.IsSelectable)
                {
                    this.ExecuteClick();
                }

                // Returning skips base handling only when the backstage actually moved focus;
                // otherwise the key falls through to RadTabItem.
                if (e.Key == Key.Down && this.ParentBackstage.TryFocusNextTabIfSelectable())
                {
                    return;
                }

                if (e.Key == Key.Up && this.ParentBackstage.TryFocusPreviousTabIfSelectable())
                {
                    return;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Set again at initialization so theming through StyleManager resolves against this
            // type and not RadTabItem.
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonBackstageItem));
        }

        #endregion

        #region Event Handlers

        private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonBackstageItem item = d as RadRibbonBackstageItem;
            // The cast is unchecked; the callback is registered only on this type, so d is always
            // this class.
            if (item.image != null)
            {
                item.image.Visibility = Visibility.Visible;
            }
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonBackstageItem item = d as RadRibbonBackstageItem;
            item.ChangeCommand(args.OldValue as ICommand, args.NewValue as ICommand);
        }

        private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonBackstageItem item = d as RadRibbonBackstageItem;
            item.CanExecuteChanged();
        }

        private static void OnCommandTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadRibbonBackstageItem item = d as RadRibbonBackstageItem;
            item.CanExecuteChanged();
        }

        private static void OnIsSelectableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonBackstageItem item = sender as RadRibbonBackstageItem;
            if (item != null)
            {
                // Updating at once keeps the visual state group in step when an item switches
                // between tab and button behaviour.
                item.ChangeVisualState(true);
            }
        }

        private void RadRibbonBackstageItem_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.IsSelectable)
            {
                this.SuppressVisualStateUpdates = false;
                this.ChangeVisualState(false);
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ExecuteClick();
        }

        private void ChangeCommand(ICommand oldCommand, ICommand newCommand)
        {
            // Unhooks only if a delegate was stored, so a first command assignment with no old
            // command is harmless.
            if (oldCommand != null && this.canExecuteChangedEventHandler != null)
            {
                oldCommand.CanExecuteChanged -= this.canExecuteChangedEventHandler;
                this.canExecuteChangedEventHandler = null;
            }

            if (newCommand != null)
            {
                this.canExecuteChangedEventHandler = new EventHandler(this.CanExecuteChanged);

                newCommand.CanExecuteChanged += this.canExecuteChangedEventHandler;
            }

            // Refreshes IsEnabled right away, including when the new command is null; in that case
            // IsEnabled keeps its last value.
            this.CanExecuteChanged();
        }

        private void CanExecuteChanged(object sender, EventArgs e)
        {
            this.CanExecuteChanged();
        }

        private void CanExecuteChanged()
        {
            // With no command, IsEnabled is left untouched, so a value set by the user is not
            // overwritten.
            if (this.Command != null)
            {
                RoutedCommand routedCommand = this.Command as RoutedCommand;
                if (routedCommand == null)
                {
                    this.IsEnabled = this.CommandCanExecute(this.Command);
                }
                else
                {
                    this.IsEnabled = this.CommandCanExecute(routedCommand);
                }
            }
        }

        private bool CommandCanExecute(ICommand command)
        {
            return command.CanExecute(this.CommandParameter);
        }

        private bool CommandCanExecute(RoutedCommand routedCommand)
        {
            return routedCommand.CanExecute(this.CommandParameter, this.CommandTarget ?? this);
        }

        #endregion
    }
}
