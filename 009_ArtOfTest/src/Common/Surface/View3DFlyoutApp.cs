/*
 * Captures the host window once and shows the current element and each of its ancestors as
 * separate cropped images in a 3D viewer. Start hides the recording surface, grabs the owner
 * window's bitmap and crops the current element's rectangle. It then crops each parent's
 * rectangle, converted with MakeRelative and clipped to the bitmap, before showing the surface
 * again. Image i in the viewer pairs with key i in the element lookup, and 0 is the element
 * itself. Initialize must run before Start because Start reads the menu host, and Exit clears the
 * viewer and the lookup until the next Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design.UI;
using System.Windows.Controls;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Windows;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Surface
{
    internal class View3DFlyoutApp : ICustomUIApp, IMenuApplication
    {
        IMenu _menuHost;
        ElementViewer3D _viewer;
        /// <summary>
        /// The key is the image index in the viewer. Each Start rebuilds it and Exit sets it to
        /// null.
        /// </summary>
        Dictionary<int, HighlightInfo> _elementLookup;

        internal Dictionary<int, HighlightInfo> ElementLookup
        {
            get
            {
                return _elementLookup;
            }

            set
            {
                _elementLookup = value;
            }
        }

        #region IMenuApplication Members
        /// <summary>
        /// Always reports visible, and the setter ignores assignments.
        /// </summary>
        public bool IsMenuVisable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public void Initialize(IMenu menuHost)
        {
            this._menuHost = menuHost;
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new BitmapImage(new Uri("..\\Resources\\MenuApps\\button02.png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new BitmapImage(new Uri("..\\Resources\\MenuApps\\button02_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "View 3D"; }
        }

        public bool SupportsFreezeMode
        {
            get { return false; }
        }

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        /// <summary>
        /// The surface is hidden before the screenshot so that it does not appear in the captured
        /// bitmap, and it is shown again once every crop is taken.
        /// </summary>
        public UserControl Start()
        {
            _viewer = new ElementViewer3D(this);

            List<BitmapImage> images = new List<BitmapImage>();

            _elementLookup = new Dictionary<int, HighlightInfo>();

            // Add the top level element first
            _menuHost.Surface.Hide();
            BitmapImage masterScreen = GetBitmapImage( _menuHost.Surface.OwnerWindow.GetBitmap());
            images.Add(Crop(
                masterScreen,
                new System.Windows.Int32Rect(
                    (int)_menuHost.CurrentElement.Rectangle.X,
                    (int)_menuHost.CurrentElement.Rectangle.Y,
                    (int)_menuHost.CurrentElement.Rectangle.Width,
                    (int)_menuHost.CurrentElement.Rectangle.Height)));

            // The current element gets key 0 because it is the first image added.
            _elementLookup.Add(images.Count - 1, _menuHost.CurrentElement);

            // Get the list of parent elements in the node hierarchy
            for(ITargetElement p = _menuHost.CurrentElement.Element.GetParent();p!=null;p = p.GetParent())
            {
                // The rectangle r from MakeRelative is what gets stored in HighlightInfo. Only the
                // copy int32R is clipped for cropping.
                System.Drawing.Rectangle r = _menuHost.Surface.OwnerWindow.MakeRelative(p.GetRectangle());
                Int32Rect int32R = new System.Windows.Int32Rect(r.X, r.Y,r.Width, r.Height);
                // Clips the right and bottom edges, then moves a negative X or Y to 0 without
                // shrinking the size, and Crop clips again afterward. Example on an 800-px-wide
                // bitmap: X=-20, Width=900 gives Width 820 here with X=0, and Crop then cuts Width
                // to 800.
                if (int32R.Width + int32R.X > masterScreen.PixelWidth)
                {
                    int32R.Width = masterScreen.PixelWidth - int32R.X;
                }
                if (int32R.Height + int32R.Y > masterScreen.PixelHeight)
                {
                    int32R.Height = masterScreen.PixelHeight - int32R.Y;
                }
                if (int32R.X < 0)
                {
                    int32R.X = 0;
                }
                if (int32R.Y < 0)
                {
                    int32R.Y = 0;
                }
                images.Add(Crop(
                    masterScreen,
                    int32R));

                // Each ancestor's key is its image index, going up one level per image until
                // GetParent returns null.
                _elementLookup.Add(images.Count - 1, new HighlightInfo(p, r, null));
            }

            _menuHost.Surface.Show();
            
            _viewer.AddImages(images);

            return _viewer;
        }

        /// <summary>
        /// Example on a 1000×600 image: rect (-50, 10, 200, 100) passes the right-edge check (150 ≤
        /// 1000) and becomes (0, 10, 150, 100), while rect (900, 0, 300, 50) has its Width cut to
        /// 100.
        /// </summary>
        public static BitmapImage Crop(BitmapImage masterScreen, System.Windows.Int32Rect rect)
        {
            try
            {
                // Negative X/Y are set to 0 and the size is cut by the part that lay off the image.
                // If CroppedBitmap still throws, the catch turns that into an empty image instead
                // of failing the whole view.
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

                CroppedBitmap cb = new CroppedBitmap(masterScreen, rect);
                return GetBitmapImageFromBitmapSource(cb);
            }
            catch (Exception)
            {
                return new BitmapImage();
            }
        }

        /// <summary>
        /// Round-trips the source through an in-memory PNG to get a BitmapImage whose decode size
        /// comes from the source's Width and Height. The bytes are copied into a fresh MemoryStream
        /// that stays open for the image, since the first stream is disposed before returning.
        /// </summary>
        public static BitmapImage GetBitmapImageFromBitmapSource(BitmapSource source)
        {
            MemoryStream ms = new MemoryStream();
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));

            encoder.Save(ms);

            BitmapImage ret = new BitmapImage();
            ret.BeginInit();
            ret.DecodePixelHeight = Convert.ToInt32(source.Height);
            ret.DecodePixelWidth = Convert.ToInt32(source.Width);
            ret.StreamSource = new MemoryStream(ms.ToArray());
            ret.EndInit();

            ms.Close();
            ms.Dispose();
            return ret;
        }

        /// <summary>
        /// Takes ownership of bitmap: it is saved as BMP into memory, decoded into a BitmapImage at
        /// its own pixel size and then disposed, so callers must not use it afterward.
        /// </summary>
        private BitmapImage GetBitmapImage(Bitmap bitmap)
        {
            Bitmap source = bitmap;
            MemoryStream ms = new MemoryStream();
            source.Save(ms, ImageFormat.Bmp);

            BitmapImage ret = new BitmapImage();
            ret.BeginInit();
            ret.DecodePixelHeight = source.Height;
            ret.DecodePixelWidth = source.Width;
            ret.StreamSource = new MemoryStream(ms.ToArray());
            ret.EndInit();


            source.Dispose();
            ms.Dispose();
            return ret;
        }

        public System.Windows.Controls.UserControl UI
        {
            get { return _viewer; }
        }

        /// <summary>
        /// After Exit, UI returns null and the lookup is gone until Start runs again.
        /// </summary>
        public void Exit()
        {
            _viewer.Images.Clear();
            _viewer.Clean();
            _viewer = null;

            _elementLookup.Clear();
            _elementLookup = null;
        }

        public TechnologyType Technology
        {
            get { return TechnologyType.Html; }
        }
        #endregion

        public bool TechnologySpecific
        {
            get { return false; }
        }
    }
}
