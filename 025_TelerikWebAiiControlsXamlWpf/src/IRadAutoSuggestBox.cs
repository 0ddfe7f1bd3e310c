/*
 * Declares the parts that an auto-suggest box wrapper exposes: its query and clear buttons, and
 * the element that holds the text box.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{

    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    using ArtOfTest.WebAii.Controls.Xaml;

    public interface IRadAutoSuggestBox : IControl
    {
         RadButton QueryButton { get; }
        RadButton ClearButton { get; }
        FrameworkElement TextBoxElement { get; }
    }
}
