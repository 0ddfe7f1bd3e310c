/*
 * Implements a templated control that plays a ripple feedback when pressed and can clip itself to
 * its rounded corners. A left-button press records where the ripple starts, moves the control to
 * the MousePressed visual state and adds it to a static set shared by every instance. Class-wide
 * handlers for mouse moves over any ButtonBase and for mouse-up previews on any Control or Popup
 * then walk that set, toggling IsPressed and IsHighlighted and returning instances to Normal.
 * RippleSize is recomputed on each render size change, so ripple positions depend on an earlier
 * layout pass. When IsSmartClipped is on, a rounded-rectangle geometry built from RenderSize,
 * BorderThickness and CornerRadius becomes the Clip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls.MaterialControls
{
	[TemplatePart(Name = "PART_FeedbackElement", Type = typeof(UIElement))]
	[ContentProperty("Content")]
	[TemplatePart(Name = "PART_BackgroundVisual", Type = typeof(UIElement))]
	[TemplatePart(Name = "PART_MouseOverVisual", Type = typeof(UIElement))]
	[TemplatePart(Name = "PART_PressedVisual", Type = typeof(UIElement))]
	public class MaterialControl : Control, IThemable
	{
		/// <summary>
		/// These names are passed to VisualStateManager.GoToState, so they must match the visual
		/// state names in the control template, or the state changes have no visible effect.
		/// </summary>
		private const string TemplateStateNormal = "Normal";
		private const string TemplateStateMousePressed = "MousePressed";
		private const string TemplateStateMouseOut = "MouseOut";

		/// <summary>
		/// Shared by all instances. Entries are added on every left-button press and cleared as a
		/// whole by the static mouse-up handler, so several controls can be tracked at once.
		/// </summary>
		private static readonly HashSet<MaterialControl> pressedInstances = new HashSet<MaterialControl>();

		/// <summary>
		/// Set when a left-button press starts on this control. Only the static mouse-up handler
		/// clears it, and only when the reported button state is Released, so it stays true while
		/// the pointer is dragged outside.
		/// </summary>
		private bool isMouseLeftButtonDown;

		/// <summary>
		/// Identifies the <see cref="P:Content"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register(nameof(Content), typeof(object), typeof(MaterialControl), new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="P:RippleBrush"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RippleBrushProperty =
			DependencyProperty.Register(nameof(RippleBrush), typeof(Brush), typeof(MaterialControl), new PropertyMetadata(null));

		/// <summary>
		/// The ripple values are read-only to callers; only this class writes them, through the
		/// keys' private setters.
		/// </summary>
		private static readonly DependencyPropertyKey RippleSizePropertyKey =
			DependencyProperty.RegisterReadOnly(nameof(RippleSize), typeof(double), typeof(MaterialControl), new PropertyMetadata(0d));       

		/// <summary>
		/// Identifies the <see cref="P:RippleSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RippleSizeProperty = RippleSizePropertyKey.DependencyProperty;

		private static readonly DependencyPropertyKey RippleXPropertyKey =
			DependencyProperty.RegisterReadOnly(nameof(RippleX), typeof(double), typeof(MaterialControl), new PropertyMetadata(0d));

		/// <summary>
		/// Identifies the <see cref="P:RippleX"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RippleXProperty = RippleXPropertyKey.DependencyProperty;

		private static readonly DependencyPropertyKey RippleYPropertyKey =
			DependencyProperty.RegisterReadOnly(nameof(RippleY), typeof(double), typeof(MaterialControl), new PropertyMetadata(0d));

		/// <summary>
		/// Identifies the <see cref="P:RippleY"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RippleYProperty = RippleYPropertyKey.DependencyProperty;

		/// <summary>
		/// Identifies the <see cref="P:IsPressed"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsPressedProperty =
			DependencyProperty.Register(nameof(IsPressed), typeof(bool), typeof(MaterialControl), new PropertyMetadata(false));

		/// <summary>
		/// Identifies the <see cref="IsSmartClipped"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsSmartClippedProperty =
			DependencyProperty.Register(
				nameof(IsSmartClipped), 
				typeof(bool), 
				typeof(MaterialControl), 
				new PropertyMetadata(false, new PropertyChangedCallback(OnIsSmartClippedChanged)));

		/// <summary>
		/// Identifies the <see cref="CornerRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register(
				nameof(CornerRadius),
				typeof(CornerRadius),
				typeof(MaterialControl),
				new PropertyMetadata(new CornerRadius(), new PropertyChangedCallback(OnCornerRadiusChanged)));

		/// <summary>
		/// Identifies the <see cref="P:RippleOpacity"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RippleOpacityProperty =
			DependencyProperty.Register(nameof(RippleOpacity), typeof(double), typeof(MaterialControl), new PropertyMetadata(1d));

		/// <summary>
		/// Identifies the <see cref="P:IsRippleEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsRippleEnabledProperty =
			DependencyProperty.Register(nameof(IsRippleEnabled), typeof(bool), typeof(MaterialControl), new PropertyMetadata(true));

		/// <summary>
        /// Identifies the <see cref="P:IsRippleCentered"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty IsRippleCenteredProperty =
			DependencyProperty.Register(nameof(IsRippleCentered), typeof(bool), typeof(MaterialControl), new PropertyMetadata(false));

		/// <summary>
        /// Identifies the <see cref="P:IsHighlighted"/> dependency property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
		public static readonly DependencyProperty IsHighlightedProperty =
			DependencyProperty.Register(nameof(IsHighlighted), typeof(bool), typeof(MaterialControl), new PropertyMetadata(false));

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		public object Content
		{
			get
			{
				return this.GetValue(ContentProperty);
			}
			set
			{
				this.SetValue(ContentProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the ripple brush.
		/// </summary>
		public Brush RippleBrush
		{
			get
			{
				return (Brush)this.GetValue(RippleBrushProperty);
			}
			set
			{
				this.SetValue(RippleBrushProperty, value);
			}
		}

		public double RippleSize
		{
			get
			{
				return (double)this.GetValue(RippleSizeProperty);
			}
			private set
			{
				this.SetValue(RippleSizePropertyKey, value);
			}
		}

		public double RippleX
		{
			get
			{
				return (double)this.GetValue(RippleXProperty);
			}
			private set
			{
				this.SetValue(RippleXPropertyKey, value);
			}
		}

		public double RippleY
		{
			get
			{
				return (double)this.GetValue(RippleYProperty);
			}
			private set
			{
				this.SetValue(RippleYPropertyKey, value);
			}
		}

		public bool IsPressed
		{
			get
			{
				return (bool)GetValue(IsPressedProperty);
			}
			set
			{
				this.SetValue(IsPressedProperty, value);
			}
		}

		public bool IsSmartClipped
		{
			get
			{
				return (bool)this.GetValue(IsSmartClippedProperty);
			}
			set
			{
				this.SetValue(IsSmartClippedProperty, value);
			}
		}

		public CornerRadius CornerRadius
		{
			get
			{
				return (CornerRadius)GetValue(CornerRadiusProperty);
			}
			set
			{
				SetValue(CornerRadiusProperty, value);
			}
		}

		public double RippleOpacity
		{
			get
			{
				return (double)GetValue(RippleOpacityProperty);
			}
			set
			{
				this.SetValue(RippleOpacityProperty, value);
			}
		}

		public bool IsRippleEnabled
		{
			get
			{
				return (bool)GetValue(IsRippleEnabledProperty);
			}
			set
			{
				this.SetValue(IsRippleEnabledProperty, value);
			}
		}

		public bool IsRippleCentered
		{
			get
			{
				return (bool)GetValue(IsRippleCenteredProperty);
			}
			set
			{
				this.SetValue(IsRippleCenteredProperty, value);
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
		public bool IsHighlighted
		{
			get
			{
				return (bool)GetValue(IsHighlightedProperty);
			}
			set
			{
				SetValue(IsHighlightedProperty, value);
			}
		}

		public MaterialControl()
        {
        }
		
		/// <summary>
		/// The class handlers are registered with handledEventsToo set to true, so they still run
		/// when another handler has already marked a mouse-up or mouse-move event as handled.
		/// </summary>
		static MaterialControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MaterialControl), new FrameworkPropertyMetadata(typeof(MaterialControl)));
			EventManager.RegisterClassHandler(typeof(Control), Mouse.PreviewMouseUpEvent, new MouseButtonEventHandler(PreviewMouseButtonUpEventHandler), true);
			EventManager.RegisterClassHandler(typeof(ButtonBase), Mouse.MouseMoveEvent, new MouseEventHandler(ButtonBaseMouseMoveEventHandler), true);
			EventManager.RegisterClassHandler(typeof(Popup), Mouse.PreviewMouseUpEvent, new MouseButtonEventHandler(PreviewMouseButtonUpEventHandler), true);
		}

		public void ResetTheme()
		{
			this.SetDefaultStyleKey();
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// The position is taken relative to this control, so RippleX and RippleY are in the
			// same coordinates as the template's feedback element.
			var mousePosition = e.GetPosition(this);
			this.isMouseLeftButtonDown = true;
			
			// In centered mode the ripple is centered on the content when the content is a
			// FrameworkElement, and otherwise on the control itself; in both cases half of
			// RippleSize is subtracted so the ripple's center, not its top-left corner, sits at
			// that point.
			if (this.IsRippleCentered)
			{
				var contentElement = this.Content as FrameworkElement;
				if (contentElement != null)
				{
					var contentElementPosition = contentElement.TransformToAncestor(this).Transform(new Point(0, 0));
					this.RippleX = contentElementPosition.X + contentElement.ActualWidth / 2 - this.RippleSize / 2;
					this.RippleY = contentElementPosition.Y + contentElement.ActualHeight / 2 - this.RippleSize / 2;
				}
				else
				{
					this.RippleX = this.ActualWidth / 2 - this.RippleSize / 2;
					this.RippleY = this.ActualHeight / 2 - this.RippleSize / 2;
				}
			}
			else
			{
				// Example: with RippleSize 100 and a click at (20, 10), RippleX becomes -30 and
				// RippleY -40, which centers the 100-unit ripple on the click point.
				this.RippleX = mousePosition.X - this.RippleSize / 2;
				this.RippleY = mousePosition.Y - this.RippleSize / 2;
			}

			if (this.IsRippleEnabled)
			{
				// Jumping to Normal without a transition first means the animated move to
				// MousePressed runs again even when the control is already in MousePressed,
				// because GoToState does not replay a transition into the current state.
				VisualStateManager.GoToState(this, TemplateStateNormal, false);
				VisualStateManager.GoToState(this, TemplateStateMousePressed, true);
			}

			// Adding an instance that is already in the HashSet leaves a single entry, so repeated
			// presses cannot add duplicates.
			pressedInstances.Add(this);

			if (IsPressed == false)
				IsPressed = true;

			base.OnPreviewMouseLeftButtonDown(e);
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			// With no press in progress, leaving the control only returns it to Normal.
			if (!IsPressed && !this.isMouseLeftButtonDown)
			{
				IsPressed = false;
				VisualStateManager.GoToState(this, TemplateStateNormal, true);
			}
			else if (this.isMouseLeftButtonDown)
			{
				// While the button is held, a leave event alone does not end the press. Only a
				// pointer position strictly outside the control's rectangle switches to MouseOut
				// and clears IsPressed.
				var mousePosition = Mouse.PrimaryDevice.GetPosition(this);
				var isWithinControlBounds = mousePosition.X > 0 && mousePosition.X < this.ActualWidth && mousePosition.Y > 0 && mousePosition.Y < this.ActualHeight;
				if (!isWithinControlBounds)
				{
					VisualStateManager.GoToState(this, TemplateStateMouseOut, true);
					IsPressed = false;
				}
			}

			base.OnMouseLeave(e);
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			// Re-entering while the button is still held restores IsPressed, which the leave or
			// mouse-move path cleared earlier.
			if (this.isMouseLeftButtonDown && !IsPressed)
			{
				VisualStateManager.GoToState(this, TemplateStateMouseOut, true);
				IsPressed = true;
			}

			base.OnMouseEnter(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Any key release ends the pressed state, whichever key it was.
			if (IsPressed)
				IsPressed = false;

			base.OnKeyUp(e);
		}

		/// <summary>
		/// The ripple must cover the whole measured area from any starting point, so its size is
		/// twice the diagonal. Example: a 30 by 40 area has a diagonal of 50, giving RippleSize
		/// 100.
		/// </summary>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			var content = this.Content as FrameworkElement;

            double width;
            double height;
			// In centered mode the content's current actual size is used instead of the control's
			// new size, so the ripple matches the content it is centered on.
			if (this.IsRippleCentered && content != null)
			{
				width = content.ActualWidth;
                height = content.ActualHeight;
			}
			else
			{
				width = sizeInfo.NewSize.Width;
				height = sizeInfo.NewSize.Height;
			}
			
			double distance = Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2));
			this.RippleSize = 2 * distance;

			// The clip geometry depends on RenderSize, so it has to be rebuilt whenever the size
			// changes.
			if (IsSmartClipped)
			{
				ApplySmartClip();
			}

			base.OnRenderSizeChanged(sizeInfo);
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			this.SetDefaultStyleKey();
		}
		
		/// <summary>
		/// Runs for mouse-up previews on every Control and Popup, not just on this control, so a
		/// release anywhere ends the press for every tracked instance.
		/// </summary>
		private static void PreviewMouseButtonUpEventHandler(object sender, MouseButtonEventArgs e)
		{
			foreach (var instance in pressedInstances)
			{
				// The release animation is shortened only when RippleBrush is not null, the
				// registered default.
				if (instance.RippleBrush != RippleBrushProperty.DefaultMetadata.DefaultValue)
				{
					UIElement element = instance.Template.FindName("PART_FeedbackElement", instance) as UIElement;
					if (element != null)
					{
						var scaleTransform = element.RenderTransform as ScaleTransform;
						if (scaleTransform != null)
						{
							var scale = scaleTransform.ScaleX;
							// The remaining duration shrinks with how far the feedback element has
							// already scaled. Example: a ScaleX of 0.4 gives 300 * 0.6 = 180 ms,
							// and a ScaleX of 1 gives zero.
							var animationDuration = TimeSpan.FromMilliseconds(300 * (1 - scale));
							var keyFrameScaleX = instance.Template.FindName("PART_MousePressedToNormalScaleXKeyFrame", instance) as EasingDoubleKeyFrame;
							if (keyFrameScaleX != null)
							{
								keyFrameScaleX.KeyTime = KeyTime.FromTimeSpan(animationDuration);
							}

							var keyFrameScaleY = instance.Template.FindName("PART_MousePressedToNormalScaleYKeyFrame", instance) as EasingDoubleKeyFrame;
							if (keyFrameScaleY != null)
							{
								keyFrameScaleY.KeyTime = KeyTime.FromTimeSpan(animationDuration);
							}
						}
					}
				}

				VisualStateManager.GoToState(instance, TemplateStateNormal, true);
				// The Normal state is entered on any mouse-up, but press and highlight flags are
				// reset only when the button is really released.
				if (e.ButtonState == MouseButtonState.Released)
				{
					instance.IsPressed = false;
					instance.isMouseLeftButtonDown = false;
					instance.RemoveHighlight();
				}
			}

			// Clearing the set after the loop, not inside it, keeps the enumeration valid.
			pressedInstances.Clear();
		}

		private static void ButtonBaseMouseMoveEventHandler(object sender, MouseEventArgs e)
		{
			// A copy is iterated because instances may be removed from the set inside the loop.
			foreach (var instance in pressedInstances.ToList())
			{
				var mousePosition = Mouse.GetPosition(instance);
				// Outside bounds here means x or y below 0, or at or beyond the actual width or
				// height.
				if (mousePosition.X < 0 || mousePosition.Y < 0 || mousePosition.X >= instance.ActualWidth || mousePosition.Y >= instance.ActualHeight)
				{
					VisualStateManager.GoToState(instance, TemplateStateMouseOut, true);
					instance.IsPressed = false;
					
					// An instance whose button is no longer down is dropped from tracking. One
					// still being held stays tracked and is highlighted, so dragging back inside
					// can restore IsPressed.
					if (instance.isMouseLeftButtonDown == false)
					{
						pressedInstances.Remove(instance);
					}
					else
                    {
                        instance.SetHighlight();
                    }
                }
				else if (instance.isMouseLeftButtonDown)
				{
                    // Back inside the bounds with the button held, the highlight is removed and
                    // IsPressed is set again.
                    instance.RemoveHighlight();
                    if (instance.IsPressed == false)
						instance.IsPressed = true;
				}
			}
		}

		/// <summary>
		/// True only when all four corners are equal. Example: (4,4,4,4) gives true and (4,4,4,0)
		/// gives false.
		/// </summary>
		private static bool IsConrnerRadiusConsistent(CornerRadius c)
		{
			return c.BottomLeft == c.BottomRight
				&& c.BottomRight == c.TopLeft
				&& c.TopLeft == c.TopRight
				&& c.TopRight == c.BottomLeft;
		}

        private void SetHighlight()
        {
            IsHighlighted = true;
        }
		
	    private void RemoveHighlight()
        {
            if (IsHighlighted)
            {
                IsHighlighted = false;
            }
        }

        /// <summary>
        /// The clip is built from the rectangle inside the border, using radii reduced by half a
        /// border thickness.
        /// </summary>
        private void ApplySmartClip()
		{
			var rect = new Rect(RenderSize);
			Rect borderRect = CalculateRectIncludedBorderThickness(rect, BorderThickness);

			var renderSize = rect.Size;
			// The positive-size test uses the full render size, not the inset rectangle, so a
			// border as thick as the control still yields a clip from a zero-sized rectangle.
			if (renderSize.Height > 0 && rect.Size.Width > 0)
			{
				Clip = GenerateClipGeometry(borderRect, new Radiuses(CornerRadius, BorderThickness));
			}
		}

		/// <summary>
		/// Corner radius changes rebuild the clip only after initialization, because the geometry
		/// needs the control's settled render size and border.
		/// </summary>
		private static void OnCornerRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            var control = d as MaterialControl;
			if (control.IsSmartClipped && control.IsInitialized)
			{
				control.ApplySmartClip();
			}
		}

		private static void OnIsSmartClippedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as MaterialControl;
			if (control != null)
			{
				if ((bool)e.NewValue)
				{
					control.ApplySmartClip();
				}
				else
				{
					// Turning smart clipping off clears any local Clip value, including one that
					// was not set by this class.
					control.ClearValue(ClipProperty);
				}
			}
		}

		private void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(MaterialControl));
        }

		/// <summary>
		/// Insets a rectangle by a thickness, clamping the size at zero. Example: 100 by 50 with 2
		/// on every side gives a rectangle at (2, 2) that is 96 by 46.
		/// </summary>
		private static Rect CalculateRectIncludedBorderThickness(Rect rect, Thickness borderThickness)
		{
			double left = rect.Left + borderThickness.Left;
			double top = rect.Top + borderThickness.Top;
			double width = Math.Max(0, rect.Width - borderThickness.Left - borderThickness.Right);
			double height = Math.Max(0, rect.Height - borderThickness.Top - borderThickness.Bottom);
			return new Rect(left, top, width, height);
		}

		/// <summary>
		/// Builds a closed, filled outline with two points per corner, one on each adjacent edge,
		/// joined by straight lines along the edges and elliptical arcs around the corners.
		/// </summary>
		private static Geometry GenerateClipGeometry(Rect rect, Radiuses radiuses)
		{
			var clipGeometry = new StreamGeometry();
			using (StreamGeometryContext ctx = clipGeometry.Open())
			{
				Point pointA = new Point(radiuses.LeftTop, 0);
				Point pointB = new Point(rect.Width - radiuses.RightTop, 0);
				Point pointC = new Point(rect.Width, radiuses.TopRight);
				Point pointD = new Point(rect.Width, rect.Height - radiuses.BottomRight);
				Point pointE = new Point(rect.Width - radiuses.RightBottom, rect.Height);
				Point pointF = new Point(radiuses.LeftBottom, rect.Height);
				Point pointG = new Point(0, rect.Height - radiuses.BottomLeft);
				Point pointH = new Point(0, radiuses.TopLeft);

				// When the two radii on one edge add up to more than the edge length, both points
				// are moved to one proportional position so the arcs meet without crossing.
				// Example: a width of 10 with LeftTop 8 and RightTop 6 puts both points at 8 / 14
				// * 10, about 5.71.
				if (pointA.X > pointB.X)
				{
					double value = radiuses.LeftTop / (radiuses.LeftTop + radiuses.RightTop) * rect.Width;
					pointA.X = value;
					pointB.X = value;
				}

				if (pointC.Y > pointD.Y)
				{
					double value = radiuses.TopRight / (radiuses.TopRight + radiuses.BottomRight) * rect.Height;
					pointC.Y = value;
					pointD.Y = value;
				}

				if (pointE.X < pointF.X)
				{
					double value = radiuses.LeftBottom / (radiuses.LeftBottom + radiuses.RightBottom) * rect.Width;
					pointE.X = value;
					pointF.X = value;
				}

				if (pointG.Y < pointH.Y)
				{
					double value = radiuses.TopLeft / (radiuses.TopLeft + radiuses.BottomLeft) * rect.Height;
					pointG.Y = value;
					pointH.Y = value;
				}

				// The points are first computed as if the rectangle started at the origin, then
				// shifted to the inset rectangle's actual position.
				var delta = new Vector(rect.TopLeft.X, rect.TopLeft.Y);

				pointA += delta;
				pointB += delta;
				pointC += delta;
				pointD += delta;
				pointE += delta;
				pointF += delta;
				pointG += delta;
				pointH += delta;
				
				// The figure is filled and closed, so the final arc ending at point A completes
				// the outline.
				ctx.BeginFigure(pointA, true, true);
				ctx.LineTo(pointB, true, false);

                // Each arc's radii are the distances from the corner to its two edge points. An
                // arc is skipped only when both are near zero, so a square corner becomes a plain
                // line joint.
                var width = rect.TopRight.X - pointB.X;
                var height = pointC.Y - rect.TopRight.Y;
				if (!MathUtilities.IsCloseToZero(width) || !MathUtilities.IsCloseToZero(height))
				    ctx.ArcTo(pointC, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);

				ctx.LineTo(pointD, true, false);

				width = rect.BottomRight.X - pointE.X;
				height = rect.BottomRight.Y - pointD.Y;
				if (!MathUtilities.IsCloseToZero(width) || !MathUtilities.IsCloseToZero(height))
					ctx.ArcTo(pointE, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);

				ctx.LineTo(pointF, true, false);

				width = pointF.X - rect.BottomLeft.X;
				height = rect.BottomLeft.Y - pointG.Y;
				if (!MathUtilities.IsCloseToZero(width) || !MathUtilities.IsCloseToZero(height))
					ctx.ArcTo(pointG, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);

				ctx.LineTo(pointH, true, false);

				width = pointA.X - rect.TopLeft.X;
				height = pointH.Y - rect.TopLeft.Y;
				if (!MathUtilities.IsCloseToZero(width) || !MathUtilities.IsCloseToZero(height))
					ctx.ArcTo(pointA, new Size(width, height), 0, false, SweepDirection.Clockwise, true, false);
			}
			return clipGeometry;
		}

		/// <summary>
		/// Each corner gets one radius along the horizontal edge and one along the vertical edge,
		/// so uneven borders can give elliptical corners.
		/// </summary>
		private struct Radiuses
		{
			internal double LeftTop;
			internal double TopLeft;
			internal double TopRight;
			internal double RightTop;
			internal double RightBottom;
			internal double BottomRight;
			internal double BottomLeft;
			internal double LeftBottom;

			/// <summary>
			/// Each radius is the corner radius reduced by half of one border thickness, picked
			/// through the local values below, and clamped at zero. Example: a TopLeft corner
			/// radius of 10 with a left border of 4 gives LeftTop 10 - 2 = 8.
			/// </summary>
			internal Radiuses(CornerRadius cornerRadius, Thickness borders)
			{
				double top = 0.5 * borders.Left;
				double bottom = 0.5 * borders.Top;
				double left = 0.5 * borders.Right;
				double right = 0.5 * borders.Bottom;

				LeftTop = Math.Max(0, cornerRadius.TopLeft - top);
				TopLeft = Math.Max(0, cornerRadius.TopLeft - bottom);
				TopRight = Math.Max(0, cornerRadius.TopRight - bottom);
				RightTop = Math.Max(0, cornerRadius.TopRight - left);
				RightBottom = Math.Max(0, cornerRadius.BottomRight - left);
				BottomRight = Math.Max(0, cornerRadius.BottomRight - right);
				BottomLeft = Math.Max(0, cornerRadius.BottomLeft - right);
				LeftBottom = Math.Max(0, cornerRadius.BottomLeft - top);
			}
		}
	}
}
