/*
 * Hosts the radial menu in a popup when it serves as a context menu for a target element. Attach
 * detaches whichever menu was opened last, builds the popup and a transparent Canvas overlay on
 * first use, adds the menu to the overlay and opens the popup at the owner. Detach reverses this.
 * The shared popup and overlay fields are created lazily, so the sizing and offset helpers depend
 * on Attach having run. DisplayOverlay and HideOverlay add and remove the handler that closes the
 * menu on a click outside it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.RadialMenu;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls
{
    public partial class RadRadialMenu
    {
        /// <summary>
        /// Created on first use and then reused; its Child is the overlay, so everything shown in
        /// the popup lives inside the overlay.
        /// </summary>
        private Popup popup;
        /// <summary>
        /// Canvas that hosts the menu inside the popup, sized to the diameter of the navigate ring.
        /// </summary>
        private Panel overlay;

        /// <summary>
        /// Needs a measured menu, because both steps read the navigate ring's outer radius;
        /// SetPopupOffsets also reads popup.Placement, so Attach must have run first.
        /// </summary>
        internal void PrepareOverlayAndPopup()
        {
            this.SetOverlaySize();
            this.SetPopupOffsets();
        }

        internal void DisplayOverlay()
        {
            if (this.popup == null)
            {
                this.popup = new Popup();
                this.popup.AllowsTransparency = true;
                this.popup.Child = this.overlay;
            }

            // Subscribed on every open and removed in HideOverlay, so calls should alternate or
            // the handler would run more than once per click.
            this.overlay.MouseLeftButtonDown += this.OnOverlayMouseLeftButtonDown;
        }

        internal void HideOverlay()
        {
            if (this.overlay != null)
            {
                // Dropping the transparent brush leaves the Canvas with no background, so its
                // empty area stops taking mouse input.
                this.overlay.ClearValue(Panel.BackgroundProperty);
                this.overlay.MouseLeftButtonDown -= this.OnOverlayMouseLeftButtonDown;
            }
        }

        /// <summary>
        /// Opening happens right after positioning; overlay size and offsets are applied separately
        /// through PrepareOverlayAndPopup once the menu is measured.
        /// </summary>
        internal void Attach(FrameworkElement owner)
        {
            this.PreparePopup(owner);
            this.popup.IsOpen = true;
        }

        /// <summary>
        /// Closing the popup, clearing TargetElement (which unhooks the Unloaded handler) and
        /// removing the menu from the overlay lets the next Attach add it again.
        /// </summary>
        internal void Detach()
        {
            if (this.popup != null)
            {
                this.popup.IsOpen = false;
            }

            this.TargetElement = null;
            if (this.overlay != null)
            {
                this.overlay.Children.Remove(this);
            }
        }

        /// <summary>
        /// For mouse placements the top-left corner is shifted up and left by the radius so the
        /// menu centre sits at the pointer plus the offsets; for example, radius 100 with offsets
        /// (30, 40) gives (-70, -60). The four listed absolute and relative modes use the offsets
        /// unchanged, and any other mode keeps the zeros set by SetPopupPosition.
        /// </summary>
        private void SetPopupOffsets()
        {
            double menuRadius = this.Model.NavigateRing.Layer.Model.OuterRadius;

            Point pointInTopLeft = new Point(this.PopupHorizontalOffset - menuRadius, this.PopupVerticalOffset - menuRadius);

            switch (this.popup.Placement)
            {
                case PlacementMode.Mouse:
                case PlacementMode.MousePoint:
                    this.popup.HorizontalOffset = pointInTopLeft.X;
                    this.popup.VerticalOffset = pointInTopLeft.Y;
                    break;
                case PlacementMode.Absolute:
                case PlacementMode.Relative:
                case PlacementMode.AbsolutePoint:
                case PlacementMode.RelativePoint:
                    this.popup.HorizontalOffset = PopupHorizontalOffset;
                    this.popup.VerticalOffset = PopupVerticalOffset;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Makes the overlay a square of side twice the outer radius, so radius 120 gives 240×240.
        /// Nothing happens before PreparePopup has created the overlay.
        /// </summary>
        private void SetOverlaySize()
        {
            if (this.overlay != null)
            {
                double menuRadius = this.Model.NavigateRing.Layer.Model.OuterRadius;

                Size newSize = new Size(menuRadius * 2, menuRadius * 2);

                this.overlay.Width = newSize.Width;
                this.overlay.Height = newSize.Height;
            }
        }

        private void PreparePopup(FrameworkElement owner)
        {
            // Another menu still open elsewhere is detached first; when it belongs to another
            // thread, the call is marshalled through that menu's Dispatcher.
            if (RadRadialMenu.LastOpenedMenu != null && RadRadialMenu.LastOpenedMenu.IsAlive && RadRadialMenu.LastOpenedMenu.Target != this)
            {
                var menuToDetach = RadRadialMenu.LastOpenedMenu.Target as RadRadialMenu;
                if (menuToDetach.CheckAccess())
                {
                    menuToDetach.Detach();
                }
                else
                {
                    menuToDetach.Dispatcher.BeginInvoke(new Action(() => menuToDetach.Detach()));
                }
            }

            // The reference is replaced only when it points at a different menu, so reopening the
            // same menu keeps it.
            if (RadRadialMenu.LastOpenedMenu == null || (RadRadialMenu.LastOpenedMenu != null && RadRadialMenu.LastOpenedMenu.Target != this))
            {
                RadRadialMenu.LastOpenedMenu = new WeakReference(this);
            }

            if (this.popup == null)
            {
                this.popup = new Popup();
                this.overlay = new Canvas();
                this.overlay.SetValue(AutomationProperties.AutomationIdProperty, "OverlayPanel");

                // A transparent background, unlike a null one, makes the whole overlay catch
                // clicks, and OnOverlayMouseLeftButtonDown relies on that to close the menu.
                var backgroundBrush = new SolidColorBrush(Colors.Transparent);
                this.overlay.Background = backgroundBrush;
                this.popup.Child = this.overlay;
            }

            this.SetPopupPosition(owner);

            // Guards against a second Attach without a Detach, because Panel.Children does not
            // accept the same element twice.
            if (!this.overlay.Children.Contains(this))
            {
                this.overlay.Children.Add(this);
            }
        }

        /// <summary>
        /// Offsets are reset to zero here, and SetPopupOffsets later replaces them for mouse,
        /// absolute and relative placements.
        /// </summary>
        private void SetPopupPosition(FrameworkElement owner)
        {
            this.popup.AllowsTransparency = true;
            this.popup.PlacementTarget = owner;
            this.popup.Placement = this.PopupPlacement;
            this.popup.VerticalOffset = 0;
            this.popup.HorizontalOffset = 0;
        }

        private void OnOverlayMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closes only when the point hits no menu part and no animation action is running, so
            // clicks on segments or clicks during a transition are ignored.
            if (!this.HitTestService.HitTest(e.GetPosition(this)).Any())
            {
                if (!Telerik.Windows.Controls.RadialMenu.ActionService.Instance.ActionInProgress)
                {
                    this.IsOpen = false;
                    this.HideOverlay();
                }
            }
        }
    }
}
