namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Which watermark a header shows on its pages.
    /// </summary>
    public enum WatermarkType
    {
        Off,
        TextWatermark,
        ImageWatermark,
    }
}
