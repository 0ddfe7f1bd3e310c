using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadGridView.
    /// </summary>
    public interface IRadGridView : IGridViewDataControl
    {
        /// <summary>
        /// Expands the grouped row.
        /// </summary>
        /// <param name="rowIndex">The index of the group to be expanded.</param>
        void ExpandGroupRow(int rowIndex);

        /// <summary>
        /// Collapses the grouped row.
        /// </summary>
        /// <param name="rowIndex">The index of the group to be collapsed.</param>
        void CollapseGroupRow(int rowIndex);

        /// <summary>
        /// Removes the item with the specified index from the GroupPanel.
        /// </summary>
        /// <param name="groupPanelItemIndex">Index of the item to close.</param>
        void GroupPanelItemClose(int groupPanelItemIndex);

        /// <summary>
        /// Expands a group header row.
        /// </summary>
        /// <param name="name">The name of the group to be expanded.</param>
        void ExpandGroupHeaderRow(string name);

        /// <summary>
        /// Collapses a group header row.
        /// </summary>
        /// <param name="name">The name of the group to be collapsed.</param>
        void CollapseGroupHeaderRow(string name);

        /// <summary>
        /// Gets a generic list with all the group rows.
        /// </summary>
        List<IGridViewGroupRow> GroupRows { get; }

        /// <summary>
        /// Gets a generic list with all the group header rows.
        /// </summary>
        List<IGroupHeaderRow> GroupHeaderRows { get; }

        /// <summary>
        /// A reference to the grouping header element.
        /// </summary>
        IGridViewGroupPanel GroupPanel { get; }
    }
}
