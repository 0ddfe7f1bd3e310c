namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ISlider : IFrameworkElement
    {
        double Value { get; set; }

        /// <summary>
        /// Method form of setting Value, next to the plain property setter.
        /// </summary>
        void SetValue(double value);
    }
}
