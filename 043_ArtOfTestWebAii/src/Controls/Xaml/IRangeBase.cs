/*
 * Control whose Value goes with Minimum and Maximum bounds and SmallChange and LargeChange step
 * sizes, all doubles and each readable and settable.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IRangeBase: IControl
    {
        double Minimum { get; set; }
        double Maximum { get; set; }
        double SmallChange { get; set; }
        double LargeChange { get; set; }
        double Value { get; set; }
    }
}
