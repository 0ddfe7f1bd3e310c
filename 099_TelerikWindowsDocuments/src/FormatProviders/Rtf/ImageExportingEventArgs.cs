/*
 * Carries one image's bytes and file extension during RTF export. Both can be replaced by a
 * handler, and IsInCompatibilityGroup starts false because the constructor leaves it unset.
 */
using System;

namespace Telerik.Windows.Documents.FormatProviders.Rtf
{
    public class ImageExportingEventArgs : EventArgs
    {
        public ImageExportingEventArgs(byte[] imageBytes, string extension)
        {
            this.ImageBytes = imageBytes;
            this.Extension = extension;
        }

        public byte[] ImageBytes { get; set; }

        public string Extension { get; set; }

        public bool IsInCompatibilityGroup { get; set; }
    }
}
