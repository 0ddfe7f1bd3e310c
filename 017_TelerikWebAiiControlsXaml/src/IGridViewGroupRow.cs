/*
 * Contract for a group row that can expand, collapse or toggle, with its index and a settable
 * expanded flag; it nests, as Rows lists its IGridViewRow items and GroupRows its child group
 * rows.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml.GridView;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewGroupRow : IControl
    {
        void Expand();

        void Collapse();

        void Toggle();

        IList<IGridViewRow> Rows { get; }

        IList<IGridViewGroupRow> GroupRows { get; }

        int Index { get; }

        bool IsExpanded { get; set; }
    }
}
