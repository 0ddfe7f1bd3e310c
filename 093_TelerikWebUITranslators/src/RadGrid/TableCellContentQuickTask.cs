/*
 * Builds quick tasks for grid cells and columns. TableCellContentQuickTask captures a data cell's
 * row index, cell index and cleaned text in Initialize, and GetTask and DisplayMessage reuse those
 * stored values. ColumnVisibleQuickTask reuses the column-resizable task and changes only the
 * column state it targets.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;


namespace Telerik.Web.UI.Translators.RadGrid
{
    public class TableCellContentQuickTask : RadControlQuickTask
    {
        private string content;
        private int rowIndex;
        private int cellIndex;

        protected override string DisplayMessage
        {
            get { return string.Format("cell [{0},{1}] content is '{2}'.", rowIndex, cellIndex, content); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridDataCell");

            RadGridDataCellHtmlControl grdc = currentElement.As<RadGridDataCellHtmlControl>();
            cellIndex = grdc.CellIndex;
            rowIndex = grdc.ParentItemIndex;
            // Example: a cell holding "&nbsp;Total " becomes "Total", while a cell holding only
            // "&nbsp;" becomes empty.
            content = grdc.CellContent.Replace("&nbsp;", string.Empty).Trim();

            // Reports false for a cell with no text left after this cleanup.
            return !string.IsNullOrEmpty(content);            
        }

        public override AutomationDescriptor GetTask()
        {
            return new TableCellContentVerificationDescriptor(ControlElement, rowIndex, cellIndex, content);
        }

    }


    public class ColumnVisibleQuickTask : ColumnResizableQuickTask
    {
        /// <summary>
        /// This override is the only difference from the resizable task.
        /// </summary>
        protected override GridColumnStateType StateType
        {
            get { return GridColumnStateType.Visible; }
        }
    }
}
