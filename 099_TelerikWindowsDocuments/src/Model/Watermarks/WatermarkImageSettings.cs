using System.Windows.Media;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The picture of an image watermark and its size; every image watermark is drawn at the normal opacity.
    /// </summary>
    public class WatermarkImageSettings
    {
        public const double NormalWatermarkOpacity = 1;

        public ImageSource ImageSource { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}
