/*
 * Navigation panel contract with a settable element, a date picker, the date header text, forward
 * and back buttons, and NavigateForward and NavigateBack methods.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface INavigationPanel 
    {
        FrameworkElement Element { get; set; }

        IRadDatePicker NavigationDatePicker { get; }

        string DateHeaderText { get; }

        IRadButton ForwardButton { get; }

        IRadButton BackButton { get; }

        void NavigateForward();

        void NavigateBack();
    }
}
