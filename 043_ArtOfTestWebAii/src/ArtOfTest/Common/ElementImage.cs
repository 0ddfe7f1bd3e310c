using System;
using System.Linq;
using System.Windows;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Defines the details of using/manipulating element images.
    /// </summary>
    public class ElementImage
    {
        /// <summary>
        /// Gets/Sets the scale of the screen that this image was taken from.
        /// </summary>
        public float ScreenScale { get; set; }

        /// <summary>
        /// Gets/Sets the image bytes.
        /// </summary>
        public byte[] Image { get; set; }

        /// <summary>
        /// Gets/Sets the os version that this image was taken from.
        /// </summary>
        public Version OsVersion { get; set; }
    }
}
