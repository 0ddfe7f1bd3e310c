using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.Adorner
{
    /// <summary>
    /// The selection adorner of a single image (inline or floating): a frame with four corner thumbs that resize it,
    /// a thumb above it that rotates it and, for a floating image, the frame itself that drags it to a new place.
    /// What it offers follows the owner's <see cref="ImageSelectionAdornerSettings"/>, which may change it for each
    /// image through their showing event. A read-only owner gets the frame only.
    /// </summary>
    public class ImageAdornerUI : Canvas, IInlineSelectionHandler
    {
        private const double ThumbSize = 7;
        private const double RotateThumbDistance = 20;

        private readonly Thumb frame;
        private readonly Thumb[] sizeThumbs;
        private readonly Thumb rotateThumb;

        private ImageInline targetImageInline;
        private FloatingBlock targetFloatingBlock;
        private Rect imageRect;
        private Rect dragRect;
        private double dragAngle;

        public ImageAdornerUI()
        {
            this.frame = CreateThumb(Cursors.SizeAll);
            this.frame.Background = Brushes.Transparent;
            this.frame.BorderBrush = Brushes.Black;
            this.frame.BorderThickness = new Thickness(1);
            this.frame.Template = CreateThumbTemplate();
            this.frame.DragDelta += this.Frame_DragDelta;
            this.frame.DragCompleted += this.Frame_DragCompleted;
            this.Children.Add(this.frame);

            // Top-left, top-right, bottom-right, bottom-left.
            Cursor[] cursors = { Cursors.SizeNWSE, Cursors.SizeNESW, Cursors.SizeNWSE, Cursors.SizeNESW };
            this.sizeThumbs = new Thumb[4];
            for (int i = 0; i < 4; i++)
            {
                Thumb thumb = CreateThumb(cursors[i]);
                thumb.Tag = i;
                thumb.DragDelta += this.SizeThumb_DragDelta;
                thumb.DragCompleted += this.SizeThumb_DragCompleted;
                this.sizeThumbs[i] = thumb;
                this.Children.Add(thumb);
            }

            this.rotateThumb = CreateThumb(Cursors.Hand);
            this.rotateThumb.Background = Brushes.LightGreen;
            this.rotateThumb.DragDelta += this.RotateThumb_DragDelta;
            this.rotateThumb.DragCompleted += this.RotateThumb_DragCompleted;
            this.Children.Add(this.rotateThumb);

            this.ImageSelectionAdornerSettings = new ImageSelectionAdornerSettings();
            this.HideSelection();
        }

        public event EventHandler<ImageResizedEventArgs> ImageResized;

        public event EventHandler<ImageRotatedEventArgs> ImageRotated;

        public event EventHandler<BlockMovedEventArgs> BlockMoved;

        public ImageSelectionAdornerSettings ImageSelectionAdornerSettings { get; set; }

        /// <summary>
        /// The mouse press that selected the image, kept by the presenter so that a drag begun with it moves the image.
        /// </summary>
        public MouseButtonEventArgs LastMouseDownArgs { get; set; }

        public void ShowInlineSelection(Inline inline, bool isReadOnly)
        {
            this.targetFloatingBlock = inline as FloatingBlock;
            FloatingImageBlock floatingImage = inline as FloatingImageBlock;
            this.targetImageInline = floatingImage != null ? floatingImage.ImageInline : inline as ImageInline;

            LayoutBox box = inline.FirstLayoutBox;
            if (this.targetImageInline == null || box == null)
            {
                this.HideSelection();
                return;
            }

            ImageSelectionAdornerShowingEventArgs args = new ImageSelectionAdornerShowingEventArgs(
                this.ImageSelectionAdornerSettings.CanRotate,
                this.ImageSelectionAdornerSettings.CanDrag,
                this.ImageSelectionAdornerSettings.CanResize);
            this.ImageSelectionAdornerSettings.OnImageSelectionAdornerShowing(args);

            RectangleF bounds = box.ControlBoundingRectangle;
            this.imageRect = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            this.dragRect = this.imageRect;
            this.dragAngle = this.targetImageInline.RotateAngle;

            this.frame.IsHitTestVisible = !isReadOnly && args.CanDrag && this.targetFloatingBlock != null;
            foreach (Thumb thumb in this.sizeThumbs)
            {
                thumb.Visibility = !isReadOnly && args.CanResize ? Visibility.Visible : Visibility.Collapsed;
            }

            this.rotateThumb.Visibility = !isReadOnly && args.CanRotate ? Visibility.Visible : Visibility.Collapsed;
            this.ArrangeThumbs(this.imageRect);
            this.Visibility = Visibility.Visible;

            // The press that selected a floating image goes on as a drag of it: the frame gets that press.
            MouseButtonEventArgs press = this.LastMouseDownArgs;
            if (this.frame.IsHitTestVisible && press != null && press.ChangedButton == MouseButton.Left && press.ButtonState == MouseButtonState.Pressed)
            {
                MouseButtonEventArgs framePress = new MouseButtonEventArgs(press.MouseDevice, press.Timestamp, MouseButton.Left);
                framePress.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
                this.frame.RaiseEvent(framePress);
            }
        }

        public void HideSelection()
        {
            this.targetImageInline = null;
            this.targetFloatingBlock = null;
            this.Visibility = Visibility.Collapsed;
        }

        private static Thumb CreateThumb(Cursor cursor)
        {
            Thumb thumb = new Thumb();
            thumb.Width = ThumbSize;
            thumb.Height = ThumbSize;
            thumb.Cursor = cursor;
            thumb.Background = Brushes.White;
            thumb.BorderBrush = Brushes.Black;
            return thumb;
        }

        private static ControlTemplate CreateThumbTemplate()
        {
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(System.Windows.Controls.Border));
            border.SetValue(System.Windows.Controls.Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(System.Windows.Controls.Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(System.Windows.Controls.Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            return new ControlTemplate(typeof(Thumb)) { VisualTree = border };
        }

        private void ArrangeThumbs(Rect rect)
        {
            SetLeft(this.frame, rect.Left);
            SetTop(this.frame, rect.Top);
            this.frame.Width = rect.Width;
            this.frame.Height = rect.Height;

            Point[] corners = { rect.TopLeft, rect.TopRight, rect.BottomRight, rect.BottomLeft };
            for (int i = 0; i < 4; i++)
            {
                SetLeft(this.sizeThumbs[i], corners[i].X - ThumbSize / 2);
                SetTop(this.sizeThumbs[i], corners[i].Y - ThumbSize / 2);
            }

            SetLeft(this.rotateThumb, rect.Left + rect.Width / 2 - ThumbSize / 2);
            SetTop(this.rotateThumb, rect.Top - RotateThumbDistance);
        }

        private void Frame_DragDelta(object sender, DragDeltaEventArgs e)
        {
            this.dragRect.Offset(e.HorizontalChange, e.VerticalChange);
            this.ArrangeThumbs(this.dragRect);
        }

        private void Frame_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            FloatingBlock block = this.targetFloatingBlock;
            Rect moved = this.dragRect;
            if (block == null || moved.Location == this.imageRect.Location)
            {
                return;
            }

            this.imageRect = moved;
            if (this.BlockMoved != null)
            {
                this.BlockMoved(this, new BlockMovedEventArgs(block, new PointF((float)moved.X, (float)moved.Y)));
            }
        }

        private void SizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            int corner = (int)((Thumb)sender).Tag;
            double left = this.dragRect.Left;
            double top = this.dragRect.Top;
            double right = this.dragRect.Right;
            double bottom = this.dragRect.Bottom;

            // The dragged corner moves; the opposite one stays. An image never gets smaller than a pixel.
            if (corner == 0 || corner == 3)
            {
                left = Math.Min(left + e.HorizontalChange, right - 1);
            }
            else
            {
                right = Math.Max(right + e.HorizontalChange, left + 1);
            }

            if (corner == 0 || corner == 1)
            {
                top = Math.Min(top + e.VerticalChange, bottom - 1);
            }
            else
            {
                bottom = Math.Max(bottom + e.VerticalChange, top + 1);
            }

            this.dragRect = new Rect(left, top, right - left, bottom - top);
            this.ArrangeThumbs(this.dragRect);
        }

        private void SizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ImageInline image = this.targetImageInline;
            if (image == null || this.dragRect.Size == this.imageRect.Size)
            {
                return;
            }

            this.imageRect = this.dragRect;
            if (this.ImageResized != null)
            {
                this.ImageResized(this, new ImageResizedEventArgs(image, this.dragRect.Size));
            }
        }

        private void RotateThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The angle of the line from the image's centre to the thumb, 0 degrees straight up, clockwise.
            Point center = new Point(this.imageRect.Left + this.imageRect.Width / 2, this.imageRect.Top + this.imageRect.Height / 2);
            Point thumb = new Point(GetLeft(this.rotateThumb) + ThumbSize / 2 + e.HorizontalChange, GetTop(this.rotateThumb) + ThumbSize / 2 + e.VerticalChange);
            double angle = Math.Atan2(thumb.X - center.X, center.Y - thumb.Y) * 180 / Math.PI;
            this.dragAngle = (angle + 360) % 360;
        }

        private void RotateThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ImageInline image = this.targetImageInline;
            if (image == null || this.dragAngle == image.RotateAngle)
            {
                return;
            }

            if (this.ImageRotated != null)
            {
                this.ImageRotated(this, new ImageRotatedEventArgs(image, this.dragAngle));
            }
        }
    }
}
