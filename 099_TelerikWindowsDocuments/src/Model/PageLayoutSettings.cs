namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// Represents the settings of the current layout of the page.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [TypeConverter(typeof(PageLayoutSettingsConverter))]
    [Browsable(false)]
    [System.Obsolete("This class is obsolete. Please use RadDocument.SectionDefaultPageSize property instead.")]
    public class PageLayoutSettings
    {
        /// <summary>
        /// When set, Width and Height read and write the document's SectionDefaultPageSize; the
        /// local fields only keep the last written values.
        /// </summary>
        private RadDocument ownerDocument;
        private double width;
        private double height;

        /// <summary>
        /// Gets or sets the width of the page.
        /// </summary>
        public float Width
        {
            get
            {
                if (this.ownerDocument != null)
                {
                    return (float)this.ownerDocument.SectionDefaultPageSize.Width;
                }

                return (float)this.width;
            }
            set
            {
                // The local field is written even when a document owns the settings, so Size and a
                // later SetOwnerDocument use this value.
                this.width = (double)value;

                if (this.ownerDocument != null)
                {
                    // Replaces only the width and keeps the document's current height.
                    this.ownerDocument.SectionDefaultPageSize = new Size(this.width, this.ownerDocument.SectionDefaultPageSize.Height);
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of the page.
        /// </summary>
        public float Height
        {
            get
            {
                if (this.ownerDocument != null)
                {
                    return (float)this.ownerDocument.SectionDefaultPageSize.Height;
                }

                return (float)this.height;
            }
            set
            {
                this.height = (double)value;

                if (this.ownerDocument != null)
                {
                    this.ownerDocument.SectionDefaultPageSize = new Size(this.ownerDocument.SectionDefaultPageSize.Width, this.height);
                }
            }
        }

        /// <summary>
        /// Gets the size of the page.
        /// </summary>
        public SizeF Size
        {
            // Reads the local fields, never the owner document, so it can differ from Width and
            // Height when a document is attached.
            get
            {
                return new SizeF((float)this.width, (float)this.height);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageLayoutSettings"/> class with by default A4 paper type.
        /// </summary>
        public PageLayoutSettings()
            : this(PaperTypes.A4)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageLayoutSettings"/> class.
        /// </summary>
        /// <param name="paperType">The size of the page.</param>
        public PageLayoutSettings(PaperTypes paperType)
        {
            Size paperSize = PaperTypeConverter.ToSize(paperType);
            this.width = paperSize.Width;
            this.height = paperSize.Height;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageLayoutSettings"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public PageLayoutSettings(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public PageLayoutSettings(PageLayoutSettings originalSettings)
        {
            this.CopyProperties(originalSettings);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageLayoutSettings"/> class.
        /// </summary>
        /// <param name="radDocument">The <see cref="RadDocument"/>.</param>
        public PageLayoutSettings(RadDocument radDocument)
        {
            // The local width and height stay 0 here; Size returns 0 x 0 until the setters are
            // used.
            this.ownerDocument = radDocument;
        }

        /// <summary>
        /// Attaching pushes the local size into the document, overwriting its current default page
        /// size.
        /// </summary>
        internal void SetOwnerDocument(RadDocument radDocument)
        {
            this.ownerDocument = radDocument;

            this.ownerDocument.SectionDefaultPageSize = new Size(this.width, this.height);
        }

        private void CopyProperties(PageLayoutSettings fromSettings, PageLayoutSettings toSettings)
        {
            // Goes through the public setters, so a target with an owner document also updates
            // that document.
            toSettings.Width = fromSettings.Width;
            toSettings.Height = fromSettings.Height;
        }

        public void CopyProperties(PageLayoutSettings fromSettings)
        {
            this.CopyProperties(fromSettings, this);
        }
    }
}
