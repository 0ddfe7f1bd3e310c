/*
 * Keeps a WPF 3D chart camera orbiting the centre of the plot area, using a distance and two
 * angles that mouse drags, the mouse wheel, touch swipes and pinches all feed into. Each input
 * handler writes the public dependency properties, whose change callbacks copy the new value into
 * a private field and call ScheduleUpdateCamera. That call queues one dispatcher callback, which
 * rebuilds the camera's position, look direction, up direction and field of view or width from the
 * fields. It then moves every light that allows rotation so the light follows the camera. Camera
 * work only starts once both a chart and a render surface have been supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using Telerik.Charting;
using Telerik.Windows;
using Telerik.Windows.Input.Touch;
using TouchEventArgs = System.Windows.Input.TouchEventArgs;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Manages the camera of the <see cref="RadCartesianChart3D"/> control.
    /// </summary>
    public class Chart3DCameraBehavior : Chart3DBehavior
    {
        /// <summary>
        /// Default distance from the orbit centre to the camera, in scene units. Neither the wheel
        /// nor a pinch moves the distance outside the MinDistance to MaxDistance range of 400 to
        /// 4000.
        /// </summary>
        private const double DefaultDistance = 2500;
        private const double DefaultMinDistance = 400;
        private const double DefaultMaxDistance = 4000;
        /// <summary>
        /// FirstAngle is the angle around the up axis, in degrees. SecondAngle is measured down
        /// from the up axis, so the default of 70 puts the camera 20 degrees above the horizontal
        /// plane.
        /// </summary>
        private const double DefaultFirstAngle = 210;
        private const double DefaultSecondAngle = 70;
        /// <summary>
        /// Limits for SecondAngle during rotation. With 20 to 130, a drag cannot reach straight
        /// above the plot and can go up to 40 degrees below the horizontal.
        /// </summary>
        private const double DefaultMinSecondAngle = 20;
        private const double DefaultMaxSecondAngle = 130;
        /// <summary>
        /// Field of view in degrees, used only by a PerspectiveCamera. The mouse wheel keeps it
        /// between 30 and 100.
        /// </summary>
        private const double DefaultFieldOfView = 45;
        /// <summary>
        /// Each wheel event multiplies or divides the distance or field of view by this factor.
        /// Only the sign of the wheel delta is used, not its size.
        /// </summary>
        private const double ZoomFactor = 1.1;

        /// <summary>
        /// Each dependency property below has a change callback that mirrors the new value into a
        /// private field and then schedules a camera update. The CLR getters read those fields, not
        /// GetValue.
        /// </summary>
        public static readonly DependencyProperty DistanceProperty =
            DependencyProperty.Register("Distance", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultDistance, DistanceChanged));
        public static readonly DependencyProperty MinDistanceProperty =
            DependencyProperty.Register("MinDistance", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultMinDistance, MinDistanceChanged));
        public static readonly DependencyProperty MaxDistanceProperty =
            DependencyProperty.Register("MaxDistance", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultMaxDistance, MaxDistanceChanged));
        public static readonly DependencyProperty FirstAngleProperty =
            DependencyProperty.Register("FirstAngle", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultFirstAngle, FirstAngleChanged));
        public static readonly DependencyProperty SecondAngleProperty =
            DependencyProperty.Register("SecondAngle", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultSecondAngle, SecondAngleChanged));
        public static readonly DependencyProperty MinSecondAngleProperty =
            DependencyProperty.Register("MinSecondAngle", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultMinSecondAngle, MinSecondAngleChanged));
        public static readonly DependencyProperty MaxSecondAngleProperty =
            DependencyProperty.Register("MaxSecondAngle", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultMaxSecondAngle, MaxSecondAngleChanged));
        public static readonly DependencyProperty FieldOfViewProperty =
            DependencyProperty.Register("FieldOfView", typeof(double), typeof(Chart3DCameraBehavior), new PropertyMetadata(DefaultFieldOfView, FieldOfViewChanged));
        /// <summary>
        /// Attached to lights, not to the behavior. It defaults to true, so every light follows the
        /// camera unless it is set to false on that light.
        /// </summary>
        public static readonly DependencyProperty IsRotationEnabledProperty =
            DependencyProperty.RegisterAttached("IsRotationEnabled", typeof(bool), typeof(Chart3DCameraBehavior), new PropertyMetadata(true));
        /// <summary>
        /// Shared by all instances. These Shift keys are used only while FieldOfViewModifierKeys is
        /// empty.
        /// </summary>
        private static List<Key> defaultFieldOfViewModifierKeys = new List<Key>
                                                                      {
                                                                          Key.LeftShift,
                                                                          Key.RightShift
                                                                      };

        /// <summary>
        /// When this list is empty, the left mouse button starts a rotation. Otherwise one of its
        /// combinations must be pressed.
        /// </summary>
        private List<ChartKeyCombination> dragToRotateKeyCombinations;
        private List<Key> fieldOfViewModifierKeys;
        /// <summary>
        /// Field mirrors of the dependency properties. The change callbacks write them, and all
        /// camera math reads them, so they always hold the last value that went through SetValue.
        /// </summary>
        private double distance = DefaultDistance;
        private double minDistance = DefaultMinDistance;
        private double maxDistance = DefaultMaxDistance;
        /// <summary>
        /// A plain field with no dependency property behind it. It selects which scene axis the
        /// computed spherical coordinates treat as vertical.
        /// </summary>
        private Axis3DType upDirection = Axis3DType.Z;
        private double firstAngle = DefaultFirstAngle;
        private double secondAngle = DefaultSecondAngle;
        private double minSecondAngle = DefaultMinSecondAngle;
        private double maxSecondAngle = DefaultMaxSecondAngle;
        private double fieldOfView = DefaultFieldOfView;
        /// <summary>
        /// Drag length in pixels that turns the camera a full 360 degrees. A 250-pixel horizontal
        /// drag therefore turns FirstAngle by 90 degrees.
        /// </summary>
        private double circumference = 1000;
        /// <summary>
        /// Change in finger separation, in pixels, that adds 1 to the pinch zoom factor. See
        /// CalculateZoomFactor.
        /// </summary>
        private double zoomDelta = 300;
        /// <summary>
        /// True between the start of a mouse rotation or swipe and its end. Mouse rotations end
        /// when capture is lost, and swipes end in OnSwipeFinished.
        /// </summary>
        private bool isRotating;
        /// <summary>
        /// Pointer position and both angles captured when a rotation starts. Every move is measured
        /// from this snapshot, not from the previous move, so accumulated rounding does not drift
        /// the view.
        /// </summary>
        private Point mouseDownPosition;
        private double mouseDownFirstAngle;
        private double mouseDownSecondAngle;
        /// <summary>
        /// Set while a dispatcher callback is pending. Several property changes in one pass, such
        /// as both angles during a drag, then produce a single camera rebuild.
        /// </summary>
        private bool isUpdateCameraScheduled;
        /// <summary>
        /// Camera distance and finger separation recorded at the start of a pinch. Each pinch step
        /// scales from these, not from the previous step.
        /// </summary>
        private double pinchStartDistance;
        private double pinchStartBetweenFingersDistance;

        /// <summary>
        /// Initializes a new instance of the <see cref="Chart3DCameraBehavior"/> class.
        /// </summary>
        public Chart3DCameraBehavior()
        {
            this.dragToRotateKeyCombinations = new List<ChartKeyCombination>();
            this.fieldOfViewModifierKeys = new List<Key>();
        }

        /// <summary>
        /// Gets or sets the distance between the camera (the eye of an observer) and the POV of the scene.
        /// </summary>
        public double Distance
        {
            // Returns the mirrored field. The field changes only after SetValue has run the change
            // callback.
            get
            {
                return this.distance;
            }

            set
            {
                // No clamping happens here, so a value outside MinDistance and MaxDistance is kept
                // as given. The wheel, pinch, and min or max changes do coerce the value.
                this.SetValue(Chart3DCameraBehavior.DistanceProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the minimum distance between the camera (the eye of an observer) and the POV of the scene.
        /// </summary>
        public double MinDistance
        {
            get
            {
                return this.minDistance;
            }

            set
            {
                this.SetValue(Chart3DCameraBehavior.MinDistanceProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the maximum distance between the camera (the eye of an observer) and the POV of the scene.
        /// </summary>
        public double MaxDistance
        {
            get
            {
                return this.maxDistance;
            }

            set
            {
                this.SetValue(Chart3DCameraBehavior.MaxDistanceProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the first angle of the spherical coordinates of the observer.
        /// </summary>
        public double FirstAngle
        {
            get
            {
                return this.firstAngle;
            }

            set
            {
                this.SetValue(Chart3DCameraBehavior.FirstAngleProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the second angle of the spherical coordinates of the observer.
        /// </summary>
        public double SecondAngle
        {
            get
            {
                return this.secondAngle;
            }

            set
            {
                // Like Distance, a direct assignment is not coerced. Only rotation and changes to
                // MinSecondAngle or MaxSecondAngle coerce the value into the limits.
                this.SetValue(Chart3DCameraBehavior.SecondAngleProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the minimum value of the second angle of the spherical coordinates of the observer.
        /// </summary>
        public double MinSecondAngle
        {
            get
            {
                return this.minSecondAngle;
            }

            set
            {
                this.SetValue(Chart3DCameraBehavior.MinSecondAngleProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the maximum value of the second angle of the spherical coordinates of the observer.
        /// </summary>
        public double MaxSecondAngle
        {
            get
            {
                return this.maxSecondAngle;
            }

            set
            {
                this.SetValue(Chart3DCameraBehavior.MaxSecondAngleProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the horizontal angular expansion of the observer.
        /// </summary>
        public double FieldOfView
        {
            get
            {
                return this.fieldOfView;
            }

            set
            {
                this.SetValue(Chart3DCameraBehavior.FieldOfViewProperty, value);
            }
        }
        /// <summary>
        /// Gets the collection <see cref="ChartKeyCombination"/> objects that determine when the POV should start being rotated.
        /// </summary>
        public List<ChartKeyCombination> DragToRotateKeyCombinations
        {
            get
            {
                return this.dragToRotateKeyCombinations;
            }
        }
        /// <summary>
        /// Gets the collection of <see cref="Key"/> objects that determines which keys should be pressed in order to change the <see cref="FieldOfView"/> property instead of the <see cref="Distance"/> property with the mouse wheel.
        /// </summary>
        public List<Key> FieldOfViewModifierKeys
        {
            get
            {
                return this.fieldOfViewModifierKeys;
            }
        }
        /// <summary>
        /// Gets or sets the axis that should be used as an UpDirection of the observer.
        /// </summary>
        public Axis3DType UpDirection
        {
            get
            {
                return this.upDirection;
            }

            set
            {
                // The equality check avoids scheduling a camera rebuild when the same axis is
                // assigned again.
                if (this.upDirection != value)
                {
                    this.upDirection = value;
                    this.ScheduleUpdateCamera();
                }
            }
        }

        /// <summary>
        /// Returns the value of the IsRotationEnabled attached property.
        /// </summary>
        /// <param name="obj">The element to check and retrieve the IsRotationEnabled attached property from.</param>
        /// <returns>True if rotation is enabled and false otherwise.</returns>
        public static bool GetIsRotationEnabled(DependencyObject obj)
        {
            // Called with each light in UpdateLight. A light that never had this property set
            // returns the default of true.
            return (bool)obj.GetValue(Chart3DCameraBehavior.IsRotationEnabledProperty);
        }

        /// <summary>
        /// Sets the value of the IsRotationEnabled attached property.
        /// </summary>
        /// <param name="obj">The element to set the IsRotationEnabled attached property to.</param>
        /// <param name="value">The new value of the property.</param>
        public static void SetIsRotationEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(Chart3DCameraBehavior.IsRotationEnabledProperty, value);
        }

        /// <summary>
        /// Moves the property, lights and touch subscriptions from the chart held before the base
        /// call to the one held after it. This keeps the old chart from calling back into this
        /// behavior.
        /// </summary>
        internal override void OnChartChanged(RadCartesianChart3D newChart)
        {
            if (this.chart != null)
            {
                this.chart.PropertyChangedInternal -= this.Chart_PropertyChangedInternal;
                this.chart.Lights.CollectionChanged -= this.Chart_LightsCollectionChanged;
                this.DetachTouchHandlers();
            }

            base.OnChartChanged(newChart);

            if (this.chart != null)
            {
                this.chart.PropertyChangedInternal += this.Chart_PropertyChangedInternal;
                this.chart.Lights.CollectionChanged += this.Chart_LightsCollectionChanged;
                this.AttachTouchHandlers();
                // Applies the current angles and distance to the new chart's camera and lights as
                // soon as it is attached.
                this.ScheduleUpdateCamera();
            }
        }

        /// <summary>
        /// Mouse handlers live on the render surface, not on the chart. They are swapped the same
        /// way as the chart subscriptions.
        /// </summary>
        internal override void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            if (this.renderSurface != null)
            {
                this.renderSurface.MouseDown -= this.RenderSurface_MouseDown;
                this.renderSurface.MouseMove -= this.RenderSurface_MouseMove;
                this.renderSurface.MouseUp -= this.RenderSurface_MouseUp;
                this.renderSurface.LostMouseCapture -= this.RenderSurface_LostMouseCapture;
                this.renderSurface.MouseWheel -= this.RenderSurface_MouseWheel;
            }

            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            if (this.renderSurface != null)
            {
                this.renderSurface.MouseDown += this.RenderSurface_MouseDown;
                this.renderSurface.MouseMove += this.RenderSurface_MouseMove;
                this.renderSurface.MouseUp += this.RenderSurface_MouseUp;
                this.renderSurface.LostMouseCapture += this.RenderSurface_LostMouseCapture;
                this.renderSurface.MouseWheel += this.RenderSurface_MouseWheel;
                // ScheduleUpdateCamera does nothing without a render surface. Property changes
                // made before the surface existed are therefore applied here, from the current
                // fields.
                this.ScheduleUpdateCamera();
            }
        }

        /// <summary>
        /// Each change callback below follows the same pattern: cast the target, store the new
        /// value in the mirror field, and queue a camera update.
        /// </summary>
        private static void DistanceChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.distance = (double)args.NewValue;
            behavior.ScheduleUpdateCamera();
        }

        /// <summary>
        /// Stores the new minimum, then re-coerces Distance through the Distance setter. If the
        /// coerced value differs, DistanceChanged fires and schedules the update. If it is equal,
        /// no camera work is needed, because the minimum itself does not affect the camera.
        /// </summary>
        private static void MinDistanceChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.minDistance = (double)args.NewValue;
            // Example: with Distance 500 and MinDistance raised to 600, Distance becomes 600.
            behavior.Distance = RadMath.Coerce(behavior.distance, behavior.minDistance, behavior.maxDistance);
        }

        private static void MaxDistanceChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.maxDistance = (double)args.NewValue;
            behavior.Distance = RadMath.Coerce(behavior.distance, behavior.minDistance, behavior.maxDistance);
        }

        private static void FirstAngleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.firstAngle = (double)args.NewValue;
            behavior.ScheduleUpdateCamera();
        }

        private static void SecondAngleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.secondAngle = (double)args.NewValue;
            behavior.ScheduleUpdateCamera();
        }

        private static void MinSecondAngleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.minSecondAngle = (double)args.NewValue;
            // Example: with SecondAngle 70 and MinSecondAngle raised to 80, SecondAngle becomes 80
            // and SecondAngleChanged schedules the update.
            behavior.SecondAngle = RadMath.Coerce(behavior.secondAngle, behavior.minSecondAngle, behavior.maxSecondAngle);
        }

        private static void MaxSecondAngleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.maxSecondAngle = (double)args.NewValue;
            behavior.SecondAngle = RadMath.Coerce(behavior.secondAngle, behavior.minSecondAngle, behavior.maxSecondAngle);
        }

        private static void FieldOfViewChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DCameraBehavior behavior = (Chart3DCameraBehavior)target;

            behavior.fieldOfView = (double)args.NewValue;
            behavior.ScheduleUpdateCamera();
        }

        /// <summary>
        /// Maps any angle into the range 0 to less than 360. The C# remainder keeps the sign of the
        /// dividend, so negative results are shifted up: -30 gives 330, and 370 gives 10.
        /// </summary>
        private static double NormalizeAngle(double angle)
        {
            double result = angle % 360;
            if (result < 0)
            {
                result += 360;
            }

            return result;
        }

        /// <summary>
        /// A negative delta returns 1.1 and any other delta returns about 0.909. Zero therefore
        /// counts as the positive direction.
        /// </summary>
        private static double ComputeZoomCoef(int delta)
        {
            double zoomCoef = delta < 0 ? ZoomFactor : 1 / ZoomFactor;
            return zoomCoef;
        }

        /// <summary>
        /// Returns true when every key and every mouse button of at least one combination is
        /// currently down. A combination with no keys and no buttons is satisfied by All on empty
        /// sets. An empty list returns false.
        /// </summary>
        private static bool IsAnyKeyCombinationSatisfied(List<ChartKeyCombination> keyCombinations)
        {
            foreach (ChartKeyCombination keyCombination in keyCombinations)
            {
                // Reads the global Keyboard and Mouse state at call time, not the event's own
                // button.
                if (keyCombination.Keys.All(key => Keyboard.IsKeyDown(key)) &&
                    keyCombination.MouseButtons.All(mouseButton => IsPressed(mouseButton)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsPressed(MouseButton mouseButton)
        {
            MouseButtonState mouseButtonState = ToMouseButtonState(mouseButton);
            return mouseButtonState == MouseButtonState.Pressed;
        }

        /// <summary>
        /// Maps a MouseButton enum value to the matching static Mouse button state. Any value other
        /// than the first four is read as XButton2.
        /// </summary>
        private static MouseButtonState ToMouseButtonState(MouseButton mouseButton)
        {
            switch (mouseButton)
            {
                case MouseButton.Left: return Mouse.LeftButton;
                case MouseButton.Middle: return Mouse.MiddleButton;
                case MouseButton.Right: return Mouse.RightButton;
                case MouseButton.XButton1: return Mouse.XButton1;
                default: return Mouse.XButton2;
            }
        }

        /// <summary>
        /// A new camera needs all its settings applied. The orbit centre is half of PlotAreaSize,
        /// so a size change moves the eye and the look direction.
        /// </summary>
        private void Chart_PropertyChangedInternal(object sender, PropertyChangedInternalEventArgs e)
        {
            if (e.Property == RadCartesianChart3D.CameraProperty || e.Property == RadCartesianChart3D.PlotAreaSizeProperty)
            {
                this.ScheduleUpdateCamera();
            }
        }

        /// <summary>
        /// Added or removed lights are repositioned on the next camera update.
        /// </summary>
        private void Chart_LightsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.ScheduleUpdateCamera();
        }

        /// <summary>
        /// Starts a mouse-driven rotation and marks the event handled so it does not bubble
        /// further.
        /// </summary>
        private void RenderSurface_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse events promoted from touch are ignored, because touch rotation arrives through
            // the TouchManager swipe handlers.
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            // Overwrites isRotating on every press. A press that does not qualify clears the flag
            // even if it was set.
            this.isRotating = this.ShouldStartRotate(this.renderSurface, e);
            if (!this.isRotating)
            {
                return;
            }

            this.OnRotationStarted(e.GetPosition(this.renderSurface));
            e.Handled = true;
        }

        /// <summary>
        /// Shared by the mouse path and the swipe path. Later moves compute angles from this
        /// snapshot.
        /// </summary>
        private void OnRotationStarted(Point position)
        {
            this.mouseDownPosition = position;
            this.mouseDownFirstAngle = this.firstAngle;
            this.mouseDownSecondAngle = this.secondAngle;
        }

        /// <summary>
        /// Without configured combinations, only a left-button press qualifies. With combinations,
        /// the pressed button is not checked, only the global state of each combination.
        /// </summary>
        private bool ShouldStartRotate(Canvas renderSurface, MouseButtonEventArgs e)
        {
            var shouldStartRotate = this.dragToRotateKeyCombinations.Count != 0 ?
                IsAnyKeyCombinationSatisfied(this.dragToRotateKeyCombinations) :
                e.ChangedButton == MouseButton.Left;

            // Capture is requested unless the render surface already holds the mouse. If capture
            // is refused, rotation does not start.
            shouldStartRotate = shouldStartRotate && (Mouse.Captured == renderSurface || renderSurface.CaptureMouse());
            return shouldStartRotate;
        }

        /// <summary>
        /// Rotation continues only while isRotating holds. The mouse is captured, so moves keep
        /// arriving even outside the surface.
        /// </summary>
        private void RenderSurface_MouseMove(object sender, MouseEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            if (this.isRotating)
            {
                this.HandleRotation(e.GetPosition(this.renderSurface));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sets SecondAngle before FirstAngle. Both setters schedule an update, but the pending
        /// flag merges them into one rebuild.
        /// </summary>
        private void HandleRotation(Point position)
        {
            double xDelta = position.X - this.mouseDownPosition.X;
            double yDelta = position.Y - this.mouseDownPosition.Y;

            this.SecondAngle = this.ComputeNewSecondAngle(yDelta);
            this.FirstAngle = this.ComputeNewFirstAngle(xDelta);
        }

        /// <summary>
        /// Horizontal pixels turn the camera around the up axis. Dragging right lowers the angle.
        /// Example: start at 210 and drag 250 pixels right, giving 250/1000*360 = 90 degrees and a
        /// new angle of 120. The result wraps through NormalizeAngle, so turning is unlimited.
        /// </summary>
        private double ComputeNewFirstAngle(double xDelta)
        {
            double dAngle = xDelta / this.circumference * 360;
            double newAngle = this.mouseDownFirstAngle - dAngle;
            newAngle = NormalizeAngle(newAngle);

            return newAngle;
        }

        /// <summary>
        /// Vertical pixels tilt the camera, and dragging down lowers SecondAngle, which raises the
        /// camera. Example: from 70, a 100-pixel drag down subtracts 36, giving 34. A 200-pixel
        /// drag up adds 72, giving 142, which is coerced to the default maximum of 130. Unlike
        /// FirstAngle, this angle is coerced, not wrapped.
        /// </summary>
        private double ComputeNewSecondAngle(double yDelta)
        {
            double dAngle = yDelta / this.circumference * 360;
            double newAngle = this.mouseDownSecondAngle - dAngle;
            newAngle = RadMath.Coerce(newAngle, this.minSecondAngle, this.maxSecondAngle);

            return newAngle;
        }

        /// <summary>
        /// Only the capture is released here. RenderSurface_LostMouseCapture, which fires as a
        /// result, clears isRotating.
        /// </summary>
        private void RenderSurface_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            if (this.isRotating)
            {
                this.renderSurface.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ends a rotation whenever capture goes away. This covers a mouse-up and also capture
        /// taken by another element or window.
        /// </summary>
        private void RenderSurface_LostMouseCapture(object sender, MouseEventArgs e)
        {
            this.isRotating = false;
        }

        /// <summary>
        /// The event is always marked handled, so the wheel never reaches parent elements. With a
        /// modifier key held, the field of view changes. Otherwise, or when the field of view is
        /// already at its limit, the distance changes.
        /// </summary>
        private void RenderSurface_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;

            // The delta is negated for the field of view, so the wheel direction that shortens the
            // distance narrows the view. Example: a delta of 120 gives -120, a factor of 1.1, and
            // a field of view of 45*1.1 = 49.5. A field of view stuck at 100 returns false and
            // falls through to UpdateDistance.
            if (this.ShouldUpdateFieldOfView() && this.UpdateFieldOfView(-e.Delta))
            {
                return;
            }

            this.UpdateDistance(e.Delta);
        }

        /// <summary>
        /// Returns true if any one of the active keys is down.
        /// </summary>
        private bool ShouldUpdateFieldOfView()
        {
            // A non-empty custom list replaces the Shift defaults entirely, rather than adding to
            // them.
            var keys = this.fieldOfViewModifierKeys.Count != 0 ? this.fieldOfViewModifierKeys : defaultFieldOfViewModifierKeys;
            return keys.Any(key => Keyboard.IsKeyDown(key));
        }

        /// <summary>
        /// Returns whether the field of view actually changed. The 30 to 100 bounds are fixed here
        /// and do not depend on any property.
        /// </summary>
        private bool UpdateFieldOfView(int delta)
        {
            double zoomCoef = ComputeZoomCoef(delta);
            double newFieldOfView = this.fieldOfView * zoomCoef;
            newFieldOfView = RadMath.Coerce(newFieldOfView, 30, 100);

            if (this.fieldOfView != newFieldOfView)
            {
                this.FieldOfView = newFieldOfView;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: a delta of 120 gives a factor of about 0.909, so 2500 becomes about 2272.7. A
        /// delta of -120 gives 2750. The result is coerced into the MinDistance to MaxDistance
        /// range before it is assigned.
        /// </summary>
        private void UpdateDistance(int delta)
        {
            double zoomCoef = ComputeZoomCoef(delta);
            double newDistance = this.distance * zoomCoef;
            newDistance = RadMath.Coerce(newDistance, this.minDistance, this.maxDistance);
            this.Distance = newDistance;
        }

        /// <summary>
        /// Queues at most one UpdateCamera callback on the dispatcher. Without a render surface,
        /// nothing is queued, and OnChartRenderSurfaceChanged catches up later.
        /// </summary>
        private void ScheduleUpdateCamera()
        {
            if (this.renderSurface == null || this.isUpdateCameraScheduled)
            {
                return;
            }

            this.isUpdateCameraScheduled = true;

            // Deferring the update lets several property changes in the same pass settle first.
            // The callback then reads the final field values.
            this.Dispatcher.BeginInvoke(new Action(
                () =>
                    {
                        if (this.isUpdateCameraScheduled)
                        {
                            this.UpdateCamera();
                        }
                    }));
        }

        private void UpdateCamera()
        {
            // The flag is cleared first, so any change made after this point schedules a new
            // update.
            this.isUpdateCameraScheduled = false;

            if (this.chart == null)
            {
                return;
            }

            // Only a ProjectionCamera is positioned. Lights are updated for any camera type and
            // recompute the geometry themselves when needed.
            Camera camera = this.chart.Camera;
            this.UpdateProjectionCamera(camera as ProjectionCamera);

            this.UpdateLights();
        }

        /// <summary>
        /// Applies position, look direction and up direction to any ProjectionCamera. It then
        /// applies the field of view or the width, depending on which concrete camera type it is.
        /// Each Ensure method ignores a null argument, so the casts that do not match are harmless.
        /// </summary>
        private void UpdateProjectionCamera(ProjectionCamera projectionCamera)
        {
            if (projectionCamera == null)
            {
                return;
            }

            this.EnsurePositionAndLookDirection(projectionCamera);
            this.EnsureUpDirection(projectionCamera);
            this.EnsureFieldOfView(projectionCamera as PerspectiveCamera);
            this.EnsureWidth(projectionCamera as OrthographicCamera);
        }

        private void EnsurePositionAndLookDirection(ProjectionCamera projectionCamera)
        {
            if (projectionCamera == null)
            {
                return;
            }

            var tuple = this.ComputePositionAndLookDirection();
            projectionCamera.Position = tuple.Position;
            projectionCamera.LookDirection = tuple.LookDirection;
        }

        /// <summary>
        /// Places the eye on a sphere of radius Distance around the centre of the plot area. The
        /// look direction is the vector from the eye back to that centre.
        /// </summary>
        private PositionLookDirectionTuple ComputePositionAndLookDirection()
        {
            Size3D plotAreaSize = this.chart.PlotAreaSize;
            // The orbit centre is the middle of the plot-area box.
            Point3D lookAt = new Point3D(
                plotAreaSize.X / 2,
                plotAreaSize.Y / 2,
                plotAreaSize.Z / 2);

            // compute eye position using spherical coordinates relative to lookAt
            double firstRad = RadMath3D.FromDegreesToRadians(-this.firstAngle);
            double sinFirstRad = Math.Sin(firstRad);
            double cosFirstRad = Math.Cos(firstRad);

            // Measuring SecondAngle from the up axis makes 90 minus it the elevation. Example:
            // firstAngle 210, secondAngle 70 and distance 2500 give an eye offset of about (-2035,
            // 855, 1175) before the axis swap.
            double secondRad = RadMath3D.FromDegreesToRadians(90 - this.secondAngle);
            double sinSecondRad = Math.Sin(secondRad);
            double cosSecondRad = Math.Cos(secondRad);
            Point3D eyePosition = new Point3D(
                cosFirstRad * cosSecondRad * this.distance,
                sinSecondRad * this.distance,
                sinFirstRad * cosSecondRad * this.distance);

            // The formula treats Y as vertical. The swap moves that component onto the chosen up
            // axis. With the default Z, the example becomes (1175, -2035, 855).
            eyePosition = this.TransformCameraPosition(eyePosition);
            eyePosition = new Point3D(
                lookAt.X + eyePosition.X,
                lookAt.Y + eyePosition.Y,
                lookAt.Z + eyePosition.Z);

            // The look direction is not normalized, so its length equals Distance.
            Vector3D lookDirection = lookAt - eyePosition;
            return new PositionLookDirectionTuple(eyePosition, lookDirection);
        }

        /// <summary>
        /// Normally the up vector is the chosen up axis, or its negation when SecondAngle lies past
        /// 180. Within 0.1 degrees of a pole, the camera looks almost along that axis, which would
        /// be parallel to an axis-aligned up vector. A horizontal vector derived from FirstAngle is
        /// used there instead.
        /// </summary>
        private void EnsureUpDirection(ProjectionCamera projectionCamera)
        {
            if (projectionCamera == null)
            {
                return;
            }

            Vector3D upDirection = new Vector3D();
            // SecondAngle is normalized here only to pick the branch. The position math uses the
            // raw value.
            var MyangleZ = NormalizeAngle(this.secondAngle);
            if (MyangleZ <= 180)
            {
                // Near 0 degrees the camera is directly above the centre, and near 180 directly
                // below it. The two cases use opposite headings, offset by 180 degrees.
                if (MyangleZ < 0.1 || MyangleZ > 179.9)
                {
                    var angle = MyangleZ < 0.1 ? this.firstAngle + 180 : this.firstAngle;
                    var newPosZ = RadMath.GetArcPoint(-angle, RadPoint.Empty, 100);
                    upDirection = new Vector3D(newPosZ.X, 0, newPosZ.Y);
                }
                else
                {
                    // For the usual range of 0.1 to 179.9, up points along the up axis before the
                    // axis swap.
                    upDirection = new Vector3D(0, 1, 0);
                }
            }
            else
            {
                // Angles past 180 put the camera beyond the pole, so the image is upright only
                // with a reversed up vector.
                if (MyangleZ < 180.1 || MyangleZ > 359.9)
                {
                    var angle = MyangleZ < 180.1 ? this.firstAngle : this.firstAngle + 180;
                    var newPosZ = RadMath.GetArcPoint(-angle, RadPoint.Empty, 100);
                    upDirection = new Vector3D(newPosZ.X, 0, newPosZ.Y);
                }
                else
                {
                    upDirection = new Vector3D(0, -1, 0);
                }
            }

            // Uses the same axis swap as the position, so up stays consistent with the chosen
            // UpDirection.
            upDirection = this.TransformUpDirection(upDirection);
            projectionCamera.UpDirection = upDirection;
        }

        /// <summary>
        /// Copies the behavior's field of view. The wheel bounds of 30 to 100 are applied only when
        /// the wheel changes the value.
        /// </summary>
        private void EnsureFieldOfView(PerspectiveCamera perspectiveCamera)
        {
            if (perspectiveCamera == null)
            {
                return;
            }

            perspectiveCamera.FieldOfView = this.fieldOfView;
        }

        private void EnsureWidth(OrthographicCamera orthographicCamera)
        {
            if (orthographicCamera == null)
            {
                return;
            }

            // An orthographic view does not shrink with distance, so Distance is used as the view
            // width. The wheel and pinch then zoom this camera too.
            orthographicCamera.Width = this.distance;
        }

        /// <summary>
        /// Runs after the camera has been updated, so lights that read the camera pick up the new
        /// position and direction.
        /// </summary>
        private void UpdateLights()
        {
            var lights = this.chart.ActualLights;
            foreach (var light in lights)
            {
                this.UpdateLight(light);
            }
        }

        private void UpdateLight(Light light)
        {
            // Lights with IsRotationEnabled set to false keep whatever placement they already
            // have.
            if (!GetIsRotationEnabled(light))
            {
                return;
            }

            // DirectionalLight is checked first. PointLight and SpotLight share PointLightBase.
            // Light types that are neither, such as AmbientLight, are left unchanged.
            var directionalLight = light as DirectionalLight;
            if (directionalLight != null)
            {
                this.UpdateDirectionalLight(directionalLight);
                return;
            }

            var pointLightBase = light as PointLightBase;
            if (pointLightBase != null)
            {
                this.UpdatePointLightBase(pointLightBase);
            }
        }

        /// <summary>
        /// Points the light the same way the camera looks, so the visible faces stay lit from the
        /// viewer's side.
        /// </summary>
        private void UpdateDirectionalLight(DirectionalLight light)
        {
            Vector3D lookDirection;

            // Reads the camera that UpdateCamera just set. For a non-projection camera, the same
            // geometry is recomputed from the fields.
            ProjectionCamera projectionCamera = this.chart.Camera as ProjectionCamera;
            if (projectionCamera != null)
            {
                lookDirection = projectionCamera.LookDirection;
            }
            else
            {
                PositionLookDirectionTuple tuple = this.ComputePositionAndLookDirection();
                lookDirection = tuple.LookDirection;
            }

            light.Direction = lookDirection;
        }

        /// <summary>
        /// Places a point light or spot light at the eye. A spot light is also aimed along the look
        /// direction.
        /// </summary>
        private void UpdatePointLightBase(PointLightBase light)
        {
            Point3D position;
            Vector3D lookDirection;

            ProjectionCamera projectionCamera = this.chart.Camera as ProjectionCamera;
            if (projectionCamera != null)
            {
                position = projectionCamera.Position;
                lookDirection = projectionCamera.LookDirection;
            }
            else
            {
                PositionLookDirectionTuple tuple = this.ComputePositionAndLookDirection();
                position = tuple.Position;
                lookDirection = tuple.LookDirection;
            }

            // The position is set for every PointLightBase. The direction is added only when the
            // light is a SpotLight.
            light.Position = position;

            SpotLight spotLight = light as SpotLight;
            if (spotLight != null)
            {
                spotLight.Direction = lookDirection;
            }
        }

        /// <summary>
        /// Rotates the components so the vertical component produced by the spherical formula lands
        /// on the chosen up axis. For X, the input Y becomes X. For Y, the input is unchanged. For
        /// Z, and any other value, the input Y becomes Z.
        /// </summary>
        private Point3D TransformCameraPosition(Point3D position)
        {
            switch (this.upDirection)
            {
                case Axis3DType.X:
                    return new Point3D(position.Y, position.Z, position.X);

                case Axis3DType.Y:
                    return position;

                default:
                    return new Point3D(position.Z, position.X, position.Y);
            }
        }

        /// <summary>
        /// Applies the same component rotation as TransformCameraPosition, but to a vector.
        /// </summary>
        private Vector3D TransformUpDirection(Vector3D vector)
        {
            switch (this.upDirection)
            {
                case Axis3DType.X:
                    return new Vector3D(vector.Y, vector.Z, vector.X);

                case Axis3DType.Y:
                    return vector;

                default:
                    return new Vector3D(vector.Z, vector.X, vector.Y);
            }
        }

        /// <summary>
        /// Touch gestures are routed through TouchManager on the chart itself, not on the render
        /// surface. The false argument is passed to every registration in the same way.
        /// </summary>
        private void AttachTouchHandlers()
        {
            TouchManager.AddSwipeStartedEventHandler(this.chart, this.OnSwipeStarted, false);
            TouchManager.AddSwipeEventHandler(this.chart, this.OnSwipe, false);
            TouchManager.AddSwipeFinishedEventHandler(this.chart, this.OnSwipeFinished, false);
            TouchManager.AddSwipeInertiaStartedEventHandler(this.chart, this.OnSwipeInertiaStarted, false);
            TouchManager.AddSwipeInertiaEventHandler(this.chart, this.OnSwipeInertia, false);
            TouchManager.AddSwipeInertiaFinishedEventHandler(this.chart, this.OnSwipeInertiaFinished, false);

            TouchManager.AddPinchStartedEventHandler(this.chart, this.OnPinchStarted, false);
            TouchManager.AddPinchEventHandler(this.chart, this.OnPinch, false);
            TouchManager.AddPinchFinishedEventHandler(this.chart, this.OnPinchFinished, false);
        }

        /// <summary>
        /// Must remove the same delegates added in AttachTouchHandlers. OnChartChanged calls it
        /// while the previous chart is still held.
        /// </summary>
        private void DetachTouchHandlers()
        {
            TouchManager.RemoveSwipeStartedEventHandler(this.chart, this.OnSwipeStarted);
            TouchManager.RemoveSwipeEventHandler(this.chart, this.OnSwipe);
            TouchManager.RemoveSwipeFinishedEventHandler(this.chart, this.OnSwipeFinished);
            TouchManager.RemoveSwipeInertiaStartedEventHandler(this.chart, this.OnSwipeInertiaStarted);
            TouchManager.RemoveSwipeInertiaEventHandler(this.chart, this.OnSwipeInertia);
            TouchManager.RemoveSwipeInertiaFinishedEventHandler(this.chart, this.OnSwipeInertiaFinished);

            TouchManager.RemovePinchStartedEventHandler(this.chart, this.OnPinchStarted);
            TouchManager.RemovePinchEventHandler(this.chart, this.OnPinch);
            TouchManager.RemovePinchFinishedEventHandler(this.chart, this.OnPinchFinished);
        }

        /// <summary>
        /// Any swipe starts a rotation, with no key-combination check. The start point is taken
        /// relative to the chart, and later swipe points use that same reference.
        /// </summary>
        private void OnSwipeStarted(object sender, TouchEventArgs args)
        {
            Point position = args.GetTouchPoint(this.chart).Position;

            this.isRotating = true;
            this.OnRotationStarted(position);
            args.Handled = true;
        }

        /// <summary>
        /// Applies the same snapshot-relative rotation as a mouse move.
        /// </summary>
        private void OnSwipe(object sender, SwipeEventArgs args)
        {
            if (this.isRotating)
            {
                Point position = args.GetTouchPoint(this.chart).Position;
                this.HandleRotation(position);

                args.Handled = true;
            }
        }

        /// <summary>
        /// Clears the flag directly, since touch involves no mouse capture to lose.
        /// </summary>
        private void OnSwipeFinished(object sender, TouchEventArgs args)
        {
            if (this.isRotating)
            {
                this.isRotating = false;
                args.Handled = true;
            }
        }

        /// <summary>
        /// The inertia start and finish events are only marked handled.
        /// </summary>
        private void OnSwipeInertiaStarted(object sender, RadRoutedEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// Does not check isRotating. Each inertia position is measured against the snapshot from
        /// the swipe start, so the rotation keeps going after the finger lifts.
        /// </summary>
        private void OnSwipeInertia(object sender, SwipeInertiaEventArgs args)
        {
            this.HandleRotation(args.Position);
            args.Handled = true;
        }

        private void OnSwipeInertiaFinished(object sender, RadRoutedEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// Records the starting camera distance and finger separation. OnPinch scales relative to
        /// both values.
        /// </summary>
        private void OnPinchStarted(object sender, PinchEventArgs args)
        {
            this.pinchStartDistance = this.distance;

            Point position1 = args.GetTouchPoint1(this.chart).Position;
            Point position2 = args.GetTouchPoint2(this.chart).Position;
            // The arguments are passed as the two X values and then the two Y values.
            this.pinchStartBetweenFingersDistance = RadMath.GetPointDistance(position1.X, position2.X, position1.Y, position2.Y);
            args.Handled = true;
        }

        /// <summary>
        /// Dividing by the zoom factor means spreading the fingers moves the camera closer.
        /// Example: a start of 2500 and a factor of 1.5 give about 1667. A factor of 0.5 gives
        /// 5000, which is coerced to the default maximum of 4000.
        /// </summary>
        private void OnPinch(object sender, PinchEventArgs args)
        {
            double zoomFactor = this.CalculateZoomFactor(args);
            double newDistance = this.pinchStartDistance / zoomFactor;
            newDistance = RadMath.Coerce(newDistance, this.minDistance, this.maxDistance);
            this.Distance = newDistance;
            args.Handled = true;
        }

        /// <summary>
        /// The factor is linear in the change of finger separation, with zoomDelta set at 300
        /// pixels. Example: fingers 200 pixels apart moving to 350 give 1 + 150/300 = 1.5, and
        /// moving to 50 gives 0.5.
        /// </summary>
        private double CalculateZoomFactor(PinchEventArgs args)
        {
            Point position1 = args.GetTouchPoint1(this.chart).Position;
            Point position2 = args.GetTouchPoint2(this.chart).Position;
            double distance = RadMath.GetPointDistance(position1.X, position2.X, position1.Y, position2.Y);

            double difference = distance - this.pinchStartBetweenFingersDistance;
            return 1 + difference / this.zoomDelta;
        }

        /// <summary>
        /// Marked handled only. The distance reached in the last OnPinch step stays as it is.
        /// </summary>
        private void OnPinchFinished(object sender, PinchEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// A value pair so that the camera and the lights can share one computation of eye position
        /// and look direction.
        /// </summary>
        private struct PositionLookDirectionTuple
        {
            internal Point3D Position;
            internal Vector3D LookDirection;

            internal PositionLookDirectionTuple(Point3D position, Vector3D direction)
            {
                this.Position = position;
                this.LookDirection = direction;
            }
        }
    }
}
