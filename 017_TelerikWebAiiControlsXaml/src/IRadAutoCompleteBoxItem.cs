/*
 * Contract for one autocomplete box item: read its text or delete it with DeleteItem.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadAutoCompleteBoxItem : IControl
    {
        string Text { get; }

        void DeleteItem();
    }
}
