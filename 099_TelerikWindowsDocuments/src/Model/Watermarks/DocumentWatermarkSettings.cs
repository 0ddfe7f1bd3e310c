using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The watermark of a header: off (the default), a text or an image.
    /// </summary>
    public class DocumentWatermarkSettings
    {
        public WatermarkType Type { get; set; }

        public WatermarkTextSettings TextSettings { get; set; }

        public WatermarkImageSettings ImageSettings { get; set; }

        /// <summary>
        /// Fills the settings from a predefined watermark. No predefined watermark is declared, so every value is out
        /// of range.
        /// </summary>
        public void SetPredefinedWatermark(PredefinedWatermarkType predefinedType)
        {
            throw new ArgumentOutOfRangeException("predefinedType", predefinedType, "No predefined watermark is known.");
        }
    }
}
