using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotGrid cell panel.
    /// </summary>
    public interface IRadPivotCellPanel : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets a list of RadPivotCells inside the panel.
        /// </summary>
        IList<IRadPivotCell> Cells { get; }

        /// <summary>
        /// Gets a list of all RadPivotCells inside the panel.
        /// </summary>
        IList<IRadPivotCell> AllCells { get; }
    }
}
