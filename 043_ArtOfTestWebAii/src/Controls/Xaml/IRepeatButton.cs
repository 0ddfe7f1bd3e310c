namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IRepeatButton : IFrameworkElement
    {
        /// <summary>
        /// holdTime sets how long the press lasts before release.
        /// </summary>
        void UserPress(int holdTime);
    }
}
