/*
 * Data grid that exposes its rows and column headers as typed lists; IDataGridRow in turn lists
 * its cells, so a table is reached grid, then row, then cell.
 */
using System.Collections.Generic;


namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Collections;
    using System.Windows.Automation;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IDataGrid : IControl
    {
        IList<IDataGridRow> RowElements
        {
            get;
        }

        IList<IDataGridColumnHeader> ColumnHeaderElements
        {
            get;
        }
    }
}
