namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ITextBlock: IFrameworkElement
    {
        /// <summary>
        /// Redeclares Text from IFrameworkElement to add a setter.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Text as displayed, which can differ from the Text property.
        /// </summary>
        string DisplayedText { get; }
    }
}
