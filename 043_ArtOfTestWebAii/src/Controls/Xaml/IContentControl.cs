namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A control that holds a single content item (WPF and Silverlight ContentControl).
    /// </summary>
    public interface IContentControl : IControl
    {
    }
}
