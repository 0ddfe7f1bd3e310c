/*
 * Reuses the resizable-column quick task and changes only StateType, so this task checks and
 * describes the Reorderable column state instead.
 */
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.RadGrid;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// The 'column reorderable' quick task.
    /// </summary>
    public class ColumnReorderableQuickTask : ColumnResizableQuickTask
    {
        protected override GridColumnStateType StateType
        {
            get
            {
                return GridColumnStateType.Reorderable;
            }
        }
    }
}
