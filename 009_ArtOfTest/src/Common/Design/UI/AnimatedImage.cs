using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// An image that plays an animated bitmap (a GIF such as the recorder's loading wheel): it shows the bitmap's
    /// current frame and moves to the next one as the framework's image animator says the frame changed. A still
    /// bitmap is shown as it is.
    /// </summary>
    public class AnimatedImage : System.Windows.Controls.Image
    {
        private Bitmap _animatedBitmap;

        public Bitmap AnimatedBitmap
        {
            get { return _animatedBitmap; }
            set
            {
                if (_animatedBitmap != null)
                {
                    ImageAnimator.StopAnimate(_animatedBitmap, OnFrameChanged);
                }
                _animatedBitmap = value;
                Source = value == null ? null : CurrentFrame(value);
                if (value != null && ImageAnimator.CanAnimate(value))
                {
                    ImageAnimator.Animate(value, OnFrameChanged);
                }
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            // The animator calls from its own thread; the frame is taken and shown on the image's.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Bitmap bitmap = _animatedBitmap;
                if (bitmap != null)
                {
                    ImageAnimator.UpdateFrames(bitmap);
                    Source = CurrentFrame(bitmap);
                }
            }));
        }

        private static BitmapSource CurrentFrame(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                BitmapImage frame = new BitmapImage();
                frame.BeginInit();
                frame.CacheOption = BitmapCacheOption.OnLoad;
                frame.StreamSource = stream;
                frame.EndInit();
                frame.Freeze();
                return frame;
            }
        }
    }
}
