namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A radio button: a toggle button that belongs to a group.
    /// </summary>
    public interface IRadioButton : IToggleButton
    {
    }
}
