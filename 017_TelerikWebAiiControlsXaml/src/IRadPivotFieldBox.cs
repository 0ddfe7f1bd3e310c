using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotFieldList field box.
    /// </summary>
    public interface IRadPivotFieldBox : ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the items inside the field box.
        /// </summary>
        IList<IRadPivotFieldBoxItem> FieldBoxItems { get; }
    }
}
