using System.Windows;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A document element that shows an image (inline or floating): the image data and its format, the
    /// shown size and rotation.
    /// </summary>
    public interface IImageDocumentElement
    {
        byte[] ImageBytes { get; set; }

        BitmapImage ImageSource { get; }

        string Extension { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        Size Size { get; set; }

        double RotateAngle { get; set; }

        RadDocument GetRootDocument();

        void SetImageSource(BitmapImage newImageSource);
    }
}
