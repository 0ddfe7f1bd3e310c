using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotFieldList.
    /// </summary>
    public interface IRadPivotFieldList : ArtOfTest.WebAii.Controls.Xaml.IControl
    {

        #region Methods
        /// <summary>
        /// Defers the RadPivotFieldList layout update until the flag is set to false.
        /// <para/> When the value is set to true, any changes made to the areas will not be applied to the target grid output until this property's value is set to false.
        /// </summary>
        void ToggleDeferLayoutUpdate();
        /// <summary>
        /// Updates the grid.
        /// </summary>
        void UpdateGrid();

        /// <summary>
        /// Drags the pivot FieldBoxItem.
        /// </summary>
        /// <param name="FieldName">The FieldBoxItem field name to drag.</param>
        /// <param name="SourceList">The SourceLIst to drag from.</param>
        /// <param name="TargetList">The target list to drop to.</param>
        void DragFieldBoxItem(string FieldName, IRadPivotFieldBox SourceList, IRadPivotFieldBox TargetList);
        
        #endregion

    #region Properties
        /// <summary>
        /// Get the FieldListTree.
        /// </summary>
        IRadPivotFieldListTree FieldListTree
        {
            get;
        }

        /// <summary>
        /// Get the ReportFilter fieldbox.
        /// </summary>
        IRadPivotFieldBox ReportFilter
        {
            // The field boxes are the areas DragFieldBoxItem moves between. For example,
            // DragFieldBoxItem("Region", RowLabels, ColumnLabels) moves the Region field from rows
            // to columns.
            get;
        }

        /// <summary>
        /// Get the RowLabels fieldbox.
        /// </summary>
        IRadPivotFieldBox RowLabels
        {
            get;
        }

        /// <summary>
        /// Get the ColumnLabels fieldbox.
        /// </summary>
        IRadPivotFieldBox ColumnLabels
        {
            get;
        }

        /// <summary>
        /// Get the Values fieldbox.
        /// </summary>
        IRadPivotFieldBox Values
        {
            // While layout updates are deferred, moves into Values or the other boxes do not reach
            // the grid until the deferral is switched off.
            get;
        }
    #endregion
    }
}
