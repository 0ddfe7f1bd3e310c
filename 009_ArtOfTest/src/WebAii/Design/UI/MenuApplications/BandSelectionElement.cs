using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// The band that marks an area of an image (the image verification's area to compare): dragging with the left
    /// button over the container draws it from the press point to the pointer, kept inside the container. The band
    /// is this element itself, placed at its top-left corner in the container (a grid aligned top-left), so its
    /// Width and Height are the band's; an empty band is hidden.
    /// </summary>
    internal class BandSelectionElement : Border
    {
        private readonly FrameworkElement _container;
        private Point _origin;
        private bool _dragging;

        public BandSelectionElement(FrameworkElement container)
        {
            _container = container;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            BorderBrush = Brushes.Red;
            BorderThickness = new Thickness(1);
            Background = new SolidColorBrush(Color.FromArgb(0x40, 0xFF, 0x00, 0x00));
            IsHitTestVisible = false;
            SetBand(new Rect());

            _container.MouseLeftButtonDown += Container_MouseLeftButtonDown;
            _container.MouseMove += Container_MouseMove;
            _container.MouseLeftButtonUp += Container_MouseLeftButtonUp;
        }

        /// <summary>
        /// Raised when the band moves, changes size or is cleared.
        /// </summary>
        public event EventHandler SelectionChanged;

        public double X
        {
            get { return Margin.Left; }
        }

        public double Y
        {
            get { return Margin.Top; }
        }

        public double BandWidth
        {
            get { return Width; }
        }

        public double BandHeight
        {
            get { return Height; }
        }

        public Rect Rectangle
        {
            get { return new Rect(X, Y, BandWidth, BandHeight); }
        }

        /// <summary>
        /// Places the band at the location with the size.
        /// </summary>
        public void UpdatePosition(Point location, double width, double height)
        {
            SetBand(new Rect(location.X, location.Y, width, height));
            OnSelectionChanged();
        }

        /// <summary>
        /// Removes the band (an empty area at 0,0).
        /// </summary>
        public void Clear()
        {
            _dragging = false;
            SetBand(new Rect());
            OnSelectionChanged();
        }

        private void SetBand(Rect band)
        {
            Margin = new Thickness(band.X, band.Y, 0, 0);
            Width = band.Width;
            Height = band.Height;
            Visibility = band.Width > 0 && band.Height > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        private Point PointInContainer(MouseEventArgs e)
        {
            Point p = e.GetPosition(_container);
            return new Point(Math.Max(0, Math.Min(p.X, _container.ActualWidth)), Math.Max(0, Math.Min(p.Y, _container.ActualHeight)));
        }

        private void Container_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _origin = PointInContainer(e);
            _dragging = _container.CaptureMouse();
            UpdatePosition(_origin, 0, 0);
        }

        private void Container_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                Point p = PointInContainer(e);
                UpdatePosition(new Point(Math.Min(p.X, _origin.X), Math.Min(p.Y, _origin.Y)), Math.Abs(p.X - _origin.X), Math.Abs(p.Y - _origin.Y));
            }
        }

        private void Container_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_dragging)
            {
                _dragging = false;
                _container.ReleaseMouseCapture();
            }
        }
    }
}
