namespace Telerik.Windows.Controls
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.RibbonView.Primitives;

    /// <summary>
    /// Represents a logical grouping of contextual tabs.
    /// </summary>
    [TelerikToolboxCategory("Navigation")]
    public class RadRibbonContextualGroup : Control
    {
        /// <summary>
        /// Identifies the HeaderAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderAlignmentProperty = DependencyProperty.Register(
            "HeaderAlignment",
            typeof(HorizontalAlignment),
            typeof(RadRibbonContextualGroup),
            new PropertyMetadata(HorizontalAlignment.Center));

        /// <summary>
        /// Identifies the Header dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(object),
            typeof(RadRibbonContextualGroup),
            null);

        /// <summary>
        /// Identifies the HeaderTemplate dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            "HeaderTemplate",
            typeof(DataTemplate),
            typeof(RadRibbonContextualGroup),
            null);

        /// <summary>
        /// Identifies the Color dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color",
            typeof(Brush),
            typeof(RadRibbonContextualGroup),
            new PropertyMetadata(ColorPropertyChanged));

        /// <summary>
        /// Identifies the IsActive dependency property.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive",
            typeof(bool),
            typeof(RadRibbonContextualGroup),
            new PropertyMetadata(IsActivePropertyChanged));

        /// <summary>
        /// Identifies the IsFixedSize dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFixedSizeProperty = DependencyProperty.Register(
            "IsFixedSize",
            typeof(bool),
            typeof(RadRibbonContextualGroup),
            new PropertyMetadata(true));

        /// <summary>
        /// Identifies the SelectFirstTabOnActivation dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectFirstTabOnActivationProperty = DependencyProperty.Register(
            "SelectFirstTabOnActivation",
            typeof(bool),
            typeof(RadRibbonContextualGroup),
            new PropertyMetadata(true));

        /// <summary>
        /// Identifies the GroupName attached property. This member supports WPF infrastructure and is not intended to be used directly from your code. 
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty = DependencyPropertyExtensions.RegisterAttached(
            "GroupName",
            typeof(string),
            typeof(RadRibbonContextualGroup),
            new PropertyMetadata(string.Empty, OnGroupNamePropertyChanged));

        /// <summary>
        /// Identifies the IsActiveChanged event.
        /// </summary>
        public static readonly RoutedEvent IsActiveChangedEvent = EventManager.RegisterRoutedEvent(
            "IsActiveChanged",
            RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>),
            typeof(RadRibbonContextualGroup));

        /// <summary>
        /// Width the header itself needs plus its right margin, recorded on every measure even
        /// while the group is inactive.
        /// </summary>
        private double groupMinWidth;
        private RadRibbonView ribbonView;
        private RibbonTabStripPanel tabStripPanel;

        static RadRibbonContextualGroup()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonContextualGroup), new FrameworkPropertyMetadata(typeof(RadRibbonContextualGroup)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRibbonContextualGroup"/> class.
        /// </summary>
        public RadRibbonContextualGroup()
        {
            this.Loaded += this.OnLoaded;
        }

        #region Properties

        /// <summary>
        /// Occurs when the current value of the IsActive property changes.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> IsActiveChanged
        {
            add
            {
                this.AddHandler(IsActiveChangedEvent, value);
            }

            remove
            {
                this.RemoveHandler(IsActiveChangedEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the header of the ribbon view contextual group.
        /// </summary>
        public HorizontalAlignment HeaderAlignment
        {
            get
            {
                return (HorizontalAlignment)this.GetValue(HeaderAlignmentProperty);
            }

            set
            {
                this.SetValue(HeaderAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the header of the ribbon view contextual group, which is its visible content.
        /// </summary>
        public object Header
        {
            get
            {
                return this.GetValue(HeaderProperty);
            }

            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a DataTemplate that is used to display the content of the ribbon view contextual group.
        /// </summary>
        public DataTemplate HeaderTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(HeaderTemplateProperty);
            }

            set
            {
                this.SetValue(HeaderTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Brush that is used to display the title, background and the border of the ribbon view contextual group.
        /// </summary>
        public Brush Color
        {
            get
            {
                return (Brush)this.GetValue(ColorProperty);
            }

            set
            {
                this.SetValue(ColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the contextual tabs that are associated with the ribbon view contextual group will be visible.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (bool)this.GetValue(IsActiveProperty);
            }

            set
            {
                this.SetValue(IsActiveProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the group items will be flattened to small items when they do not fit.
        /// </summary>
        [System.Obsolete("This property will be removed.", false)]
        public bool IsFixedSize
        {
            get
            {
                return (bool)this.GetValue(IsFixedSizeProperty);
            }

            set
            {
                this.SetValue(IsFixedSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the first contextual tab that is 
        /// associated with the ribbon view contextual group is selected when the contextual 
        /// group becomes active.
        /// </summary>
        public bool SelectFirstTabOnActivation
        {
            get
            {
                return (bool)this.GetValue(SelectFirstTabOnActivationProperty);
            }

            set
            {
                this.SetValue(SelectFirstTabOnActivationProperty, value);
            }
        }

        internal RadRibbonView RibbonView
        {
            get
            {
                return this.ribbonView;
            }

            set
            {
                // Only stores the reference; nothing recomputes or reattaches when the ribbon view
                // changes.
                if (this.ribbonView != value)
                {
                    this.ribbonView = value;
                }
            }
        }

        internal double GroupMinWidth
        {
            get
            {
                return this.groupMinWidth;
            }

            private set
            {
                this.groupMinWidth = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the value of the GroupName attached property for a specified DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which to read the property value.</param>
        /// <returns>The value of the attached property.</returns>
        public static string GetGroupName(DependencyObject obj)
        {
            return (string)obj.GetValue(GroupNameProperty);
        }

        /// <summary>
        /// Sets the value of the GroupName attached property to a specified System.Windows.DependencyObject.
        /// This member supports WPF infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <param name="obj">The object to which the property value is written.</param>
        /// <param name="value">The value to set on the attached property.</param>
        public static void SetGroupName(DependencyObject obj, string value)
        {
            obj.SetValue(GroupNameProperty, value);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate(). 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Only an unset Color receives the ribbon's next contextual colour, so a colour given
            // in markup or code is kept.
            if (this.RibbonView != null && this.GetValue(ColorProperty) == null)
            {
                this.Color = this.RibbonView.GetContextualGroupColor();
            }

            if (this.tabStripPanel == null)
            {
                this.tabStripPanel = this.FindTabStripPanel();
            }

            // Applying the template pushes the current IsActive to the ribbon view, which covers
            // groups that became active before they had a ribbon view.
            this.UpdateActiveState();
        }

        internal static void OnGroupNamePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonContextualGroup contextualGroup = sender as RadRibbonContextualGroup;
            if (contextualGroup != null && e.NewValue != null)
            {
                string groupName = e.NewValue.ToString();
                // A null or empty group name leaves Name as it is; otherwise Name becomes the
                // group name, and the ribbon view finds tabs by that name.
                if (!string.IsNullOrEmpty(groupName))
                {
                    contextualGroup.Name = groupName;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadRibbonContextualGroup));
        }

        /// <summary>
        /// Called when the left mouse button is released over the element.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Clicks are ignored while the backstage is open so the tab row underneath is not
            // changed.
            if (this.RibbonView != null && !this.RibbonView.IsBackstageOpen)
            {
                this.RibbonView.SelectContextualGroup(this);

                // Un-minimising is deferred until the selection change has been handled, so the
                // ribbon expands on the newly selected contextual tab.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.RibbonView.IsMinimized = false;
                }));

                e.Handled = true;
            }

            base.OnMouseLeftButtonUp(e);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Raw:
                    return base.OnCreateAutomationPeer();
                default:
                    return new ContextualGroupAutomationPeer(this);
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size baseSize = base.MeasureOverride(availableSize);

            // Recorded before the inactive early return so the minimum width is always current.
            this.GroupMinWidth = baseSize.Width + this.Margin.Right;

            if (!this.IsActive)
            {
                return baseSize;
            }

            if (this.RibbonView != null)
            {
                double tabsWidth = 0;
                // Collapsed tabs take no part in width or first/last marking.
                var tabs = this.RibbonView.GetContextualTabs(this.Name).Where(x => x.Visibility != Visibility.Collapsed).ToArray();

                int counter = 1;
                foreach (var tab in tabs)
                {
                    tabsWidth += tab.ActualWidth;
                    tab.IsFirstContextualTab = false;
                    tab.IsLastContextualTab = false;

                    // With one visible tab, that tab is both first and last, so both flags end up
                    // true.
                    if (counter == 1)
                    {
                        tab.IsFirstContextualTab = true;
                    }

                    if (counter == tabs.Count())
                    {
                        tab.IsLastContextualTab = true;
                    }

                    tab.ChangeVisualState(false);
                    counter++;
                }

                // The group is at least as wide as its visible tabs but never wider than the space
                // offered; for example a header of 80 over tabs of 60 and 70 gives 130, or 100
                // when only 100 is available.
                baseSize.Width = Math.Max(baseSize.Width, tabsWidth);
                baseSize.Width = Math.Min(baseSize.Width, availableSize.Width);
            }

            return baseSize;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Needed")]
        protected override Size ArrangeOverride(Size finalSize)
        {
            finalSize = base.ArrangeOverride(finalSize);

            // Catches a width that does not match IsActive, such as width above zero while
            // inactive or zero while active, and asks the ribbon view again to show or hide the
            // group.
            if ((finalSize.Width > 0 && !this.IsActive) || (this.IsActive && finalSize.Width <= 0))
            {
                this.UpdateActiveState();
            }

            return finalSize;
        }

        #endregion

        #region Handlers
        private static void ColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonContextualGroup contextualGroup = d as RadRibbonContextualGroup;
            if (contextualGroup != null && contextualGroup.RibbonView != null)
            {
                contextualGroup.RibbonView.ChangeContextualGroupColor(contextualGroup, e.NewValue as Brush);
            }
        }

        private static void IsActivePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonContextualGroup contextualGroup = d as RadRibbonContextualGroup;
            if (contextualGroup != null && contextualGroup.RibbonView != null)
            {
                // Shows or hides the group before IsActiveChanged is raised, so handlers see the
                // new layout. Without a ribbon view neither happens; OnApplyTemplate catches up
                // later.
                contextualGroup.UpdateActiveState();
                contextualGroup.RaiseEvent(new RadRoutedEventArgs(IsActiveChangedEvent, contextualGroup));
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The ribbon-wide contextual group style applies only when no Style was set locally on
            // this group.
            if (this.RibbonView != null && !this.IsLocalValueSet(StyleProperty) && this.RibbonView.ContextualGroupsStyle != null)
            {
                this.Style = this.RibbonView.ContextualGroupsStyle;
            }

            if (this.tabStripPanel == null)
            {
                this.tabStripPanel = this.FindTabStripPanel();
            }
        }

        private void UpdateActiveState()
        {
            if (this.RibbonView != null)
            {
                if (this.IsActive)
                {
                    this.RibbonView.ShowContextualGroup(this);
                }
                else
                {
                    this.RibbonView.HideContextualGroup(this);
                }
            }
        }

        private void InvalidateTabStripPanel()
        {
            if (this.tabStripPanel != null)
            {
                this.tabStripPanel.InvalidateMeasure();
            }
        }

        private RibbonTabStripPanel FindTabStripPanel()
        {
            RibbonTabStripPanel tabStripPanel = null;

            if (this.RibbonView != null)
            {
                // Looks up the first tab strip panel below the ribbon view; the result is null
                // when there is none yet, so a later load or template pass tries again.
                tabStripPanel = this.RibbonView.FindChildByType<RibbonTabStripPanel>() as RibbonTabStripPanel;
            }

            return tabStripPanel;
        }
        #endregion
    }
}
