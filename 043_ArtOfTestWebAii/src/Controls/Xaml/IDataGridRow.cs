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
    public interface IDataGridRow: IControl
    {
        /// <summary>
        /// Returns the ElementCollection representing all the cell elements in this row.
        /// </summary>
        IList<IDataGridCell> CellElements
        {
            get;
        }

        /// <summary>
        /// Row contents as plain strings, a lighter view than the CellElements wrappers.
        /// </summary>
        string[] RowData
        {
            get;
        }
    }
}
