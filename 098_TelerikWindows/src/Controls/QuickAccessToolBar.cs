/*
 * Hosts a toolbar inside a ribbon view and switches its visual states by the hosted position and
 * by whether the attached RibbonView is minimized. The static constructor registers class command
 * bindings for minimizing the ribbon and for toggling the toolbar position. Both command handlers
 * act through RibbonView, which is assigned from outside; until it is set, the handlers do
 * nothing. A change to either Position or InternalPosition runs UpdateStates. UpdateStates picks
 * the state from InternalPosition alone and then applies the minimized state.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.RibbonView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    [ThemableAttribute]
    [TelerikToolboxCategory("Navigation")]
    public class QuickAccessToolBar : RadToolBar, IThemable
    {
        /// <summary>
        /// Uses the same change callback as InternalPositionProperty, so setting it re-applies
        /// states, but UpdateStates never reads this value.
        /// </summary>
        [System.Obsolete("This property will be removed. Use the QuickAccessToolBarPosition property of the RadRibbonView instead")]
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(QuickAccessToolBarPosition), typeof(QuickAccessToolBar), new PropertyMetadata(OnPossitionChanged));
        /// <summary>
        /// Registered without metadata, so its default is Visibility.Visible, the zero value of the
        /// enum; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty CustomizationMenuVisibilityProperty = DependencyProperty.Register("CustomizationMenuVisibility", typeof(Visibility), typeof(QuickAccessToolBar), null);
        /// <summary>
        /// Drives the HostedAboveRibbon, HostedBelowRibbon and NotHosted visual states through
        /// UpdateStates.
        /// </summary>
        internal static readonly DependencyProperty InternalPositionProperty = DependencyProperty.Register("InternalPosition", typeof(QuickAccessToolBarPosition), typeof(QuickAccessToolBar), new PropertyMetadata(OnPossitionChanged));
        /// <summary>
        /// Template part named "DropDownButton"; it stays null if the template lacks that part or
        /// the part is of another type.
        /// </summary>
        private RadRibbonDropDownButton dropDownButton;

        static QuickAccessToolBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuickAccessToolBar), new FrameworkPropertyMetadata(typeof(QuickAccessToolBar)));
            // Class command bindings are registered here, so they are added once per type and
            // apply to every instance.
            RegisterCommands();
        }

        public QuickAccessToolBar()
        {
            TelerikLicense.Verify(this);
        }

        [System.Obsolete("This property will be removed. Use the QuickAccessToolBarPosition property of the RadRibbonView instead")]
        public QuickAccessToolBarPosition Position
        {
            get
            {
                return (QuickAccessToolBarPosition)this.GetValue(PositionProperty);
            }
            set
            {
                this.SetValue(PositionProperty, value);
            }
        }

        public Visibility CustomizationMenuVisibility
        {
            get
            {
                return (Visibility)this.GetValue(CustomizationMenuVisibilityProperty);
            }
            set
            {
                this.SetValue(CustomizationMenuVisibilityProperty, value);
            }
        }

        internal QuickAccessToolBarPosition InternalPosition
        {
            get
            {
                return (QuickAccessToolBarPosition)this.GetValue(InternalPositionProperty);
            }
            set
            {
                this.SetValue(InternalPositionProperty, value);
            }
        }

        internal RadRibbonDropDownButton DropDownButton
        {
            get
            {
                return this.dropDownButton;
            }
        }

        /// <summary>
        /// Set from outside the toolbar. Every command handler and UpdateMinimizedState checks it
        /// for null and does nothing without it.
        /// </summary>
        internal RadRibbonView RibbonView { get; set; }

        public override void OnApplyTemplate()
        {
            var logicalChildren = this.LogicalChildren;
            // Removes each current logical child before the template parts are read. The cast
            // assumes every logical child is a FrameworkElement.
            while (logicalChildren.MoveNext())
            {
                var logicalChild = (FrameworkElement)logicalChildren.Current;
                this.RemoveLogicalChild(logicalChild);
            }

            this.dropDownButton = this.GetTemplateChild("DropDownButton") as RadRibbonDropDownButton;

            base.OnApplyTemplate();

            // Runs after base.OnApplyTemplate so the template, and the visual states it defines,
            // exist when GoToState is called.
            this.UpdateStates();
        }

        void IThemable.ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(QuickAccessToolBar));
        }

        /// <summary>
        /// Sums ActualWidth over the items that are FrameworkElements and skips plain data items,
        /// then adds a fixed 30. For example, items 22, 22 and 40 wide give 84 + 30 = 114. Before
        /// layout every ActualWidth is 0, so the result is 30.
        /// </summary>
        internal double GetFullSizeWidth()
        {
            double result = 0.0;

            foreach (var item in this.Items)
            {
                var itemAsElement = item as FrameworkElement;
                if (itemAsElement != null)
                {
                    result += itemAsElement.ActualWidth;
                }
            }

            const int Offset = 30;
            return result + Offset;
        }

        /// <summary>
        /// Does nothing while RibbonView is null, so the current minimized state is kept. States
        /// are applied without transitions.
        /// </summary>
        internal void UpdateMinimizedState()
        {
            if (this.RibbonView != null)
            {
                if (this.RibbonView.IsMinimized)
                {
                    VisualStateManager.GoToState(this, "Minimized", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "NotMinimized", false);
                }
            }
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(QuickAccessToolBar));
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // Passes this toolbar's theme on to each item container.
            StyleManager.SetThemeFromParent(element, this);
        }

        protected override void OnIsOverflowOpened(bool oldValue, bool newValue)
        {
            // Makes WPF re-query CanExecute for commands whenever the overflow opens or closes, so
            // command sources refresh their enabled state.
            CommandManager.InvalidateRequerySuggested();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic mode uses the base peer, and any other mode
            // uses the toolbar-specific peer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new QuickAccessToolBarAutomationPeer(this);
        }

        private static void OnPossitionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var toolBar = (QuickAccessToolBar)obj;
            toolBar.UpdateStates();
        }

        private static void RegisterCommands()
        {
            // MinimizeRibbonCommand and ToggleQATPositionCommand are bound at class level, so they
            // are handled when routed to any QuickAccessToolBar.
            var minimizeRibbonBinding = new CommandBinding(RibbonCommands.MinimizeRibbonCommand, OnMinimizeExecuted, OnMinimizeCanExecute);
            CommandManager.RegisterClassCommandBinding(typeof(QuickAccessToolBar), minimizeRibbonBinding);

            var toggleQATPositionBinding = new CommandBinding(RibbonCommands.ToggleQATPositionCommand, OnToggleToolbarPositionCommand, OnToggleToolbarPositionCanExecute);
            CommandManager.RegisterClassCommandBinding(typeof(QuickAccessToolBar), toggleQATPositionBinding);
        }

        private static void OnToggleToolbarPositionCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var quickAccessToolBar = sender as QuickAccessToolBar;
            if (quickAccessToolBar != null && quickAccessToolBar.RibbonView != null)
            {
                // AboveRibbon becomes BelowRibbon, and any other value becomes AboveRibbon. The
                // change is made on the ribbon, not on this toolbar's Position.
                if (quickAccessToolBar.RibbonView.QuickAccessToolBarPosition == QuickAccessToolBarPosition.AboveRibbon)
                {
                    quickAccessToolBar.RibbonView.QuickAccessToolBarPosition = QuickAccessToolBarPosition.BelowRibbon;
                }
                else
                {
                    quickAccessToolBar.RibbonView.QuickAccessToolBarPosition = QuickAccessToolBarPosition.AboveRibbon;
                }
            }
        }

        private static void OnToggleToolbarPositionCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always reports executable, even with no RibbonView; execution then does nothing.
            e.CanExecute = true;
        }

        private static void OnMinimizeCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var quickAccessToolBar = sender as QuickAccessToolBar;
            // Without a RibbonView, CanExecute keeps its default of false, so the minimize command
            // is disabled.
            if (quickAccessToolBar != null && quickAccessToolBar.RibbonView != null)
            {
                e.CanExecute = quickAccessToolBar.RibbonView.IsMinimizable;
            }
        }

        private static void OnMinimizeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var quickAccessToolBar = sender as QuickAccessToolBar;
            if (quickAccessToolBar != null && quickAccessToolBar.RibbonView != null)
            {
                // Lets the ribbon decide whether the minimized state can toggle, then refreshes
                // this toolbar's states and closes its overflow.
                quickAccessToolBar.RibbonView.TryToggleIsMinimized();

                quickAccessToolBar.UpdateStates();
                quickAccessToolBar.IsOverflowOpen = false;
            }
        }

        private void UpdateStates()
        {
            // The hosted state is applied first and the minimized state second; the minimized step
            // is skipped when no RibbonView is set.
            if (this.InternalPosition == QuickAccessToolBarPosition.AboveRibbon)
            {
                VisualStateManager.GoToState(this, "HostedAboveRibbon", false);
            }
            else if (this.InternalPosition == QuickAccessToolBarPosition.BelowRibbon)
            {
                VisualStateManager.GoToState(this, "HostedBelowRibbon", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "NotHosted", false);
            }
            this.UpdateMinimizedState();
        }
    }
}
