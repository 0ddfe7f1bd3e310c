using System.Windows.Media;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The text of a text watermark and how it is drawn (the watermark UI provider halves the opacity).
    /// </summary>
    public class WatermarkTextSettings
    {
        public string Text { get; set; }

        public Color ForegroundColor { get; set; }

        public FontFamily FontFamily { get; set; }

        public double FontSize { get; set; }

        public double Opacity { get; set; }

        public double RotateAngle { get; set; }
    }
}
