using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadGanttView.
    /// </summary>
    public interface IRadGanttView : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        #region Properties

        /// <summary>
        /// Gets a collection of all simple columns in the RadGanttView. The simple columns are all the
        /// Radgrid Columns.
        /// </summary>
        IList<FrameworkElement> SimpleColumns { get; }

        /// <summary>
        /// Gets a collection of the frozzen columns in the RadGanttView
        /// </summary>
        IList<FrameworkElement> FrozenColumns { get; }

        /// <summary>
        /// Gets all the rows in the RadGanttView.
        /// </summary>
        List<GanttRow> Rows { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Selects all items in a row according to the specified index.
        /// A row could contains one or more items.
        /// </summary>
        /// <param name="index">The index of the row.</param>
        /// <returns>True if the items were selected.
        /// <br/>False otherwise.</returns>        
        bool SelectRow(int index);

        /// <summary>
        /// Checks if the specified row is selected.
        /// </summary>
        /// <param name="index">The index of the row.</param>
        /// <returns>True if the row is selected.</returns>
        bool IsRowSelected(int index);

        /// <summary>
        /// Selects the item from the cell (row, column) specified.
        /// </summary>
        /// <param name="row">The index of the row.</param>
        /// <param name="col">The index of the cell.</param>
        void SelectCell(int row, int col);

        /// <summary>
        /// Checks if a column is selected. This might not fully work when
        /// there are more items per same cell.
        /// </summary>
        /// <param name="row">The ndex of the row.</param>
        /// <param name="col">The index of the cell.</param>
        /// <returns>True, if the column is selected.
        /// <br/> False otherwise.</returns>
        bool IsCellSelected(int row, int col);

        /// <summary>
        /// Checks if the first and the second elements have the same GanttItems collection.
        /// This means that they are on the same row.
        /// </summary>
        /// <param name="firstElement">The first element.</param>
        /// <param name="secondElement">The second element.</param>
        /// <returns>True if they are on the same row.
        ///<br>False othrewise.</br></returns>
        bool AreOnTheSameRow(FrameworkElement firstElement, FrameworkElement secondElement);

        /// <summary>
        /// Property to indicate that the gantt view rows should be refreshed.
        /// </summary>
        bool ShouldRefreshRows
        {
            // This is the only settable member here and the only input a test has over how rows
            // are obtained. Whether reading Rows resets it is left to the implementation, so set
            // it to true again before each read that must see the current rows.
            get;
            // Row and column arguments elsewhere are plain indices. SelectRow reports failure
            // through its return value, so check that result rather than assume a bad index
            // throws.
            set;
        }

        #endregion
    }
}
