using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing.Imaging;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Specifies what should be recorded as the state of the browser
    /// </summary>
    [Serializable]
    internal class BrowserState : ISerializable
    {
        /// <summary>
        /// Shared DomOnly state for a minimal page. It has no image, and its key is the hash of
        /// that markup.
        /// </summary>
        static BrowserState _empty;
        string _dom;
        string _key;
        byte[] _imageBytes;
        [NonSerialized]
        Bitmap _bitmap;
        BrowserStateCaptureMode _mode;

        static BrowserState()
        {
            _empty = new BrowserState("<Html></Html>");
        }

        #region Ctors

        /// <summary>
        /// Starts with an empty DOM and key rather than null, so Key.GetHashCode and Equals work on
        /// any state.
        /// </summary>
        internal BrowserState()
        {
            _dom = string.Empty;
            _key = string.Empty;
        }

        BrowserState(string DOM) : this(DOM, null, BrowserStateCaptureMode.DomOnly) { }

        BrowserState(string DOM, Bitmap visualState, BrowserStateCaptureMode mode)
            : this()
        {
            // DOM and key are only filled when the DOM is captured. ImageOnly states keep the
            // empty key, so Equals treats any two of them as the same.
            if (mode != BrowserStateCaptureMode.ImageOnly)
            {
                _dom = DOM;
                // Generate a unique key for this dom
                _key = ArtOfTest.Common.Utils.GenerateHash(_dom);
            }

            // A DomOnly state never holds a bitmap, even when one is passed in.
            if (mode != BrowserStateCaptureMode.DomOnly)
            {
                _bitmap = visualState;

            }
            _mode = mode;


        }

        #endregion Ctors

        #region Public Properties

        /// <summary>
        /// Compressed again on every read.
        /// </summary>
        public string CompressedDOM
        {
            get
            {
                return Serialization.GZipString(_dom);
            }
        }
        public string DOMState
        {
            get
            {
                return _dom;
            }
        }

        public string Key
        {
            get
            {
                return _key;
            }
        }

        public BrowserStateCaptureMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        public Image VisualImage
        {
            get
            {
                return _bitmap;
            }
        }


        #endregion PublicProperties

        #region Public Methods

        /// <summary>
        /// Returns whether or not the given object is equal to current
        /// browser state. Comparing completely insensitive to the 'mode' property.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            BrowserState bs = obj as BrowserState;

            if (bs == null) return false;

            // Equality rests only on the key, the hash of the DOM. Mode and image are not
            // compared, so two captures of the same markup are equal even when their screenshots
            // differ.
            return (bs.Key == _key);
        }

        /// <summary>
        /// Retrieve the hash code for the current object
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return _key.GetHashCode();
        }

        /// <summary>
        /// Returns a memory stream containing the actual bitmap (if any), compressed.
        /// </summary>
        /// <returns></returns>
        public MemoryStream GetBitmapAsMemoryStream(int compressionRatio)
        {
            // Returns null when there is no bitmap, which is the case for DomOnly captures.
            if (_bitmap != null)
            {
                return Utils.CompressBitmap(_bitmap, compressionRatio);
            }

            return null;
        }

        /// <summary>
        /// Annotates the image in this Browser state by drawing RED rectangles around the
        /// given elements.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="message"></param>
        public void AnnotateImage(Browser ownerBrowser, List<Element> elements, string message, Rectangle firstElementRects, bool ensureVisible)
        {
            Graphics g = Graphics.FromImage(_bitmap);
            // A single element with a known rectangle is drawn exactly as given, with no window
            // offset and no inflation.
            if (elements.Count == 1 && firstElementRects != Rectangle.Empty)
            {
                // A single element comes with its rectangle already known, so draw it as given.
                g.DrawRectangle(new Pen(Brushes.Red, 4), firstElementRects);
            }
            else
            {
                // need to account for the relative positioning of elements to the 
                // window.
                Point windowOffset = ownerBrowser.Window.Location;
                foreach (Element element in elements)
                {

                    #region 28-30-2012

                    Rectangle er = element.GetRectangle();

                    // If we need to ensure visible, then check to see if the element is already within the viewpoint.
                    // If it is not, scroll it into view and recapture the image of the window.
                    if (ensureVisible)
                    {
                        // Is the element contained inside the current browser window?
                        if (!ownerBrowser.Window.Rectangle.Contains(er))
                        {
                            // Bring the element into view first, or else it will never be highlighted.
                            ownerBrowser.Actions.ScrollToVisible(element);

                            // Recapture the image of the browser window
                            _bitmap = ownerBrowser.Window.GetBitmap();

                            // Update the image graphics object to account for the new image
                            g = Graphics.FromImage(_bitmap);

                            // Let's now Re-get the element rectangle so that it takes into accound the new scroll/window locations.
                            er = element.GetRectangle();
                        }

                    }

                    // Moves screen coordinates to bitmap coordinates, then grows the box by 4 px
                    // on each side so the 4 px pen does not cover the element. Example: an element
                    // at (110,220), 50x20, in a window at (100,200) is drawn at (6,16), 58x28.
                    er.Offset(-1 * windowOffset.X, -1 * windowOffset.Y);
                    er.Inflate(4, 4);
                    g.DrawRectangle(new Pen(Brushes.Red, 4), er);
                    #endregion 28-30-2012

                }


               
            }
            g.Dispose();
        }
        #endregion PublicMethods

        #region Private Methods
        void ImageToBinary()
        {
            // Save bmp to binary
            if (_bitmap != null)
            {
                MemoryStream ms = new MemoryStream();
                _bitmap.Save(ms, ImageFormat.Png);
                _imageBytes = ms.ToArray();
                ms.Close();
            }
        }

        void BinaryToImage()
        {
            // Set bmp from binary
            if (_imageBytes != null)
            {
                // Copied into a new Bitmap because an image made by Image.FromStream needs its
                // stream for its whole life. The copy does not.
                _bitmap = new Bitmap(Image.FromStream(new MemoryStream(_imageBytes)));
            }
        }
        #endregion Private Methods

        #region static Methods
        /// <summary>
        /// Converts a string compressed dom into a "BrowserState" object
        /// </summary>
        public static BrowserState FromCompressed(string compressedDOM, string key)
        {
            // The key is taken as given, not recomputed from the DOM, so it must be the key that
            // was stored with this compressed DOM.
            return new BrowserState()
            {
                _key = key,
                _dom = Serialization.UnGZipString(compressedDOM),
                Mode = BrowserStateCaptureMode.DomOnly
            };
        }
        /// <summary>
        /// Generate a browser state object from a given browser instance. The mode parameter
        /// will control how the state is generated.
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static BrowserState FromBrowser(Browser browser, BrowserStateCaptureMode mode, bool optimizeDOMForStorage)
        {
            Bitmap bmp = null;
            // Take snapshot of the browser window if we are in image mode.
            if (mode != BrowserStateCaptureMode.DomOnly)
            {
                bmp = browser.Window.GetBitmap();
            }

            return new BrowserState(browser.ViewSourceString, bmp, mode);



        }
        public static BrowserState Empty
        {
            get
            {
                return _empty;
            }
        }

        #endregion Static Methods

        #region ISerializable Members
        // The special constructor is used to deserialize values. 
        public BrowserState(SerializationInfo info, StreamingContext context)
        {
            // Field names must match those written in GetObjectData. The bitmap is rebuilt from
            // the PNG bytes, because the Bitmap field itself is not serialized.
            _dom = info.GetString("_dom");
            _key = info.GetString("_key");
            _mode = (BrowserStateCaptureMode)info.GetValue("_mode", typeof(BrowserStateCaptureMode));
            _imageBytes = (byte[])info.GetValue("_imageBytes", typeof(byte[]));
            BinaryToImage();

        }
        /// <summary>
        /// The bitmap is not serializable here, so it is turned into PNG bytes first. The bytes
        /// stay null when there is no image.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Use the AddValue method to specify serialized values.
            info.AddValue("_dom", _dom);
            info.AddValue("_key", _key);
            info.AddValue("_mode", _mode);
            // Convert image to binary
            ImageToBinary();

            info.AddValue("_imageBytes", _imageBytes);

        }

        #endregion
    }
}
