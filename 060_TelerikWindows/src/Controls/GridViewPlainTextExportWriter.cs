/*
 * Writes the grid as plain text. Each row goes on one line, and each cell value is wrapped in
 * double quotes and separated from the next by a tab. The base class drives the order. There is no
 * table prologue, and the table end only raises the Exported event. Data rows end with their own
 * line break, while header, footer and group footer rows get theirs from the base RenderRowEnd.
 * Values are written without escaping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    internal class GridViewPlainTextExportWriter : GridViewExportWriter
    {
        public GridViewPlainTextExportWriter(System.IO.Stream stream, Encoding encoding)
            : base(stream, encoding)
        { 
        }

        protected override string GetEscapedString(string source, ExportFormat format)
        {
            return source;
        }

        /// <summary>
        /// A cancelled cell is dropped entirely, so the later values move one tab-position left.
        /// Values are formatted with Options.ActualCulture. Example: values A and 2.5 under an
        /// invariant culture give "A" and "2.5", quoted and tab-separated.
        /// </summary>
        protected override void RenderDataCells(object item)
        {
            List<string> cells = new List<string>();

            foreach (IExportableColumn column in this.Columns)
            {
                var elementExportingArgs = new GridViewElementExportingEventArgs(ExportElement.Cell, this.Options.Format, column.GetCellContent(item), column);
                var data = this.RaiseExportingEventAndGetData(elementExportingArgs);
                if (data != null)
                {
                    string rawValue = string.Format("{0}", data.Value is System.IConvertible ? ((System.IConvertible)data.Value).ToString(this.Options.ActualCulture) : data.Value);
                    cells.Add(string.Format("\"{0}\"", rawValue));

                    var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.Cell, this.Options.Format, column, this);
                    this.Source.OnElementExported(exportedArgs);
                }
            }

            this.Write(string.Join("\t", cells.ToArray()));
        }

        protected override void RenderDataRow(object item, GridViewElementExportingEventArgs args, ExportData data)
        {
            RenderDataCells(item);
            this.WriteLine();

            var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.Row, this.Options.Format, item, this);
            this.Source.OnElementExported(exportedArgs);
        }

        protected override void RenderTableBegin()
        {
        }

        protected override void RenderTableEnd()
        {
            var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.Table, this.Options.Format, null, this);
            this.Source.OnElementExported(exportedArgs);
        }

        /// <summary>
        /// Only raises the row's exporting event, so that a cancel skips the row. Nothing is
        /// written.
        /// </summary>
        protected override bool RenderRowBegin(ExportElement element, object context)
        {
            GridViewElementExportingEventArgs previewArgs = new GridViewElementExportingEventArgs(element, this.Options.Format, null, context);
            var data = this.RaiseExportingEventAndGetData(previewArgs);

            if (data != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A merged header is repeated once per spanned column so that its tab positions line up
        /// with the data columns below. Example: "Name" spanning 2 columns gives "Name" twice,
        /// quoted and tab-separated.
        /// </summary>
        protected override void RenderMergedHeaderCells(CommonHeaderPresenter commonHeaderPresenter, int rowIndex)
        {
            List<string> mergedHeaders = new List<string>();
            var headerCells = commonHeaderPresenter.GetExportableCellsAtRow(rowIndex);
            foreach (var element in headerCells)
            {
                var colSpan = element.ExportedElementColumnSpan;
                var previewArgs = new GridViewElementExportingEventArgs(ExportElement.CommonColumnHeader, this.Options.Format,  element.Content, null);
                var data = this.RaiseExportingEventAndGetData(previewArgs);
                if (data != null)
                {
                    string rawValue = string.Format("{0}", data.Value);

                    for(int i = 0; i < colSpan; i++)
                    {
                        mergedHeaders.Add(string.Format("\"{0}\"", rawValue));
                    }
                }
            }

            this.Write(string.Join("\t", mergedHeaders.ToArray()));
        }

        /// <summary>
        /// Header, footer and group footer cells use the same quoting as data cells. Group footer
        /// values are replaced by the joined aggregate text in GetAggregateResults.
        /// </summary>
        protected override void RenderHeaderOrFooterCells(ExportElement element, object context)
        {
            List<string> cells = new List<string>();

            foreach (IExportableColumn column in this.Columns)
            {
                var elementExportingArgs = new GridViewElementExportingEventArgs(element, this.Options.Format, column.GetCellContent(element) ?? context, column);
                var data = this.RaiseExportingEventAndGetData(elementExportingArgs);
                if (data != null)
                {
                    GridViewExportWriter.GetAggregateResults(element, context, column, data);
                    string rawValue = string.Format("{0}", data.Value);
                    cells.Add(string.Format("\"{0}\"", rawValue));
                }
            }

            this.Write(string.Join("\t", cells.ToArray()));
        }
    }
}
