/*
 * Shows and closes desktop alerts, each inside its own topmost DesktopAlertWindow, stacking them
 * from a corner or edge center of the primary work area. The anchor point is computed once, in the
 * constructor. Each new window's Top is offset by openedAlertsTotalHeight, the running sum of the
 * heights plus spacing of the stacked alerts; the stack grows upward for bottom positions and
 * downward for top positions. When a window closes or is dragged by the user, UpdateAlertsOrder
 * rebuilds that sum from the remaining undragged alerts and animates each one into its new slot.
 * openedAlerts records which alerts belong to this manager; alerts are added after Show and
 * removed in the Closed handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Telerik.Windows;
using Telerik.Windows.Controls.Animation;

namespace Telerik.Windows.Controls {
    
    /// <summary>
    /// Represents the manager for RadDesktopAlert instances.
    /// </summary>
    public class RadDesktopAlertManager
    {
        #region Constants
        
        /// <summary>
        /// Names under which the show and hide animations are registered on each alert window.
        /// </summary>
        private const string ShowAnimationName = "Show";
        private const string HideAnimationName = "Hide";
        
        private const double AnimationMinOpacity = 0.0;
        /// <summary>
        /// A maximum opacity of 0.9 means a fully faded-in alert is still slightly see-through.
        /// </summary>
        private const double AnimationMaxOpacity = 0.9;
        /// <summary>
        /// A SpeedRatio of 0.5 plays the fade at half speed, so it takes twice its nominal
        /// duration.
        /// </summary>
        private const double AnimationSpeedRatio = 0.5;
        #endregion
        
        #region Fields
        
        private AlertScreenPosition screenPosition;
        private Point screenPositionOffset;
        /// <summary>
        /// The absolute anchor point, taken from the work area; it is computed only in the
        /// constructor and not refreshed later.
        /// </summary>
        private Point screenPositionCoordinates;
        
        private double alertsDistance;
        
        private List<RadDesktopAlert> openedAlerts;
        /// <summary>
        /// The vertical space taken by the stacked alerts, each alert's height plus alertsDistance.
        /// A new alert is placed beyond this distance from the anchor.
        /// </summary>
        private double openedAlertsTotalHeight;
        
        /// <summary>
        /// One animation instance is shared by all windows; its From and To are overwritten before
        /// each BeginAnimation call in UpdateAlertsOrder.
        /// </summary>
        private DoubleAnimation alertsReorderAnimation;
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the RadDesktopAlertManager class.
        /// </summary>
        public RadDesktopAlertManager():
            this(AlertScreenPosition.BottomRight)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the RadDesktopAlertManager class.
        /// </summary>
        public RadDesktopAlertManager(AlertScreenPosition screenPosition) :
            this(screenPosition, new Point())
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the RadDesktopAlertManager class.
        /// </summary>
        public RadDesktopAlertManager(AlertScreenPosition screenPosition, Point screenPositionOffset) :
            this(screenPosition, screenPositionOffset, 0)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the RadDesktopAlertManager class.
        /// </summary>
        public RadDesktopAlertManager(AlertScreenPosition screenPosition, double alertsDistance) :
            this(screenPosition, new Point(), alertsDistance)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the RadDesktopAlertManager class.
        /// </summary>
        public RadDesktopAlertManager(AlertScreenPosition screenPosition, Point screenPositionOffset, double alertsDistance)
        {
            this.screenPosition = screenPosition;
            this.screenPositionOffset = screenPositionOffset;
            // This must follow the screenPosition assignment, because GetScreenPositionCoordinates
            // switches on that field.
            this.screenPositionCoordinates = this.GetScreenPositionCoordinates();
            
            this.alertsDistance = alertsDistance;
            
            this.openedAlerts = new List<RadDesktopAlert>();
            
            this.alertsReorderAnimation = new DoubleAnimation();
            // The default reorder duration is 200 ms, which the AlertsReorderAnimationDuration
            // getter reads back as 200.
            this.alertsReorderAnimation.Duration = TimeSpan.FromMilliseconds(200);
            
            this.ShowAnimation = new FadeAnimation()
            {
                Direction = AnimationDirection.In,
                MinOpacity = AnimationMinOpacity,
                MaxOpacity = AnimationMaxOpacity,
                SpeedRatio= AnimationSpeedRatio
            };
            
            this.HideAnimation = new FadeAnimation()
            {
                Direction = AnimationDirection.Out,
                MinOpacity = AnimationMinOpacity,
                MaxOpacity = AnimationMaxOpacity,
                SpeedRatio= AnimationSpeedRatio
            };
        }
        #endregion
        
        #region Properties
        
        /// <summary>
        /// Gets or sets the reorder animation duration.
        /// </summary>
        public int AlertsReorderAnimationDuration
        {
            get
            {
                return (int)this.alertsReorderAnimation.Duration.TimeSpan.TotalMilliseconds;
            }
            set
            {
                // The HasTimeSpan test comes first, so TimeSpan is only read when the Duration
                // actually holds one. The Duration is replaced only when the whole-millisecond
                // value differs.
                if (!this.alertsReorderAnimation.Duration.HasTimeSpan ||
                    (int)this.alertsReorderAnimation.Duration.TimeSpan.TotalMilliseconds != value)
                {
                    this.alertsReorderAnimation.Duration = TimeSpan.FromMilliseconds(value);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the animation that would be used when an alert is shown.
        /// </summary>
        public RadAnimation ShowAnimation
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the animation that would be used when an alert is hidden.
        /// </summary>
        public RadAnimation HideAnimation
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the desktop alerts distance.
        /// </summary>
        public double AlertsDistance
        {
            get
            {
                return this.alertsDistance;
            }
            set
            {
                // Only a real change takes effect; with alerts open, the undragged ones are moved
                // to match the new spacing. For example, two 100-high bottom alerts with a spacing
                // of 10 sit at offsets 0 and 110; with a spacing of 20, the second moves to 120.
                if (this.alertsDistance != value)
                {
                    this.alertsDistance = value;
                    if (this.openedAlerts.Count > 0)
                    {
                        this.UpdateAlertsOrder();
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets the screen position.
        /// </summary>
        public AlertScreenPosition ScreenPosition
        {
            get
            {
                return this.screenPosition;
            }
        }
        
        internal int OpenedAlertsCount
        {
            get
            {
                return this.openedAlerts.Count;
            }
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// If the provided alert is currently shown - no action is taken.
        /// Otherwise the alert is created within a new DesktopAlertWindow and it is shown.
        /// This window is later added to an internal collection so the state of the manager can be restored.
        /// </summary>
        public void ShowAlert(RadDesktopAlert alert, bool useAnimations = true)
        {
            // Do not try to open an alert that is already opened.
            if (this.openedAlerts.Contains(alert))
            {
                // Showing the same alert again does nothing, so no second window is created and
                // its height is not counted twice.
                return;
            }

            // Associate the given manager with the alert.
            alert.Manager = this;

            // The window's Top is computed before the alert is added to the stack. For example,
            // BottomRight with anchor Y 1040, offset 0, and two 100-high alerts with spacing 10
            // (total 220) places a 100-high alert at Top 1040 − 100 − 220 = 720.
            DesktopAlertWindow alertWindow = this.CreateWindowForAlert(alert);

            // Subscribe to both Window.LocationChanged and DesktopAlertWindow.Closed.
            this.SubscribeToWindowEvents(alertWindow);

            // Animations are switched on or off per window, so this call's useAnimations setting
            // applies to this alert's show and later close unless CloseAlert overrides it.
            AnimationManager.SetIsAnimationEnabled(alertWindow, useAnimations);

            alertWindow.Show();

            this.openedAlerts.Add(alert);
            // The declared Height is used here, whereas UpdateAlertsOrder sums ActualHeight when
            // it rebuilds the total.
            this.openedAlertsTotalHeight += alert.Height + this.alertsDistance;
        }

        /// <summary>
        /// Creates a new alert with the given information,
        /// then shows it and associate it with the given manager.
        /// </summary>
        public void ShowAlert(DesktopAlertParameters parameters, bool useAnimations = true)
        {
            // Header and Content are always copied; every other parameter is copied only when it
            // is non-null, so unset values keep the alert's own defaults.
            var alert = new RadDesktopAlert();

            alert.Header = parameters.Header;
            alert.Content = parameters.Content;

            if (parameters.ShowDuration != null)
            {
                alert.ShowDuration = parameters.ShowDuration.Value;
            }

            if (parameters.CanAutoClose != null)
            {
                alert.CanAutoClose = parameters.CanAutoClose.Value;
            }

            if (parameters.Icon != null)
            {
                alert.Icon = parameters.Icon;
            }

            if (parameters.IconMargin != null)
            {
                alert.IconMargin = parameters.IconMargin.Value;
            }

            if (parameters.IconColumnWidth != null)
            {
                alert.IconColumnWidth = parameters.IconColumnWidth.Value;
            }

            if (parameters.CanMove != null)
            {
                alert.CanMove = parameters.CanMove.Value;
            }

            if (parameters.ShowMenuButton != null)
            {
                alert.ShowMenuButton = parameters.ShowMenuButton.Value;
            }

            if (parameters.ShowCloseButton != null)
            {
                alert.ShowCloseButton = parameters.ShowCloseButton.Value;
            }

            if (parameters.Command != null)
            {
                alert.Command = parameters.Command;
            }

            if (parameters.CommandParameter != null)
            {
                alert.CommandParameter = parameters.CommandParameter;
            }

            if (parameters.MenuItemsSource != null)
            {
                alert.MenuItemsSource = parameters.MenuItemsSource;
            }

            if (parameters.MenuItemContainerStyle != null)
            {
                alert.MenuItemContainerStyle = parameters.MenuItemContainerStyle;
            }

            if (parameters.Click != null)
            {
                // The handler starts as null so the lambda can refer to itself and unsubscribe
                // after its first call; parameters.Click therefore runs at most once.
                RadRoutedEventHandler handler = null;

                handler = (s, args) =>
                {
                    parameters.Click(s, args);

                    alert.Click -= handler;
                };

                alert.Click += handler;
            }

            if (parameters.Closed != null)
            {
                // Closed is wired the same way: the caller's callback runs once, then the handler
                // removes itself.
                RadRoutedEventHandler handler = null;

                handler = (s, args) =>
                {
                    parameters.Closed(s, args);

                    alert.Closed -= handler;
                };

                alert.Closed += handler;
            }

            if (parameters.DesktopAlertStyle != null)
            {
                alert.Style = parameters.DesktopAlertStyle;
            }

            // The alert is new, so the already-open check in the other overload never returns
            // early here.
            this.ShowAlert(alert, useAnimations);
        }

        /// <summary>
        /// Looks up the parent DesktopAlertWindow of the provided alert, and closes it.
        /// </summary>
        public void CloseAlert(RadDesktopAlert alert, bool useAnimations = true)
        {
            // Only if the given alert is associated with this manager.
            if (this.openedAlerts.Contains(alert))
            {
                // The window is found by walking up from the alert. Closing it raises Closed, and
                // OnDesktopAlertWindowClosed then removes the alert from openedAlerts and moves
                // the rest.
                var alertWindow = alert.ParentOfType<DesktopAlertWindow>();
                if (alertWindow != null)
                {
                    AnimationManager.SetIsAnimationEnabled(alertWindow, useAnimations);

                    alertWindow.Close();
                }
            }
        }

        /// <summary>
        /// Closes all currently shown RadDesktopAlert instances.
        /// </summary>
        public void CloseAllAlerts(bool useAnimations = true)
        {
            // A snapshot is walked because each close can remove entries from openedAlerts through
            // the Closed handler.
            var alertsToClose = new List<RadDesktopAlert>(this.openedAlerts);
            alertsToClose.ForEach(alert => this.CloseAlert(alert, useAnimations));

            // After all alerts have been closed - reset the total height.
            this.openedAlertsTotalHeight = 0;
        }

        /// <summary>
        /// Determines whether the given alert is currently shown.
        /// </summary>
        /// <returns>True if the provided alert is shown; otherwise, false.</returns>
        public bool ContainsAlert(RadDesktopAlert alert)
        {
            return this.openedAlerts.Contains(alert);
        }

        /// <summary>
        /// Returns all currently opened Alerts.
        /// </summary>
        public IEnumerable<RadDesktopAlert> GetAllAlerts()
        {
            // This returns the live list rather than a copy, so callers see alerts that are added
            // or removed later.
            return this.openedAlerts;
        }

        #endregion
        
        #region Event handlers
        
        /// <summary>
        /// Called after an alert has been closed - removes that alert from the collection of shown alerts
        /// and restores the state of the remaining opened alerts.
        /// </summary>
        private void OnDesktopAlertWindowClosed(object sender, WindowClosedEventArgs e)
        {
            // The sender is the window whose Closed event this manager subscribed to in
            // SubscribeToWindowEvents.
            var alert = (sender as DesktopAlertWindow).Alert;
            if (alert != null && this.ContainsAlert(alert))
            {
                this.openedAlerts.Remove(alert);
            }

            alert.OnClosedInternal();

            // The remaining alerts are moved up to fill the gap. For example, with three 100-high
            // bottom alerts and spacing 10, closing the first moves the other two to offsets 0 and
            // 110.
            this.UpdateAlertsOrder();
        }
        #endregion
        
        #region Helper methods
        
        /// <summary>
        /// Recalculates the total height of all opened alerts that have not been dragged.
        /// Updates the position of all opened alerts that have not been dragged.
        /// </summary>
        private void UpdateAlertsOrder()
        {
            // The total is rebuilt in list order, so each undragged alert's slot depends only on
            // the undragged alerts before it; dragged alerts take up no space in the stack.
            this.openedAlertsTotalHeight = 0;
            
            foreach (var alert in this.openedAlerts)
            {
                var parentWindow = alert.ParentOfType<DesktopAlertWindow>();
                
                // Restore the position of only the alerts that have not been dragged by the user.
                if (!parentWindow.HasBeenDragged)
                {
                    // The new Top comes from the total accumulated so far, which is the same
                    // formula used when the window was first placed.
                    double newTopPos = this.GetAlertWindowTopPosition(alert.ActualHeight);
                    
                    // Move the window so the current order of alerts is restored.
                    if (!double.IsNaN(parentWindow.Top) && parentWindow.Top != newTopPos)
                    {
                        this.alertsReorderAnimation.From = parentWindow.Top;
                        this.alertsReorderAnimation.To = newTopPos;
                        
                        parentWindow.BeginAnimation(WindowBase.TopProperty, this.alertsReorderAnimation);
                    }
                    
                    // Update the total height that the opened alerts have occupied.
                    this.openedAlertsTotalHeight += alert.ActualHeight + this.alertsDistance;
                }
            }
        }
        
        /// <summary>
        /// Creates new DesktopAlertWindow that will contain the provided alert.
        /// </summary>
        private DesktopAlertWindow CreateWindowForAlert(RadDesktopAlert alert)
        {
            var alertWindow = new DesktopAlertWindow();
            
            alertWindow.Content = alert;
            // The window cannot be resized and has a zero resize border, and the caption height is
            // set to Double.MaxValue.
            alertWindow.CaptionHeight = Double.MaxValue;
            alertWindow.ResizeMode = ResizeMode.NoResize;
            alertWindow.ResizeBorder = new Thickness(0);
            alertWindow.IsTopmost = true;
            
            // The window is placed from the alert's declared Height and Width; horizontal
            // placement never depends on the stack.
            alertWindow.Top = this.GetAlertWindowTopPosition(alert.Height);
            alertWindow.Left = this.GetAlertWindowLeftPosition(alert.Width);
            
            // The TwoWay binding keeps the window's CanMove and the alert's CanMove in step
            // whichever side changes.
            alertWindow.SetBinding(DesktopAlertWindow.CanMoveProperty, new Binding("CanMove")
            {
                Source = alert,
                Mode = BindingMode.TwoWay,
            });

            // A null ShowAnimation or HideAnimation simply leaves that animation off the window.
            if (this.ShowAnimation != null)
            {
                alertWindow.AddAnimationToSelector(this.ShowAnimation, ShowAnimationName);
            }
            if (this.HideAnimation != null)
            {
                alertWindow.AddAnimationToSelector(this.HideAnimation, HideAnimationName);
            }

            return alertWindow;
        }
        
        /// <summary>
        /// Subscribe to both the LocationChanged event of the given DesktopAlertWindow,
        /// and the DesktopAlertWindow's own Closed event.
        /// </summary>
        private void SubscribeToWindowEvents(DesktopAlertWindow alertWindow)
        {
            // The handler refers to itself so it can unsubscribe. After the first qualifying move
            // the window stays marked as dragged, and UpdateAlertsOrder no longer moves it.
            EventHandler locationChangedHandler = null;
            locationChangedHandler = (s, args) =>
            {
                var window = s as DesktopAlertWindow;
                // The handler reacts to the first move while the user is dragging a window not yet
                // marked, or to any move reported with LocationChangedFromPeers; other location
                // changes, such as reorder animations, are ignored.
                if ((!window.HasBeenDragged && window.IsDragging) || window.LocationChangedFromPeers)
                {
                    // If the window has been dragged by the user - stop the reordering animation.
                    window.BeginAnimation(WindowBase.TopProperty, null);

                    // Once marked, the window is left out of the stack, so the next reorder lets
                    // the other alerts take over its space.
                    window.HasBeenDragged = true;
                    window.LocationChanged -= locationChangedHandler;

                    this.UpdateAlertsOrder();
                }
            };
            alertWindow.LocationChanged += locationChangedHandler;

            // A method group is used here, so closing any window goes through one shared handler.
            alertWindow.Closed += this.OnDesktopAlertWindowClosed;
        }
        
        private double GetAlertWindowTopPosition(double alertHeight)
        {
            switch (this.screenPosition)
            {
                case AlertScreenPosition.BottomRight:
                case AlertScreenPosition.BottomCenter:
                case AlertScreenPosition.BottomLeft:
                    // Bottom positions stack upward: anchor Y plus offset, minus the alert's own
                    // height, minus the stack. For example, 1040 + 0 − 100 − 110 = 830.
                    return (this.screenPositionCoordinates.Y + this.screenPositionOffset.Y - alertHeight - this.openedAlertsTotalHeight);
                case AlertScreenPosition.TopRight:
                case AlertScreenPosition.TopCenter:
                case AlertScreenPosition.TopLeft:
                    // Top positions stack downward from the anchor, so the alert's own height is
                    // not subtracted.
                    return (this.screenPositionCoordinates.Y + this.screenPositionOffset.Y + this.openedAlertsTotalHeight);
                default:
                    // Unknown positions fall back to Top 0.
                    return 0;
            }
        }
        
        private double GetAlertWindowLeftPosition(double alertWidth)
        {
            switch (this.screenPosition)
            {
                case AlertScreenPosition.BottomRight:
                case AlertScreenPosition.TopRight:
                    // Right positions line the window's right edge up with the anchor. For
                    // example, anchor X 1920, width 300 and offset −10 give 1610.
                    return (this.screenPositionCoordinates.X - alertWidth + this.screenPositionOffset.X);
                case AlertScreenPosition.BottomCenter:
                    // Center positions subtract half the width. For example, anchor X 960 and
                    // width 300 give 810 before the offset.
                    return (this.screenPositionCoordinates.X - alertWidth / 2 + this.screenPositionOffset.X);
                case AlertScreenPosition.BottomLeft:
                case AlertScreenPosition.TopLeft:
                    // Left positions put the window's left edge at the anchor.
                    return (this.screenPositionCoordinates.X + this.screenPositionOffset.X);
                case AlertScreenPosition.TopCenter:
                    return (this.screenPositionCoordinates.X - alertWidth / 2 + this.screenPositionOffset.X);
                default:
                    return 0;
            }
        }
        
        private Point GetScreenPositionCoordinates()
        {
            // SystemParameters.WorkArea is the primary display's work area, which leaves out the
            // taskbar.
            var workArea = SystemParameters.WorkArea;
            
            switch (this.screenPosition)
            {
                case AlertScreenPosition.BottomRight:
                    return workArea.BottomRight;
                case AlertScreenPosition.BottomCenter:
                    var bottomRight = workArea.BottomRight;
                    // The center X is half of the distance from the left edge to the right edge.
                    // For example, a work area from 0 to 1920 gives 960, with Y at the bottom of
                    // the area.
                    return new Point((bottomRight.X - workArea.BottomLeft.X) / 2, workArea.Bottom);
                case AlertScreenPosition.BottomLeft:
                    return workArea.BottomLeft;
                case AlertScreenPosition.TopRight:
                    return workArea.TopRight;
                case AlertScreenPosition.TopCenter:
                    var topRight = workArea.TopRight;
                    // The top-center anchor uses the same half-width X, with Y at the top of the
                    // area.
                    return new Point((topRight.X - workArea.TopLeft.X) / 2, workArea.Top);
                case AlertScreenPosition.TopLeft:
                    return workArea.TopLeft;
                default:
                    // Unknown positions fall back to the bottom-right corner.
                    return workArea.BottomRight;
            }
        }
        #endregion
    }
}
