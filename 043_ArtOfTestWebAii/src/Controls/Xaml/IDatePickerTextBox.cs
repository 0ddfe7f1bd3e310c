namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// The text box part of a date picker.
    /// </summary>
    public interface IDatePickerTextBox : ITextBox
    {
    }
}
