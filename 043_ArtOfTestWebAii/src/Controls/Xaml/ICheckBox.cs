namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A check box: a toggle button with a check mark.
    /// </summary>
    public interface ICheckBox : IToggleButton
    {
    }
}
