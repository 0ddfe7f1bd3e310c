namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A rich text box.
    /// </summary>
    public interface IRichTextBox : IControl
    {
    }
}
