using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.TabControl;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tab control whose tabs are RadTabItems. A template may be given for each side the tab strip can stand on
    /// (TopTemplate, BottomTemplate, LeftTemplate, RightTemplate); the one of the current placement is used.
    /// </summary>
    public class RadTabControl : RadTabControlBase
    {
        public static readonly DependencyProperty TopTemplateProperty =
            DependencyProperty.Register("TopTemplate", typeof(ControlTemplate), typeof(RadTabControl), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty BottomTemplateProperty =
            DependencyProperty.Register("BottomTemplate", typeof(ControlTemplate), typeof(RadTabControl), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty LeftTemplateProperty =
            DependencyProperty.Register("LeftTemplate", typeof(ControlTemplate), typeof(RadTabControl), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty RightTemplateProperty =
            DependencyProperty.Register("RightTemplate", typeof(ControlTemplate), typeof(RadTabControl), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty ScrollModeProperty =
            DependencyProperty.Register("ScrollMode", typeof(TabControlScrollMode), typeof(RadTabControl), new PropertyMetadata(TabControlScrollMode.Pixel));

        static RadTabControl()
        {
            TabStripPlacementProperty.OverrideMetadata(typeof(RadTabControl), new FrameworkPropertyMetadata(OnPlacementTemplateChanged));
        }

        public RadTabControl()
        {
            this.TabFlags = new TabControlFlags();
        }

        public ControlTemplate TopTemplate
        {
            get { return (ControlTemplate)this.GetValue(TopTemplateProperty); }
            set { this.SetValue(TopTemplateProperty, value); }
        }

        public ControlTemplate BottomTemplate
        {
            get { return (ControlTemplate)this.GetValue(BottomTemplateProperty); }
            set { this.SetValue(BottomTemplateProperty, value); }
        }

        public ControlTemplate LeftTemplate
        {
            get { return (ControlTemplate)this.GetValue(LeftTemplateProperty); }
            set { this.SetValue(LeftTemplateProperty, value); }
        }

        public ControlTemplate RightTemplate
        {
            get { return (ControlTemplate)this.GetValue(RightTemplateProperty); }
            set { this.SetValue(RightTemplateProperty, value); }
        }

        /// <summary>
        /// The step by which the tab strip scrolls.
        /// </summary>
        public TabControlScrollMode ScrollMode
        {
            get { return (TabControlScrollMode)this.GetValue(ScrollModeProperty); }
            set { this.SetValue(ScrollModeProperty, value); }
        }

        /// <summary>
        /// The panel of the template that holds the tabs.
        /// </summary>
        internal Panel TabStrip { get; set; }

        internal TabControlFlags TabFlags { get; private set; }

        /// <summary>
        /// The presenter of the template that shows the selected tab's content.
        /// </summary>
        internal ContentPresenter ContentElement { get; set; }

        /// <summary>
        /// The panel of the template that keeps the contents of all tabs when the contents are preserved.
        /// </summary>
        internal Grid ContentElementsPanel { get; set; }

        public override void OnApplyTemplate()
        {
            this.ClearContentSafely();
            base.OnApplyTemplate();
            this.ContentElement = this.GetTemplateChild("PART_SelectedContentHost") as ContentPresenter;
            this.TabStrip = this.GetTemplateChild("HeaderPanel") as Panel;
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
        }

        /// <summary>
        /// Lays the tab strip out again for the current tabs.
        /// </summary>
        internal void UpdateTabStrip()
        {
            if (this.TabStrip != null)
            {
                this.TabStrip.InvalidateMeasure();
                this.TabFlags.IsTabStripUpdated = true;
            }
        }

        /// <summary>
        /// Detaches the shown and the preserved contents from the old template's parts, so a new template can show them.
        /// </summary>
        internal void ClearContentSafely()
        {
            if (this.ContentElement != null)
            {
                this.ContentElement.Content = null;
            }

            if (this.ContentElementsPanel != null)
            {
                this.ContentElementsPanel.Children.Clear();
            }
        }

        internal override FrameworkElement GetCurrentContentElement()
        {
            return this.ContentElement ?? base.GetCurrentContentElement();
        }

        internal DependencyObject ContainerFromIndex(int index)
        {
            return this.ItemContainerGenerator.ContainerFromIndex(index);
        }

        /// <summary>
        /// The default style key of the control in its theme.
        /// </summary>
        internal virtual void SetDefaultStyleKey()
        {
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(RadTabControl));
        }

        protected internal virtual void ChangeVisualState(bool useTransitions)
        {
            VisualStateManager.GoToState(this, this.IsEnabled ? "Normal" : "Disabled", useTransitions);
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.RadTabControlAutomationPeer(this);
        }

        private static void OnPlacementTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTabControl tabControl = (RadTabControl)d;
            ControlTemplate template;
            switch (tabControl.TabStripPlacement)
            {
                case Dock.Bottom:
                    template = tabControl.BottomTemplate;
                    break;
                case Dock.Left:
                    template = tabControl.LeftTemplate;
                    break;
                case Dock.Right:
                    template = tabControl.RightTemplate;
                    break;
                default:
                    template = tabControl.TopTemplate;
                    break;
            }

            if (template != null)
            {
                tabControl.Template = template;
            }
        }
    }

    /// <summary>
    /// The state of a tab control's template: whether it is loaded and whether its tab strip is laid out.
    /// </summary>
    internal class TabControlFlags
    {
        public bool IsLoaded { get; set; }

        public bool IsTabStripUpdated { get; set; }
    }

    /// <summary>
    /// A tab of a RadTabControl. Like its tab control it may have a template for each side the tab strip stands on;
    /// IsBreak starts a new row of tabs after it.
    /// </summary>
    public class RadTabItem : TabItem, IRadTabItem
    {
        public static readonly DependencyProperty IsBreakProperty =
            DependencyProperty.Register("IsBreak", typeof(bool), typeof(RadTabItem), new PropertyMetadata(false));

        public static readonly DependencyProperty TopTemplateProperty =
            DependencyProperty.Register("TopTemplate", typeof(ControlTemplate), typeof(RadTabItem), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty BottomTemplateProperty =
            DependencyProperty.Register("BottomTemplate", typeof(ControlTemplate), typeof(RadTabItem), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty LeftTemplateProperty =
            DependencyProperty.Register("LeftTemplate", typeof(ControlTemplate), typeof(RadTabItem), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public static readonly DependencyProperty RightTemplateProperty =
            DependencyProperty.Register("RightTemplate", typeof(ControlTemplate), typeof(RadTabItem), new PropertyMetadata(null, OnPlacementTemplateChanged));

        public virtual bool IsBreak
        {
            get { return (bool)this.GetValue(IsBreakProperty); }
            set { this.SetValue(IsBreakProperty, value); }
        }

        public virtual ControlTemplate TopTemplate
        {
            get { return (ControlTemplate)this.GetValue(TopTemplateProperty); }
            set { this.SetValue(TopTemplateProperty, value); }
        }

        public virtual ControlTemplate BottomTemplate
        {
            get { return (ControlTemplate)this.GetValue(BottomTemplateProperty); }
            set { this.SetValue(BottomTemplateProperty, value); }
        }

        public virtual ControlTemplate LeftTemplate
        {
            get { return (ControlTemplate)this.GetValue(LeftTemplateProperty); }
            set { this.SetValue(LeftTemplateProperty, value); }
        }

        public virtual ControlTemplate RightTemplate
        {
            get { return (ControlTemplate)this.GetValue(RightTemplateProperty); }
            set { this.SetValue(RightTemplateProperty, value); }
        }

        protected internal virtual void ChangeVisualState(bool useTransitions)
        {
            VisualStateManager.GoToState(this, this.IsEnabled ? "Normal" : "Disabled", useTransitions);
            VisualStateManager.GoToState(this, this.IsSelected ? "Selected" : "Unselected", useTransitions);
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            this.ChangeVisualState(true);
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            this.ChangeVisualState(true);
        }

        private static void OnPlacementTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTabItem item = (RadTabItem)d;
            System.Windows.Controls.TabControl owner = ItemsControl.ItemsControlFromItemContainer(item) as System.Windows.Controls.TabControl;
            Dock placement = owner != null ? owner.TabStripPlacement : Dock.Top;
            ControlTemplate template = placement == Dock.Bottom ? item.BottomTemplate : placement == Dock.Left ? item.LeftTemplate : placement == Dock.Right ? item.RightTemplate : item.TopTemplate;
            if (template != null)
            {
                item.Template = template;
            }
        }
    }
}
