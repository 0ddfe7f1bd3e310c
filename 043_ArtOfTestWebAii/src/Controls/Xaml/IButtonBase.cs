namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Base for button interfaces; adds only the pressed state on top of content.
    /// </summary>
    public interface IButtonBase : IContentControl
    {
        /// <summary>
        /// Reflects actual state of the downward or pressed state of the button.
        /// </summary>
        bool IsPressed
        {
            get;
            set;
        }
    }
}
