namespace ArtOfTest.WebAii.Design.UI.ImageEditor
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// The image editor that the editor's commands (ImageEditorCommands) act on: a captured image with
    /// the rectangles and text boxes (CustomRect) drawn over it. Declared nowhere; written from the
    /// commands' calls.
    /// </summary>
    public class ImageEditorContainer : UserControl
    {
        readonly Canvas surface = new Canvas();
        readonly Image image = new Image();
        bool canEdit;
        CustomRect drawing;

        public ImageEditorContainer()
        {
            surface.Background = Brushes.Transparent;
            surface.Children.Add(image);
            Content = surface;
            surface.MouseLeftButtonDown += surface_MouseLeftButtonDown;
            surface.MouseMove += surface_MouseMove;
            surface.MouseLeftButtonUp += surface_MouseLeftButtonUp;
        }

        public event EventHandler CanEditChanged;
        public event EventHandler DrawStateChanged;

        /// <summary>
        /// Raised before a command runs; a handler that sets Cancel stops the command.
        /// </summary>
        public event CancelEventHandler CommandExecuting;
        public event CancelEventHandler CommandExecuted;

        public bool CanEdit
        {
            get { return canEdit; }
            set
            {
                if (canEdit == value) return;
                canEdit = value;
                if (CanEditChanged != null) CanEditChanged(this, EventArgs.Empty);
            }
        }

        public bool CanDrawRectangle { get; set; }
        public bool CanDrawTextBox { get; set; }

        /// <summary>
        /// The image with what was drawn over it, as the last WriteNewImage wrote it.
        /// </summary>
        public System.Drawing.Bitmap NewImage { get; private set; }

        public void OnCommandExecuting(CancelEventArgs e)
        {
            if (CommandExecuting != null) CommandExecuting(this, e);
        }

        public void OnCommandExecuted(CancelEventArgs e)
        {
            if (CommandExecuted != null) CommandExecuted(this, e);
        }

        /// <summary>
        /// Takes the draw state set by the toggle commands: a cross cursor while drawing.
        /// </summary>
        public void ShouldDraw()
        {
            surface.Cursor = (CanDrawRectangle || CanDrawTextBox) ? Cursors.Cross : null;
            if (DrawStateChanged != null) DrawStateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Captures the whole desktop as the image to edit; what was drawn is cleared.
        /// </summary>
        public void CaptureDesktop()
        {
            var bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
            using (var bitmap = new System.Drawing.Bitmap(bounds.Width, bounds.Height))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.CopyFromScreen(bounds.Left, bounds.Top, 0, 0, bitmap.Size);
                }
                var stream = new MemoryStream();
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                image.Source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
            ClearCapture();
        }

        /// <summary>
        /// Removes the rectangles and text boxes drawn over the image.
        /// </summary>
        public void ClearCapture()
        {
            for (int i = surface.Children.Count - 1; i >= 0; i--)
            {
                if (surface.Children[i] is CustomRect) surface.Children.RemoveAt(i);
            }
            drawing = null;
        }

        /// <summary>
        /// Removes what was drawn and the image itself.
        /// </summary>
        public void ClearImageCapture()
        {
            ClearCapture();
            image.Source = null;
            NewImage = null;
        }

        /// <summary>
        /// Renders the image with what was drawn over it into NewImage.
        /// </summary>
        public void WriteNewImage()
        {
            var size = image.Source != null ? new Size(image.Source.Width, image.Source.Height) : new Size(surface.ActualWidth, surface.ActualHeight);
            if (size.Width < 1 || size.Height < 1) return;

            var render = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
            render.Render(surface);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(render));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            NewImage = new System.Drawing.Bitmap(stream);
        }

        void surface_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!CanEdit || !(CanDrawRectangle || CanDrawTextBox)) return;

            drawing = new CustomRect();
            surface.Children.Add(drawing);
            drawing.UseEditor = CanDrawTextBox;
            drawing.SetStart(e.GetPosition(surface));
            surface.CaptureMouse();
        }

        void surface_MouseMove(object sender, MouseEventArgs e)
        {
            if (drawing != null && e.LeftButton == MouseButtonState.Pressed)
                drawing.Strech(e.GetPosition(surface));
        }

        void surface_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            drawing = null;
            surface.ReleaseMouseCapture();
        }
    }
}
