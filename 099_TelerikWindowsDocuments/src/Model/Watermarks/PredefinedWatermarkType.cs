namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A predefined watermark that DocumentWatermarkSettings.SetPredefinedWatermark fills the settings from. The
    /// sources name no member, so none is declared.
    /// </summary>
    public enum PredefinedWatermarkType
    {
    }
}
