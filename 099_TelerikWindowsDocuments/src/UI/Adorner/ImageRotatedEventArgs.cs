using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Adorner
{
    /// <summary>
    /// The image an adorner rotated and its new angle in degrees.
    /// </summary>
    public class ImageRotatedEventArgs : EventArgs
    {
        public ImageRotatedEventArgs(ImageInline targetImageInline, double newAngle)
        {
            this.TargetImageInline = targetImageInline;
            this.NewAngle = newAngle;
        }

        public ImageInline TargetImageInline { get; private set; }

        public double NewAngle { get; private set; }
    }
}
