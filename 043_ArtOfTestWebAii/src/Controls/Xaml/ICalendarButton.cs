namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A month or year button in a calendar's year and decade views.
    /// </summary>
    public interface ICalendarButton : IButton
    {
    }
}
