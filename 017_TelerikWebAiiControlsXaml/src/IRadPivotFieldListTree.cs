using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotFieldList tree.
    /// </summary>
    public interface IRadPivotFieldListTree : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        /// <summary>
        /// Clears all selected fields in the FieldListTree.
        /// </summary>
        void UncheckAll();
        /// <summary>
        /// Gets the FieldListHeader elements.
        /// </summary>
        IList<IRadPivotFieldListHeader> FieldListHeaders { get; }
        /// <summary>
        /// Gets the FieldListGroupHeader elements.
        /// </summary>
        IList<IRadPivotFieldListGroupHeader> FieldListGroupHeaders { get; }   
    }
}
