using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Offers an is-or-is-not check of whether a grid table is in insert mode. Initialize reads
    /// IsItemInserted only when the table can insert items, and DisplayMessage words the result.
    /// GetTask passes the flag to a TableIsInInsertModeVerificationDescriptor.
    /// </summary>
    public class TableIsInInsertModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isInInsertMode;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(
                    "is {0}in insert mode.",
                    (isInInsertMode ? string.Empty : "not "));
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView selectedGridTable = ControlElement.As<GridTableView>();

            // For a table that cannot insert items, Initialize returns false and isInInsertMode
            // stays false, because IsItemInserted is never read for it.
            if (selectedGridTable.CanInsertItem)
            {
                isInInsertMode = selectedGridTable.IsItemInserted;
                return true;
            }

            return false;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TableIsInInsertModeVerificationDescriptor(ControlElement, isInInsertMode);
        }
    }
}
