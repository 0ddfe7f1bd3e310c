/*
 * Passed when the HTML importer needs an image from a URL. It gives the target ImageInline and the
 * address, and a handler that loads the image itself can mark the request Handled.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class LoadImageEventArgs : EventArgs
    {
        public LoadImageEventArgs(ImageInline imageElement, string url)
        {
            this.ImageElement = imageElement;
            this.Url = url;
        }

        public ImageInline ImageElement { get; private set; }

        public string Url { get; private set; }

        /// <summary>
        /// Not set by the constructor, so it is false until a handler sets it.
        /// </summary>
        public bool Handled { get; set; }
    }
}
