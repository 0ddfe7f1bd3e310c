using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Writes the grid as comma-separated values: each value in quotes, with quotes inside it
    /// doubled; rows end with the options' row delimiter.
    /// </summary>
    internal class GridViewCsvExportWriter : GridViewExportWriter
    {
        public GridViewCsvExportWriter(System.IO.Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
        }

        private string RowDelimiter
        {
            get
            {
                var csvOptions = this.Options as GridViewCsvExportOptions;
                return csvOptions != null ? csvOptions.EffectiveRowDelimiter : Environment.NewLine;
            }
        }

        protected override string GetEscapedString(string source, ExportFormat format)
        {
            return string.Format("\"{0}\"", (source ?? string.Empty).Replace("\"", "\"\""));
        }

        protected override void RenderDataCells(object item)
        {
            List<string> cells = new List<string>();

            foreach (IExportableColumn column in this.Columns)
            {
                var elementExportingArgs = new GridViewElementExportingEventArgs(ExportElement.Cell, this.Options.Format, column.GetCellContent(item), column);
                var data = this.RaiseExportingEventAndGetData(elementExportingArgs);
                if (data != null)
                {
                    string rawValue = string.Format("{0}", data.Value is IConvertible ? ((IConvertible)data.Value).ToString(this.Options.ActualCulture) : data.Value);
                    cells.Add(this.GetEscapedString(rawValue, this.Options.Format));

                    var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.Cell, this.Options.Format, column, this);
                    this.Source.OnElementExported(exportedArgs);
                }
            }

            this.Write(string.Join(",", cells.ToArray()));
        }

        protected override void RenderDataRow(object item, GridViewElementExportingEventArgs args, ExportData data)
        {
            this.RenderDataCells(item);
            this.Write(this.RowDelimiter);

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

        protected override bool RenderRowBegin(ExportElement element, object context)
        {
            var previewArgs = new GridViewElementExportingEventArgs(element, this.Options.Format, null, context);
            return this.RaiseExportingEventAndGetData(previewArgs) != null;
        }

        /// <summary>
        /// A merged header is repeated once per spanned column, so the values stay in line with
        /// the header row.
        /// </summary>
        protected override void RenderMergedHeaderCells(CommonHeaderPresenter commonHeaderPresenter, int rowIndex)
        {
            List<string> mergedHeaders = new List<string>();
            foreach (var element in commonHeaderPresenter.GetExportableCellsAtRow(rowIndex))
            {
                var previewArgs = new GridViewElementExportingEventArgs(ExportElement.CommonColumnHeader, this.Options.Format, element.Content, null);
                var data = this.RaiseExportingEventAndGetData(previewArgs);
                if (data != null)
                {
                    string value = this.GetEscapedString(string.Format("{0}", data.Value), this.Options.Format);
                    mergedHeaders.AddRange(Enumerable.Repeat(value, element.ExportedElementColumnSpan));
                }
            }

            this.Write(string.Join(",", mergedHeaders.ToArray()));
        }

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
                    cells.Add(this.GetEscapedString(string.Format("{0}", data.Value), this.Options.Format));
                }
            }

            this.Write(string.Join(",", cells.ToArray()));
        }
    }
}
