namespace Telerik.Windows.Documents.Model
{
    using System;
#if !SILVERLIGHT
    using System.ComponentModel;
#endif
    using System.IO;
    using System.Windows;
    using System.Windows.Media.Imaging;

    using Telerik.Windows.Documents;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Media.Imaging;
    using Telerik.Windows.Documents.Utils;
    using Telerik.Windows.Documents.Imaging;

    /// <summary>
    /// Represents an image in the document.
    /// </summary>
    public class ImageInline : Inline, IImageDocumentElement, ISupportInitialize
    {
        internal const int DefaultImageSize = 10;

        private double width;
        private double height;
        private double rotateAngle;
        private byte[] imageBytes;
        private Uri uriSource;
        private BitmapImage imageSource;
        private bool isUriValid;
        private string alt;
        private string title;

        private string xamlRawData;
        private bool isInitializing;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Obsolete("Use HyperlinkRangeStart/HyperlinkRangeEnd inlines instead.")]
        public string URL
        {
            get
            {
                return this.URLInternal;
            }
            set
            {
                this.URLInternal = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Obsolete("Use HyperlinkRangeStart/HyperlinkRangeEnd inlines instead.")]
        public HyperlinkTargets Target
        {
            get
            {
                return this.HyperlinkTarget;
            }
            set
            {
                this.TargetInternal = value;
            }
        }

        [XamlSerializable]
        public Uri UriSource
        {
            get
            {
                return this.uriSource;
            }
            set
            {
                if (value != null)
                {
                    this.uriSource = value;
                    this.isUriValid = true;

                    if (!this.isInitializing)
                    {
                        this.SetStreamFromUriSource();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the source image of the element. Aids the serialization process.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BitmapImage ImageSource
        {
            get
            {
                return this.imageSource;
            }
            private set
            {
                this.imageSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the image.
        /// </summary>
        [XamlSerializable]
        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// Gets or sets the height of the image.
        /// </summary>
        [XamlSerializable]
        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// Gets or sets the rotation of the image.
        /// </summary>
        [XamlSerializable(0d)]
        public double RotateAngle
        {
            get
            {
                return this.rotateAngle;
            }
            set
            {
                this.rotateAngle = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// Gets or sets the size of the image element.
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size(this.width, this.height);
            }
            set
            {
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }

        /// <summary>
        /// Gets the extension of the image. This extension is defined from the file format of the image.
        /// </summary>
        [XamlSerializable]
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the raw data of the image encoded with Base64.
        /// </summary>
        [XamlSerializable]
        public string RawData
        {
            get
            {
                if (this.imageBytes == null)
                {
                    return string.Empty;
                }

                return System.Convert.ToBase64String(this.imageBytes);
            }
            set
            {
                this.xamlRawData = value;

                if (!this.isInitializing)
                {
                    this.InitFromXamlRawData();
                }
            }
        }

        [XamlSerializable]
        public string Alt
        {
            get
            {
                return this.alt;
            }
            set
            {
                this.alt = value;   
            }
        }

        [XamlSerializable]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        byte[] IImageDocumentElement.ImageBytes
        {
            get
            {
                return this.imageBytes;
            }
            set
            {
                this.imageBytes = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ImageInline class.
        /// </summary>
        public ImageInline()
        {
            this.Extension = null;
            this.imageBytes = new byte[0];
        }

        /// <summary>
        /// Initializes a new instance of the ImageInline class from URI.
        /// </summary>
        public ImageInline(Uri uriSource)
            : this()
        {
            this.UriSource = uriSource;
        }

        /// <summary>
        /// Initializes a new instance of the ImageInline class.
        /// </summary>
        /// <param name="inputStream">The input stream containing the image data.</param>
        public ImageInline(Stream inputStream)
            : this(inputStream, new Size(0, 0), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ImageInline class.
        /// </summary>
        /// <param name="inputStream">The input stream containing the image data.</param>
        /// <param name="size">The size of the image.</param>
        /// <param name="extension">The extension of the image which defines the file format of the image. This extension could be .png, .jpg, .bmp or .gif.</param>
        public ImageInline(Stream inputStream, Size size, string extension)
        {
            this.Init(inputStream, size, extension);
        }

        /// <summary>
        /// Initializes a new instance of the ImageInline class.
        /// </summary>
        /// <param name="writableBitmap">The <see cref="WriteableBitmap"/>.</param>
        public ImageInline(WriteableBitmap writableBitmap)
        {
            RadBitmap bitmap = new RadBitmap(writableBitmap);

            using (MemoryStream stream = new MemoryStream())
            {
                PngHelper.Encode(bitmap, stream);

                stream.Seek(0, SeekOrigin.Begin);
                this.Init(stream, new Size(writableBitmap.PixelWidth, writableBitmap.PixelHeight), null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the ImageInline class. This constructor is useful for deep copies of an image element.
        /// </summary>
        /// <param name="originalImage">The image element from which to copy the property values.</param>
        public ImageInline(ImageInline originalImage)
        {
            this.CopyPropertiesFrom(originalImage);
        }

        /// <summary>
        /// Initializes the image.
        /// </summary>
        public void Init(Stream inputStream, string extension)
        {
            ImageDocumentElementHelper.InitInternal(this, inputStream.GetBytes(), this.Size, extension, true);
        }

        /// <summary>
        /// Initializes the image.
        /// </summary>
        public void Init(Stream inputStream, Size size, string extension)
        {
            ImageDocumentElementHelper.InitInternal(this, inputStream.GetBytes(), size, extension, true);
        }

        /// <summary>
        /// Gets the bytes of the image. 
        /// </summary>
        public byte[] GetBytes()
        {
            if (this.imageBytes != null)
            {
                return (byte[])this.imageBytes.Clone();
            }

            return new byte[0];
        }

        private void InitFromXamlRawData()
        {
            byte[] rawData = null;

            try
            {
                rawData = System.Convert.FromBase64String(this.xamlRawData);
            }
            catch (System.FormatException)
            {
                rawData = new byte[0];
            }

            ImageDocumentElementHelper.InitInternal(this, rawData, this.Size, this.Extension, true);

            // The serialization converts to null string to String.Empty. This breaks the behavior of the conversion. We want
            // to avoid this.
            this.xamlRawData = null;
        }

        /// <summary>
        /// Creates new instance of ImageInline.
        /// </summary>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new ImageInline();
        }

        /// <summary>
        /// Copies the properties from the given element.
        /// </summary>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            ImageInline fromImage = (ImageInline)fromElement;

            base.CopyPropertiesFromOverride(fromElement);

            this.Extension = fromImage.Extension;
            this.width = fromImage.Width;
            this.height = fromImage.Height;
            this.rotateAngle = fromImage.RotateAngle;
            this.imageBytes = fromImage.imageBytes;
            this.imageSource = fromImage.imageSource;
            this.isUriValid = fromImage.isUriValid;

            if (this.imageBytes == null || this.imageSource == null)
            {
                this.UriSource = fromImage.UriSource;
            }
            else
            {
                this.uriSource = fromImage.UriSource;
            }

            this.Alt = fromImage.Alt;
            this.Title = fromImage.Title;
        }

        internal void CopyPropertiesFromSkipData(ImageInline fromImage)
        {
            base.CopyPropertiesFromOverride(fromImage);
            this.Tag = fromImage.Tag;
            this.Extension = fromImage.Extension;
            this.Alt = fromImage.Alt;
            this.Title = fromImage.Title;
        }

        /// <summary>
        /// Copies the content from the given element.
        /// </summary>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            ImageInline fromImage = (ImageInline)fromElement;
            this.ImageSource = fromImage.ImageSource;
        }

        public override LayoutBox CreateLayoutBox(DocumentStructure.DocumentStructureCollection documentCollection)
        {
            return new ImageLayoutBox(this, documentCollection);
        }

        private void SetStreamFromUriSource()
        {
            if (!this.isUriValid)
            {
                return;
            }

            ResourceStreamLocator streamLocator = new ResourceStreamLocator(this.UriSource);
            streamLocator.StreamReady +=
                (s, e) =>
                    {
                        using (Stream stream = e.Stream ?? new MemoryStream())
                        {
                            using (Stream memoryStream = stream.ToMemoryStream())
                            {
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                this.InitImageElementFromUriStream(memoryStream);
                            }
                        }
                    };
            streamLocator.GetStreamAsync();
        }

        private void InitImageElementFromUriStream(Stream stream)
        {
            ImageDocumentElementHelper.InitInternal(this, stream.GetBytes(), this.Size, this.Extension, false);

            // If the stream length is 0 the URI in invalid, and we should not load the image when it is needed.
            this.isUriValid = stream.Length != 0;
        }

        void IImageDocumentElement.SetImageSource(BitmapImage newImageSource)
        {
            this.ImageSource = newImageSource;
        }

        void ISupportInitialize.BeginInit()
        {
            this.BeginInitialization();
        }

        void ISupportInitialize.EndInit()
        {
            this.EndInitialization();
        }

        internal void BeginInitialization()
        {
            this.isInitializing = true;
        }

        internal void EndInitialization()
        {
            this.isInitializing = false;

            if (this.imageBytes == null || this.imageBytes.Length == 0)
            {
                if (this.isUriValid)
                {
                    this.SetStreamFromUriSource();
                }
            }

            if (this.xamlRawData != null)
            {
                this.InitFromXamlRawData();
            }
        }
    }
}
