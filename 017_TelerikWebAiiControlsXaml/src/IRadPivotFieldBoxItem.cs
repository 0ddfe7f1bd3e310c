using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents an item in a RadPivotFieldList field box.
    /// </summary>
    public interface IRadPivotFieldBoxItem : ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Clicks the item.
        /// </summary>
        void Click();
    }
}
