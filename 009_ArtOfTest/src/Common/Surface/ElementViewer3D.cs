using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// The "View 3D" flyout of the element menu (View3DFlyoutApp): the pictures of the chosen element and of each
    /// of its ancestors, drawn as layers behind one another, each a step further back, up and to the right, the
    /// chosen element in front. A click on a layer makes that element the menu's current element
    /// (View3DFlyoutApp.ElementLookup maps the layer's index, the image's index, to the element).
    /// </summary>
    internal class ElementViewer3D : UserControl
    {
        private const double LayerStep = 12;
        private const double LayerWidth = 140;

        private readonly View3DFlyoutApp _app;
        private readonly Canvas _layers = new Canvas();
        private readonly List<BitmapImage> _images = new List<BitmapImage>();

        public ElementViewer3D(View3DFlyoutApp app)
        {
            _app = app;
            _layers.ClipToBounds = true;
            Content = _layers;
        }

        /// <summary>
        /// The images shown, the chosen element's first.
        /// </summary>
        public List<BitmapImage> Images
        {
            get { return _images; }
        }

        /// <summary>
        /// Adds the images (the chosen element's first, then its ancestors' outward) and lays them out.
        /// </summary>
        public void AddImages(List<BitmapImage> images)
        {
            _images.AddRange(images);
            Layout();
        }

        /// <summary>
        /// Removes the layers.
        /// </summary>
        public void Clean()
        {
            _layers.Children.Clear();
        }

        private void Layout()
        {
            _layers.Children.Clear();
            int count = _images.Count;
            // The outermost ancestor is added first so that the chosen element is drawn over the others.
            for (int i = count - 1; i >= 0; i--)
            {
                Image layer = new Image();
                layer.Source = _images[i];
                layer.Width = LayerWidth;
                layer.Stretch = Stretch.Uniform;
                layer.Opacity = i == 0 ? 1.0 : 0.85;
                layer.Tag = i;
                layer.Cursor = Cursors.Hand;
                layer.ToolTip = i == 0 ? "Element" : "Parent " + i;
                layer.MouseLeftButtonUp += Layer_MouseLeftButtonUp;
                Canvas.SetLeft(layer, i * LayerStep);
                Canvas.SetTop(layer, (count - 1 - i) * LayerStep);
                _layers.Children.Add(layer);
            }
            _layers.Width = LayerWidth + count * LayerStep;
            _layers.Height = LayerWidth + count * LayerStep;
        }

        private void Layer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int index = (int)((FrameworkElement)sender).Tag;
            if (_app.ElementLookup != null && _app.ElementLookup.ContainsKey(index) && _app.Menu != null)
            {
                _app.Menu.CurrentElement = _app.ElementLookup[index];
            }
            e.Handled = true;
        }
    }
}
