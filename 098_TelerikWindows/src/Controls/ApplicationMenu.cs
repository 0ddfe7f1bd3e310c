/*
 * An items control that shows its item containers in a left pane and opens each drop-down or split
 * button's popup over a right pane from the template. PrepareContainerForItemOverride attaches the
 * opening, opened and mouse-enter handlers, and ClearContainerForItemOverride detaches them. The
 * opening handlers go through ReplaceLastPopupOwner, which closes the previously opened button
 * before it records the new one. The right pane copies the left pane's height, and the ribbon's
 * application button popup is clipped against this menu's size. Escape closes the whole menu, and
 * an unhandled left click closes the inner popups.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A navigation menu which displays application-wide options and commands.
    /// </summary>
    [Themable]
    [TelerikToolboxCategory("Navigation")]
    public class ApplicationMenu : ItemsControl, IThemable
    {
        #region Fields

        /// <summary>
        /// Identifies the Content dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentProperty;

        /// <summary>
        /// Identifies the FooterContent dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterContentProperty;

        /// <summary>
        /// Identifies the RightPaneVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty RightPaneVisibilityProperty;

        /// <summary>
        /// Template part "RightPane": the placement target for container popups and the source of
        /// their size; null when the template has no such Border.
        /// </summary>
        private Border rightPaneElement;
        /// <summary>
        /// Template part "LeftPane"; its SizeChanged drives the right pane's height.
        /// </summary>
        private Border leftPaneElement;
        /// <summary>
        /// The popup host whose drop-down opened last; it is closed when the mouse enters a
        /// container that is not itself a popup host.
        /// </summary>
        private IPopupHost openPopupWrapper;

        #endregion

        #region Constructors

        /// <summary>
        /// All three properties are registered without metadata, so they take the type default:
        /// null for Content and FooterContent, and Visible for RightPaneVisibility.
        /// </summary>
        static ApplicationMenu()
        {
            ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ApplicationMenu), null);
            FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(object), typeof(ApplicationMenu), null);
            RightPaneVisibilityProperty = DependencyProperty.Register("RightPaneVisibility", typeof(Visibility), typeof(ApplicationMenu), null);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ApplicationMenu), new FrameworkPropertyMetadata(typeof(ApplicationMenu)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationMenu"/> class.
        /// </summary>
        public ApplicationMenu()
        {
            TelerikLicense.Verify(this);
            // The clip depends on ActualWidth and ActualHeight, so it is rebuilt on every resize.
            this.SizeChanged += (_, __) => this.UpdatePopupClipping();
            // handledEventsToo is false, so a KeyDown that a child already handled never reaches
            // OnKeyDown.
            this.AddHandler(KeyDownEvent, new KeyEventHandler(this.OnKeyDown), false);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content for the application menu.
        /// </summary>
        public object Content
        {
            get
            {
                return this.GetValue(ApplicationMenu.ContentProperty);
            }
            set
            {
                this.SetValue(ApplicationMenu.ContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the content for the application menu's footer.
        /// </summary>
        public object FooterContent
        {
            get
            {
                return this.GetValue(ApplicationMenu.FooterContentProperty);
            }
            set
            {
                this.SetValue(ApplicationMenu.FooterContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets if the right pane should be visible.
        /// </summary>
        public Visibility RightPaneVisibility
        {
            get
            {
                return (Visibility)this.GetValue(ApplicationMenu.RightPaneVisibilityProperty);
            }
            set
            {
                this.SetValue(ApplicationMenu.RightPaneVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Set from outside; while it is null, clipping and Escape handling do nothing.
        /// </summary>
        internal RadRibbonView Ribbon { get; set; }

        /// <summary>
        /// The container that last raised DropDownOpening, or null after HideInternalPopups.
        /// </summary>
        private UIElement LastPopupOwner { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Called when the control's template is set (or changed).
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Detaches from the old left pane first, so reapplying the template leaves no handler
            // on a discarded Border.
            if (this.leftPaneElement != null)
            {
                this.leftPaneElement.SizeChanged -= this.LeftPaneElement_SizeChanged;
            }

            this.rightPaneElement = this.GetChildByName("RightPane") as Border;
            if (this.rightPaneElement != null)
            {
                // The right pane keeps a height of 1 until the left pane's first SizeChanged
                // copies the left pane's height into it.
                this.rightPaneElement.Height = 1;
            }

            this.leftPaneElement = this.GetChildByName("LeftPane") as Border;

            if (this.leftPaneElement != null)
            {
                this.leftPaneElement.SizeChanged += this.LeftPaneElement_SizeChanged;
            }

            // The template parts may have changed, so the clip is recomputed right away instead of
            // waiting for a resize.
            this.UpdatePopupClipping();
        }

        /// <summary>
        /// Hides all popups hosted by <see cref="ApplicationMenu"/>.
        /// </summary>
        public void HideInternalPopups()
        {
            // Passing null closes the previously recorded owner (subject to KeepOpen) and clears
            // the record.
            this.ReplaceLastPopupOwner(null);
        }

        /// <summary>
        /// Resets the Theme of this instance of <see cref="ApplicationMenu"/>.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(ApplicationMenu));
        }

        /// <summary>
        /// Raises the <see cref="FrameworkElement.Initialized"/> event. 
        /// This method is invoked whenever <see cref="FrameworkElement.IsInitialized"/> is set to <c>true</c> internally. 
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(ApplicationMenu));
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="UIElement.MouseLeftButtonDown"/> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event. 
        /// </summary>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> that contains the event data. This event data reports details about the mouse button that was pressed and the handled state.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Only clicks that no child handled close the popups, so a click inside an open
            // container leaves them alone.
            if (!e.Handled)
            {
                this.HideInternalPopups();
            }
        }

        /// <summary>
        /// Prepares the specified element to display the specified item.
        /// </summary>
        /// <param name="element">The element that is used to display the specified item.</param>
        /// <param name="item">The specified item to display.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // The container style is applied before the type-specific settings below, which then
            // set their values on top of it.
            CustomContainerStyleSelector.SetContainerStyle(this, item, element);

            RadMenuItem menuItem = element as RadMenuItem;
            if (menuItem != null)
            {
                menuItem.Padding = new Thickness(25);
            }

            RadDropDownButton dropDownButton = element as RadDropDownButton;
            if (dropDownButton != null)
            {
                // Each subscription here is removed in ClearContainerForItemOverride, so a reused
                // container does not raise its handlers twice.
                dropDownButton.DropDownOpening += this.DropDownButton_DropDownOpening;
                dropDownButton.DropDownOpened += this.OnDropDownOpened;
            }

            RadSplitButton splitButton = element as RadSplitButton;
            if (splitButton != null)
            {
                splitButton.DropDownOpening += this.SplitButton_DropDownOpening;
                splitButton.DropDownOpened += this.OnDropDownOpened;
            }

            Control control = element as Control;
            if (control != null)
            {
                control.HorizontalAlignment = HorizontalAlignment.Stretch;
                // Every Control container gets this handler, including popup hosts;
                // Controlelement_MouseEnter ignores the popup hosts.
                control.MouseEnter += Controlelement_MouseEnter;
            }

            StyleManager.SetThemeFromParent(element, this);
        }

        /// <summary>
        /// Undoes the effects of the <see cref="M:System.Windows.Controls.ItemsControl.PrepareContainerForItemOverride(System.Windows.DependencyObject,System.Object)"/> method.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The item.</param>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            // Padding and HorizontalAlignment set during preparation are not reset here; only the
            // event handlers are removed.
            base.ClearContainerForItemOverride(element, item);

            RadDropDownButton dropDownButton = element as RadDropDownButton;
            if (dropDownButton != null)
            {
                dropDownButton.DropDownOpening -= this.DropDownButton_DropDownOpening;
                dropDownButton.DropDownOpened -= this.OnDropDownOpened;
            }

            RadSplitButton splitButton = element as RadSplitButton;
            if (splitButton != null)
            {
                splitButton.DropDownOpening -= this.SplitButton_DropDownOpening;
                splitButton.DropDownOpened -= this.OnDropDownOpened;
            }

            Control control = element as Control;
            if (control != null)
            {
                control.MouseEnter -= Controlelement_MouseEnter;
            }
        }

        private void UpdatePopupClipping()
        {
            if (this.Ribbon != null && this.Ribbon.ApplicationButtonElement != null)
            {
                // GeometryGroup uses the EvenOdd fill rule by default, so the overlap of the two
                // rectangles drops out of the clip. For a 400x300 menu and a 50x40 button, the
                // clip is (0,0,400,300) minus (0,0,50,39), leaving a button-sized corner cut out.
                var clip = new GeometryGroup();
                clip.Children.Add(new RectangleGeometry { Rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight) });
                clip.Children.Add(new RectangleGeometry { Rect = new Rect(0, 0, this.Ribbon.ApplicationButtonElement.ActualWidth, this.Ribbon.ApplicationButtonElement.ActualHeight - 1) });
                this.Ribbon.ApplicationButtonElement.DropDownPopup.Child.Clip = clip;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && this.Ribbon != null)
            {
                // Escape closes the entire application menu through the ribbon, not only an inner
                // popup.
                this.Ribbon.IsApplicationMenuOpen = false;
            }
        }

        private void LeftPaneElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.rightPaneElement != null)
            {
                // The right pane mirrors the left pane's rendered height, so popups sized from the
                // right pane match the height of the item list.
                this.rightPaneElement.Height = this.leftPaneElement.ActualHeight;
            }
        }

        private void DropDownButton_DropDownOpening(object sender, RoutedEventArgs e)
        {
            RadDropDownButton dropDownButton = sender as RadDropDownButton;

            // The previous owner is replaced before this popup is placed, so a different button's
            // popup is closed first.
            this.ReplaceLastPopupOwner(dropDownButton);

            FrameworkElement paneElement = this.rightPaneElement;
            if (paneElement != null)
            {
                // Relative placement at the right pane's origin, together with the sizing below,
                // makes the popup cover exactly the pane's rendered area.
                dropDownButton.SetPopupPlacementTarget(paneElement);
                dropDownButton.SetPopupPlacement(PlacementMode.Relative);
                FrameworkElement popupRoot = dropDownButton.DropDownPopup;
                if (dropDownButton.DropDownPopup != null)
                {
                    // When the popup exists, its Child is sized instead of the Popup itself. If
                    // the Child is not a FrameworkElement, no size is set.
                    popupRoot = dropDownButton.DropDownPopup.Child as FrameworkElement;
                }

                if (popupRoot != null)
                {
                    popupRoot.Width = paneElement.RenderSize.Width;
                    popupRoot.Height = paneElement.RenderSize.Height;
                }
            }
            else
            {
                // Without a right pane, the popup falls back to opening beside the button.
                dropDownButton.SetPopupPlacement(PlacementMode.Right);
            }
        }

        private void OnDropDownOpened(object sender, RoutedEventArgs e)
        {
            this.openPopupWrapper = sender as IPopupHost;
            // Releasing mouse capture lets MouseEnter reach the other containers again, which
            // Controlelement_MouseEnter relies on to close this popup.
            Mouse.Capture(null);
        }

        private void SplitButton_DropDownOpening(object sender, RoutedEventArgs e)
        {
            RadSplitButton splitButton = sender as RadSplitButton;

            // Same flow as DropDownButton_DropDownOpening, except that placement is set through
            // DropDownPlacement and DropDownPopup is read without a null check.
            this.ReplaceLastPopupOwner(splitButton);

            FrameworkElement paneElement = this.rightPaneElement;
            if (paneElement != null)
            {
                splitButton.SetPopupPlacementTarget(paneElement);
                splitButton.DropDownPlacement = PlacementMode.Relative;
                var popupRoot = splitButton.DropDownPopup.Child as FrameworkElement;
                if (popupRoot != null)
                {
                    popupRoot.Width = paneElement.RenderSize.Width;
                    popupRoot.Height = paneElement.RenderSize.Height;
                }
            }
            else
            {
                splitButton.DropDownPlacement = PlacementMode.Right;
            }
        }

        private void Controlelement_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering another popup host keeps the open popup, because that host's own opening
            // goes through ReplaceLastPopupOwner; hovering any other control closes it.
            if (this.openPopupWrapper != null && !(sender is IPopupHost))
            {
                this.openPopupWrapper.Close();
                this.openPopupWrapper = null;
            }
        }

        private void ReplaceLastPopupOwner(UIElement newOwner)
        {
            // Reopening the same owner closes nothing. A drop-down button with KeepOpen stays
            // open, while a split button is always closed.
            if (this.LastPopupOwner != null && this.LastPopupOwner != newOwner)
            {
                RadDropDownButton dropDownButton = this.LastPopupOwner as RadDropDownButton;
                if (dropDownButton != null && !dropDownButton.KeepOpen)
                {
                    dropDownButton.IsOpen = false;
                }
                RadSplitButton splitButton = this.LastPopupOwner as RadSplitButton;
                if (splitButton != null)
                {
                    splitButton.IsOpen = false;
                }
            }
            // The record is updated even when the previous owner was left open, so a button kept
            // open by KeepOpen is no longer tracked after this point.
            this.LastPopupOwner = newOwner;
        }
        #endregion
    }
}
