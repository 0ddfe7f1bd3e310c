namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A day button in a calendar's month view.
    /// </summary>
    public interface ICalendarDayButton : IButton
    {
    }
}
