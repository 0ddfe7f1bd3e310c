using System;
using System.Windows;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Adorner
{
    /// <summary>
    /// The image an adorner resized and the size it was given.
    /// </summary>
    public class ImageResizedEventArgs : EventArgs
    {
        public ImageResizedEventArgs(ImageInline targetImageInline, Size newSize)
        {
            this.TargetImageInline = targetImageInline;
            this.NewSize = newSize;
        }

        public ImageInline TargetImageInline { get; private set; }

        public Size NewSize { get; private set; }
    }
}
