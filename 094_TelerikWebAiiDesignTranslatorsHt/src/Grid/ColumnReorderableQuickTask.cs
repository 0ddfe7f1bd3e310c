/*
 * Reuses the resizable column quick task and changes only its state kind to Reorderable. The
 * inherited Initialize therefore reads the header's Reorderable flag, and the message and
 * verification step both name that state.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class ColumnReorderableQuickTask : ColumnResizableQuickTask
    {
        protected override GridColumnStateType StateType
        {
            get { return GridColumnStateType.Reorderable; }
        }
    }
}
