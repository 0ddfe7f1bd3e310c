namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    
    /// <summary>
    /// Exposes the link target as a read-only string, not as a Uri.
    /// </summary>
    public interface IHyperlinkButton : IFrameworkElement
    {
        /// <summary>
        /// Represents the actual nav uri of the hyperlink button.
        /// </summary>
        string NavigateUri
        {
            get;
        }
    }
}
