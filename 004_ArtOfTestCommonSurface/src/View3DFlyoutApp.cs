/*
 * Builds a stack of screenshots for the element under the menu and each of its ancestors and hands
 * them to a 3D viewer. Start hides the surface and captures the owner window once. It then crops
 * the element's rectangle, followed by each parent's rectangle made relative to that window, and
 * records in ElementLookup which element each image index belongs to. Exit clears the viewer and
 * the lookup, so Start must come before it. The static helpers crop a bitmap and convert it to a
 * stand-alone BitmapImage.
 */
namespace ArtOfTest.Common.Surface
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.UI.RecordingSurface;
    using System.Collections.Generic;
    using System.Drawing;
    using ArtOfTest.Common.Design.Extensibility;
    using System.Windows.Shapes;

    /// <summary>
    /// Implementation of ICustomUIApp that shows the current element 
    /// and its parents in a 3D view.
    /// </summary>
    internal class View3DFlyoutApp : ICustomUIApp
    {
        #region Fields

        private IMenu _menuHost;
        private ElementViewer3D _viewer;
        private Dictionary<int, HighlightInfo> _elementLookup;

        #endregion

        #region Properties
        /// <summary>
        /// Index 0 is the current element, 1 its parent, and so on up the parent chain, matching
        /// the order of the images passed to the viewer.
        /// </summary>
        internal Dictionary<int, HighlightInfo> ElementLookup
        {
            get { return this._elementLookup; }
            set { this._elementLookup = value; }
        }
        #endregion

        #region IMenuApplication Members
        /// <summary>
        /// Always reports visible; the setter ignores the value.
        /// </summary>
        public bool IsMenuVisable { get { return true; } set { } }
        


        public void Initialize(IMenu menuHost)
        {

            this._menuHost = menuHost;
        }

        public BitmapSource ApplicationIcon
        {
            get { return new BitmapImage(new Uri(@"..\Resources\MenuApps\button02.png", UriKind.Relative)); }
        }

        public BitmapSource ApplicationIconRollover
        {
            get { return new BitmapImage(new Uri(@"..\Resources\MenuApps\button02_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "View 3D"; }
        }

        public bool SupportsFreezeMode
        {
            get { return false; }
        }

        public IMenu Menu { get { return this._menuHost; } }
        #endregion

        #region IWizardApp Members

        public System.Windows.Controls.UserControl Start()
        {
            this._viewer = new ElementViewer3D(this);
            List<BitmapImage> elementImages = new List<BitmapImage>();

            this._elementLookup = new Dictionary<int, HighlightInfo>();

            // The capture is taken with the surface hidden; it is shown again only after every
            // crop is made.
            this._menuHost.Surface.Hide();
            BitmapImage masterScreen = GetBitmapImage(this._menuHost.Surface.OwnerWindow.GetBitmap());

            Int32Rect rect = new Int32Rect(this._menuHost.CurrentElement.Rectangle.X, this._menuHost.CurrentElement.Rectangle.Y, this._menuHost.CurrentElement.Rectangle.Width, this._menuHost.CurrentElement.Rectangle.Height);
            elementImages.Add(Crop(masterScreen, rect));
            // The current element keeps its own HighlightInfo; parents get a new one built from
            // their relative bounds.
            this._elementLookup.Add(elementImages.Count - 1, this._menuHost.CurrentElement);

            ITargetElement tempParent = this._menuHost.CurrentElement.Element.GetParent();
            while (tempParent != null)
            {
                System.Drawing.Rectangle relBounds = this._menuHost.Surface.OwnerWindow.MakeRelative(tempParent.GetRectangle());
                
                Int32Rect newRect = new Int32Rect(relBounds.X, relBounds.Y, relBounds.Width, relBounds.Height);
                // A parent rect is clamped to the capture; with a capture 800 pixels wide, X 700
                // and width 200 becomes width 100. Negative X or Y is moved to 0 without changing
                // the size.
                if (newRect.Width + newRect.X > masterScreen.PixelWidth)
                {
                    newRect.Width = masterScreen.PixelWidth - newRect.X;
                }
                if (newRect.Height + newRect.Y > masterScreen.PixelHeight)
                {
                    newRect.Height = masterScreen.PixelHeight - newRect.Y;
                }
                if (newRect.X < 0)
                    newRect.X = 0;
                if (newRect.Y < 0)
                    newRect.Y = 0;

                // Get the Bitmap
                elementImages.Add(Crop(masterScreen, newRect));
                // The stored bounds are the unclamped relative ones, not the rectangle used for
                // the crop.
                this._elementLookup.Add(elementImages.Count - 1 , new HighlightInfo(tempParent, relBounds, null));
                tempParent = tempParent.GetParent();
            }

            this._menuHost.Surface.Show();
            this._viewer.AddImages(elementImages);
            return this._viewer;
        }

        /// <summary>
        /// Trims rect to the image, then crops; a negative X shrinks the width too, so X -50 width
        /// 200 becomes X 0 width 150. Any exception returns an empty BitmapImage, which keeps image
        /// indexes aligned with the lookup.
        /// </summary>
        public static BitmapImage Crop(BitmapImage masterScreen, Int32Rect rect)
        {
            try
            {
                if (rect.Width + rect.X > masterScreen.PixelWidth)
                {
                    rect.Width = masterScreen.PixelWidth - rect.X;
                }
                if (rect.Height + rect.Y > masterScreen.PixelHeight)
                {
                    rect.Height = masterScreen.PixelHeight - rect.Y;
                }
                if (rect.X < 0)
                {
                    rect.Width += rect.X;
                    rect.X = 0;
                }
                if (rect.Y < 0)
                {
                    rect.Height += rect.Y;
                    rect.Y = 0;
                }

                // create cropped bitmap according to trimmed rect
                CroppedBitmap cb = new CroppedBitmap(masterScreen, rect);

                return GetBitmapImageFromBitmapSource(cb);
            }
            catch (Exception)
            {
                return new BitmapImage();
            }
        }

        /// <summary>
        /// Encodes the source as PNG into memory and decodes a fresh BitmapImage from a copy of
        /// those bytes, so closing the first stream does not affect the result. Decode size comes
        /// from Width and Height, which are in device-independent units, rounded to whole pixels.
        /// </summary>
        public static BitmapImage GetBitmapImageFromBitmapSource(BitmapSource source)
        {
            MemoryStream memStream = new MemoryStream();

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(memStream);

            BitmapImage returnImage = new BitmapImage();
            returnImage.BeginInit();
            returnImage.DecodePixelHeight = Convert.ToInt32(source.Height);
            returnImage.DecodePixelWidth = Convert.ToInt32(source.Width);
            returnImage.StreamSource = new MemoryStream(memStream.ToArray());
            returnImage.EndInit();

            memStream.Close();
            memStream.Dispose();
            return returnImage;
        }

        /// <summary>
        /// Converts through an in-memory BMP and disposes the given bitmap, so the caller must not
        /// use it afterwards.
        /// </summary>
        private BitmapImage GetBitmapImage(System.Drawing.Bitmap bitmap)
        {
            System.Drawing.Bitmap master = bitmap;
            MemoryStream memStream = new MemoryStream();
            master.Save(memStream, System.Drawing.Imaging.ImageFormat.Bmp);

            BitmapImage returnImage = new BitmapImage();
            returnImage.BeginInit();
            returnImage.DecodePixelHeight = master.Height;
            returnImage.DecodePixelWidth = master.Width;
            returnImage.StreamSource = new MemoryStream(memStream.ToArray());
            returnImage.EndInit();
            master.Dispose();
            memStream.Dispose();
            return returnImage;
        }

        public UserControl UI { get { return this._viewer; } }

        // OnManager Close
        public void Exit()
        {
            // Needs a viewer and lookup from an earlier Start; both are released and set to null.
            this._viewer.Images.Clear();
            this._viewer.Clean();
            this._viewer = null;
            this._elementLookup.Clear();
            this._elementLookup = null;
        }

        public TechnologyType Technology
        {
            get { return TechnologyType.Web; }
        }

        public bool TechnologySpecific
        {
            get { return false; }
        }

        #endregion
    }
}
