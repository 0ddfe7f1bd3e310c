/*
 * Virtualizing panel with an integer viewport offset and a double vertical offset, both read-only.
 * SetVerticalOffset is the only way this interface offers to change the vertical offset.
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
    public interface IVirtualizingStackPanel : IFrameworkElement
    {
        int ViewportOffset
        {
            get;
        }

        double VerticalOffset
        {
            get;
        }

        void SetVerticalOffset(double offset);
    }
}
