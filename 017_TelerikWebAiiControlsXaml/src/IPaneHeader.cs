/*
 * Pane header contract: toggle its pin, close it, toggle its command button, and read the command
 * button's checked state, the pin and close button visibility, and the title.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IPaneHeader : IContentControl
    {
        bool IsCommandButtonChecked { get;}

        Visibility PinButtonVisibility { get; }

        Visibility CloseButtonVisibility { get; }

        string Title { get; }

        void TogglePin();

        void Close();

        void ToggleCommandButton();
    }
}
