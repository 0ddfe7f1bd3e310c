using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The size a ribbon button is shown at: small icon, small icon with text, or large icon with text below.
    /// </summary>
    public enum ButtonSize
    {
        Small,
        Medium,
        Large
    }

    /// <summary>
    /// How much room a ribbon group takes, from its full look down to a single collapsed button.
    /// </summary>
    public enum RibbonGroupVariant
    {
        Large,
        Medium,
        Small,
        Collapsed
    }

    /// <summary>
    /// A look a ribbon group may take when the ribbon runs out of width; variants of higher Priority are taken first.
    /// </summary>
    public class GroupVariant
    {
        public RibbonGroupVariant Variant { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// The group the variant belongs to.
        /// </summary>
        public RadRibbonGroup Group { get; internal set; }
    }

    /// <summary>
    /// The variants of a group; each added variant is tied to the group.
    /// </summary>
    public class GroupVariantCollection : Collection<GroupVariant>
    {
        private readonly RadRibbonGroup owner;

        internal GroupVariantCollection(RadRibbonGroup owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, GroupVariant item)
        {
            item.Group = this.owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, GroupVariant item)
        {
            item.Group = this.owner;
            base.SetItem(index, item);
        }
    }

    /// <summary>
    /// A group of ribbon controls under a header, inside a ribbon tab. When the ribbon is too narrow the groups panel
    /// moves it through its variants.
    /// </summary>
    public class RadRibbonGroup : HeaderedItemsControl
    {
        public static readonly DependencyProperty VariantProperty =
            DependencyProperty.Register("Variant", typeof(RibbonGroupVariant), typeof(RadRibbonGroup), new FrameworkPropertyMetadata(RibbonGroupVariant.Large, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty DialogLauncherVisibilityProperty =
            DependencyProperty.Register("DialogLauncherVisibility", typeof(Visibility), typeof(RadRibbonGroup), new PropertyMetadata(Visibility.Collapsed));

        public RadRibbonGroup()
        {
            this.Variants = new GroupVariantCollection(this);
            this.GroupSizePerVariant = new Dictionary<RibbonGroupVariant, double>();
        }

        public RibbonGroupVariant Variant
        {
            get { return (RibbonGroupVariant)this.GetValue(VariantProperty); }
            set { this.SetValue(VariantProperty, value); }
        }

        public Visibility DialogLauncherVisibility
        {
            get { return (Visibility)this.GetValue(DialogLauncherVisibilityProperty); }
            set { this.SetValue(DialogLauncherVisibilityProperty, value); }
        }

        public GroupVariantCollection Variants { get; private set; }

        /// <summary>
        /// The chrome around the expanded group (template part "GroupChrome"), holding its dialog launcher.
        /// </summary>
        internal RibbonView.Primitives.GroupChrome GroupChrome { get; private set; }

        /// <summary>
        /// The button the collapsed group shows instead of its content (template part "CollapsedButton").
        /// </summary>
        internal UIElement CollapsedButton { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.GroupChrome = this.GetTemplateChild("GroupChrome") as RibbonView.Primitives.GroupChrome;
            this.CollapsedButton = this.GetTemplateChild("CollapsedButton") as UIElement;
        }

        /// <summary>
        /// The width the group took in each variant it was measured in.
        /// </summary>
        internal Dictionary<RibbonGroupVariant, double> GroupSizePerVariant { get; private set; }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonGroupAutomationPeer(this);
        }
    }

    /// <summary>
    /// A tab of the ribbon: a header and the groups shown when it is selected.
    /// </summary>
    public class RadRibbonTab : HeaderedItemsControl, Telerik.Windows.Controls.TabControl.IRadTabItem
    {
        public static readonly DependencyProperty IsSelectedProperty =
            System.Windows.Controls.Primitives.Selector.IsSelectedProperty.AddOwner(typeof(RadRibbonTab), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        /// <summary>
        /// The name of the contextual group the tab belongs to; a tab with one is a contextual tab.
        /// </summary>
        public static readonly DependencyProperty ContextualGroupNameProperty =
            DependencyProperty.Register("ContextualGroupName", typeof(string), typeof(RadRibbonTab), new PropertyMetadata(null));

        /// <summary>
        /// Whether the contextual tab shows (its group is active); null until the ribbon has decided.
        /// </summary>
        internal static readonly DependencyProperty IsContextualTabVisibleProperty =
            DependencyProperty.Register("IsContextualTabVisible", typeof(bool?), typeof(RadRibbonTab), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        private ItemsControl content;

        static RadRibbonTab()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRibbonTab), new FrameworkPropertyMetadata(typeof(RadRibbonTab)));
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public string ContextualGroupName
        {
            get { return (string)this.GetValue(ContextualGroupNameProperty); }
            set { this.SetValue(ContextualGroupNameProperty, value); }
        }

        public bool IsContextualTab
        {
            get { return !string.IsNullOrEmpty(this.ContextualGroupName); }
        }

        internal bool? IsContextualTabVisible
        {
            get { return (bool?)this.GetValue(IsContextualTabVisibleProperty); }
            set { this.SetValue(IsContextualTabVisibleProperty, value); }
        }

        internal bool IsFirstContextualTab { get; set; }

        internal bool IsLastContextualTab { get; set; }

        internal RadRibbonView ParentRibbon { get; set; }

        /// <summary>
        /// The element the ribbon shows for the selected tab: the tab's groups, laid out by the groups panel.
        /// </summary>
        internal bool TryGetContent(out FrameworkElement content)
        {
            if (this.content == null)
            {
                this.content = new ItemsControl
                {
                    ItemsSource = this.Items,
                    ItemTemplate = this.ItemTemplate,
                    ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(RibbonView.Primitives.RibbonGroupsPanel)))
                };
            }

            content = this.content;
            return true;
        }

        /// <summary>
        /// A click on the tab's header selects it.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.SetCurrentValue(IsSelectedProperty, true);
        }

        /// <summary>
        /// Tells the ribbon (the selector holding the tab) that the tab was selected or unselected, as a tab item does.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonTab tab = (RadRibbonTab)d;
            tab.RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? System.Windows.Controls.Primitives.Selector.SelectedEvent : System.Windows.Controls.Primitives.Selector.UnselectedEvent, tab));
        }

        /// <summary>
        /// Shows the tab's selection and its place among the tabs of its contextual group.
        /// </summary>
        internal void ChangeVisualState(bool useTransitions)
        {
            VisualStateManager.GoToState(this, this.IsSelected ? "Selected" : "Unselected", useTransitions);
            string contextualState = !this.IsContextualTab ? "NotContextual"
                : this.IsFirstContextualTab && this.IsLastContextualTab ? "SingleContextualTab"
                : this.IsFirstContextualTab ? "FirstContextualTab"
                : this.IsLastContextualTab ? "LastContextualTab" : "MiddleContextualTab";
            VisualStateManager.GoToState(this, contextualState, useTransitions);
        }
    }

    /// <summary>
    /// A ribbon button: text and size besides the button's content.
    /// </summary>
    public class RadRibbonButton : RadButton, RibbonView.IRibbonButton
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonButton), new PropertyMetadata(null, RibbonButtonHelper.OnTextChanged));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(ButtonSize), typeof(RadRibbonButton), new PropertyMetadata(ButtonSize.Large));

        public static readonly DependencyProperty IsBackgroundVisibleProperty =
            DependencyProperty.Register("IsBackgroundVisible", typeof(bool), typeof(RadRibbonButton), new PropertyMetadata(true));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        public bool IsBackgroundVisible
        {
            get { return (bool)this.GetValue(IsBackgroundVisibleProperty); }
            set { this.SetValue(IsBackgroundVisibleProperty, value); }
        }

        /// <summary>
        /// The size the button is shown at now.
        /// </summary>
        public ButtonSize CurrentSize
        {
            get { return this.Size; }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonButtonAutomationPeer(this);
        }
    }

    public class RadRibbonToggleButton : RadToggleButton, RibbonView.IRibbonButton
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonToggleButton), new PropertyMetadata(null, RibbonButtonHelper.OnTextChanged));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(ButtonSize), typeof(RadRibbonToggleButton), new PropertyMetadata(ButtonSize.Large));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        public ButtonSize CurrentSize
        {
            get { return this.Size; }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonToggleButtonAutomationPeer(this);
        }
    }

    public class RadRibbonSplitButton : RadSplitButton, RibbonView.IRibbonButton
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonSplitButton), new PropertyMetadata(null, RibbonButtonHelper.OnTextChanged));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(ButtonSize), typeof(RadRibbonSplitButton), new PropertyMetadata(ButtonSize.Large));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        public ButtonSize CurrentSize
        {
            get { return this.Size; }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonSplitButtonAutomationPeer(this);
        }
    }

    public class RadRibbonDropDownButton : RadDropDownButton, RibbonView.IRibbonButton
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonDropDownButton), new PropertyMetadata(null, RibbonButtonHelper.OnTextChanged));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(ButtonSize), typeof(RadRibbonDropDownButton), new PropertyMetadata(ButtonSize.Large));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        public ButtonSize CurrentSize
        {
            get { return this.Size; }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonDropDownButtonAutomationPeer(this);
        }
    }

    public class RadRibbonRadioButton : RadRadioButton, RibbonView.IRibbonButton
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonRadioButton), new PropertyMetadata(null, RibbonButtonHelper.OnTextChanged));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(ButtonSize), typeof(RadRibbonRadioButton), new PropertyMetadata(ButtonSize.Large));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        public ButtonSize CurrentSize
        {
            get { return this.Size; }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonRadioButtonAutomationPeer(this);
        }
    }

    internal static class RibbonButtonHelper
    {
        /// <summary>
        /// With no theme template to show the Text part, a button without content of its own shows its text as content.
        /// </summary>
        internal static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContentControl button = (ContentControl)d;
            if (button.Content == null || Equals(button.Content, e.OldValue))
            {
                button.Content = e.NewValue;
            }
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where the quick-access tool bar stands: above or below the ribbon, or outside it.
    /// </summary>
    public enum QuickAccessToolBarPosition
    {
        AboveRibbon,
        BelowRibbon,
        NotHosted
    }

    /// <summary>
    /// The application button of the ribbon, which drops down the application menu.
    /// </summary>
    public class RadRibbonApplicationDropDownButton : RadRibbonDropDownButton
    {
        /// <summary>
        /// The ribbon whose application menu or backstage the button opens.
        /// </summary>
        internal RadRibbonView ParentRibbonView { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where the backstage opens: over the whole window below its title (Office2010) or beside the ribbon.
    /// </summary>
    public enum BackstagePosition
    {
        Office2010,
        BesideRibbon
    }
}
