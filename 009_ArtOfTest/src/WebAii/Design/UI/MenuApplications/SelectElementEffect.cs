/*
 * A transparent canvas that draws a red, shadowed border around each element rectangle passed to
 * HighlightElement. Once highlighting pauses for a full second, it shows a select-button image at
 * the mouse position. Every highlight call hides the image and restarts a one-second timer, so the
 * image appears only when the pointer stops moving across elements. A left-button release on the
 * canvas raises Finished with the last highlighted element, then collapses the border and hides
 * the image. The IStandaloneApp members supply no UI: LoadApplication returns null and Close does
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using System.Windows.Threading;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    class SelectElementEffect : Canvas, IHighlightEffect, IStandaloneApp
    {
        HighlightInfo _currentElement;
        Border _highlightBorder;
        Image _mouseDecorator;
        DispatcherTimer _timer;
        public SelectElementEffect()
        {
            IsHitTestVisible = true;
            _timer = new DispatcherTimer();
            // The decorator shows only after this much time passes with no new highlight, because
            // MoveAndResize stops and restarts the timer on every call.
            _timer.Interval = new TimeSpan(0, 0, 0, 1);
            _timer.Stop();
            _timer.Tick += new EventHandler(_timer_Tick);
            // A left-button release reports whatever element is currently highlighted through
            // Finished.
            PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SelectElementEffect_PreviewMouseLeftButtonUp);
            PreviewMouseMove += new MouseEventHandler(SelectElementEffect_PreviewMouseMove);
            _highlightBorder = new Border()
            {
                Background = Brushes.Transparent,
                BorderBrush = Brushes.Red,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(1),
                Effect = new System.Windows.Media.Effects.DropShadowEffect()
                {
                    ShadowDepth = 0,

                    BlurRadius = 10,

                    Color = System.Windows.Media.Colors.Black
                }
            };
            Children.Add(_highlightBorder);
            // Hidden until the timer fires; the image is fixed at 93 by 25 units.
            _mouseDecorator = new Image()
            {
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/DragDropApp/images/DragDrop/button_select.png", UriKind.Relative)),
                Height = 25,
                Width = 93,
                Cursor = Cursors.Hand,
                Visibility = Visibility.Hidden
            };
            Children.Add(_mouseDecorator);
        }

        /// <summary>
        /// Stops the timer so the decorator is placed once per pause. It converts the screen mouse
        /// position into the coordinates of the border's parent canvas and puts the image's
        /// top-left corner there.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            System.Drawing.Point ptMouse = System.Windows.Forms.Control.MousePosition;
            // If the conversion throws, for example when the canvas is not connected to a
            // presentation source, the image keeps its old position but is still made visible.
            try
            {
                System.Windows.Point location = (_highlightBorder.Parent as Visual).PointFromScreen(new System.Windows.Point(ptMouse.X, ptMouse.Y));
                Canvas.SetLeft(_mouseDecorator, location.X);
                Canvas.SetTop(_mouseDecorator, location.Y);
            }
            catch
            { }
            _mouseDecorator.Visibility = Visibility.Visible;
        }

        void SelectElementEffect_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Sends the last element given to HighlightElement, or null if none has been given yet. It
        /// then shrinks the border to zero size and hides the decorator.
        /// </summary>
        void SelectElementEffect_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnFinished(_currentElement);
            _highlightBorder.Width = 0;
            _highlightBorder.Height = 0;
            _mouseDecorator.Visibility = Visibility.Hidden;
        }


        #region IHighlightEffect Members

        public event EventHandler<HighlightInfoArgs> Finished;

        /// <summary>
        /// The offsets shift the border from the rectangle's own coordinates. For example, a
        /// rectangle with Left 50 and an xOffset of 10 puts the border at 60.
        /// </summary>
        public void HighlightElement(HighlightInfo info, double xOffset = 0, double yOffset = 0)
        {
            MoveAndResize(info, xOffset, yOffset);
        }


        private void MoveAndResize(HighlightInfo info, double xOffset, double yOffset)
        {

            // Stopping here and starting again at the end resets the one-second countdown. Hiding
            // the decorator keeps it off screen while the highlight moves.
            _timer.Stop();
            _mouseDecorator.Visibility = Visibility.Hidden;
            _highlightBorder.Background = Brushes.Transparent;
            _highlightBorder.Width = info.Rectangle.Width;
            _highlightBorder.Height = info.Rectangle.Height;

            Canvas.SetLeft(_highlightBorder, info.Rectangle.Left + xOffset);
            Canvas.SetTop(_highlightBorder, info.Rectangle.Top + yOffset);
            // Kept for the next left-button release, which passes it to Finished.
            _currentElement = info;
            _timer.Start();

        }

        /// <summary>
        /// The sender is null rather than this canvas, so handlers receive the element only through
        /// HighlightInfoArgs.
        /// </summary>
        protected void OnFinished(HighlightInfo info)
        {
            if (Finished != null)
            {
                Finished(null, new HighlightInfoArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// Places a yellow border inside a new StackPanel at the rectangle's position, with no
        /// offsets applied. Each call adds one more child to the canvas.
        /// </summary>
        private void AddHighlightBorder(HighlightInfo info)
        {
            StackPanel panel = new StackPanel();
            Border border = new Border()
            {
                Background = Brushes.Transparent,
                BorderBrush = Brushes.Yellow,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(1),
                Effect = new System.Windows.Media.Effects.DropShadowEffect()
                {
                    ShadowDepth = 0,

                    BlurRadius = 10,

                    Color = System.Windows.Media.Colors.Black
                }
            };

            panel.Children.Add(border);
            Children.Add(panel);

            border.Width = info.Rectangle.Width;
            border.Height = info.Rectangle.Height;
            Canvas.SetLeft(panel, info.Rectangle.Left);
            Canvas.SetTop(panel, info.Rectangle.Top);

        }

        #region IStandaloneApp Members

        public UserControl LoadApplication()
        {
            return null;
        }

        /// <summary>
        /// This class never raises OnClose.
        /// </summary>
        public event EventHandler OnClose;

        public void Close()
        {
        }

        #endregion
    }
}
