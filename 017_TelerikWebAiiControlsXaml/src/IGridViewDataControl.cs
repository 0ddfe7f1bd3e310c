/*
 * Contract for a grid data control: click a header cell by its index, show the new row at a row
 * index, and list its rows.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using System.Windows.Automation;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewDataControl : IControl
    {
        void HeaderClick(int headerCellIndex);

        void ShowNewRow(int rowIndex);

        IList<IGridViewRow> Rows { get; }
    }
}
