/*
 * Makes the resizable column quick task check the Visible state instead, so its Initialize reads
 * the header's Visible flag and builds a visibility verification.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class ColumnVisibleQuickTask : ColumnResizableQuickTask
    {
        protected override GridColumnStateType StateType
        {
            get { return GridColumnStateType.Visible; }
        }
    }
}
