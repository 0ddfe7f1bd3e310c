/*
 * Carries one image being written to HTML. Handlers can set the Src, Alt and Title strings, while
 * the source ImageInline stays fixed after construction.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class ImageExportingEventArgs : EventArgs
    {
        public ImageExportingEventArgs(ImageInline image)
        {
            this.Image = image;
        }

        /// <summary>
        /// Starts as null. The constructor sets only Image.
        /// </summary>
        public string Src { get; set; }

        public string Alt { get; set; }

        public string Title { get; set; }

        public ImageInline Image { get; private set; }
    }
}
