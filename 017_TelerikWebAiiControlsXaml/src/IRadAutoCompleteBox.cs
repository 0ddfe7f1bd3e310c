/*
 * Contract for an autocomplete box: type text into it and read its search text, its item count and
 * whether its popup is open.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadAutoCompleteBox : IControl
    {
        string SearchText { get; }

        int ItemsCount { get; }

        void TypeText(string text);

        bool IsPopUpOpened { get; }
    }
}
