namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// An item (page header and content) of a tab control.
    /// </summary>
    public interface ITabItem : IContentControl
    {
    }
}
