using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotGrid Panel.
    /// </summary>
    public interface IRadPivotGridPanel : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        /// <summary>
        /// Gets a list of RadPivotHeaders inside the panel.
        /// </summary>
        IList<IRadPivotHeader> Headers { get; }

        /// <summary>
        /// Gets a list of RadPivotGroupHeaders inside the panel.
        /// </summary>
        IList<IRadPivotGroupHeader> GroupHeaders { get; }

        /// <summary>
        /// Gets a list of all RadPivotHeaders inside the panel. Includes the Group headers.
        /// </summary>
        IList<IRadPivotHeader> AllHeaders { get; }

        /// <summary>
        /// Gets a list of all RadPivotGroupHeaders inside the panel.
        /// </summary>
        IList<IRadPivotGroupHeader> AllGroupHeaders { get; }
    }
}
