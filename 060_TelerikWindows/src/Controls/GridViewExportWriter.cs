/*
 * Drives the export of a grid to a stream and leaves the format's markup to subclasses through
 * abstract render methods. Render validates the stream, Source and Options, then calls these steps
 * in a fixed order: table begin, merged headers and header row (if ShowColumnHeaders), data rows
 * with groups handled recursively, footer row (if ShowColumnFooters), table end, then Flush.
 * RenderAsync runs the same steps as a chain of tasks. The header and closing parts run on the
 * caller's synchronization context, and the data rows run off it. Every element raises the
 * Source's exporting event through RaiseExportingEventAndGetData, where a cancel yields null and
 * the element is skipped. The Columns list is computed once and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    internal abstract class GridViewExportWriter : System.IO.StreamWriter
    {
        /// <summary>
        /// Stays null until Columns is first read or RenderAsync runs. After that it is never
        /// recomputed, so column changes made later are not reflected in the export.
        /// </summary>
        private IList<IExportableColumn> columns;

        public GridViewExportWriter(System.IO.Stream stream, Encoding encoding)
            : base(stream, encoding)
        { 
        }

        public GridViewDataControl Source { get; set; }
        public GridViewExportOptions Options { get; set; }

        /// <summary>
        /// The list is built lazily on first access. Its order sets the cell order and the ExcelML
        /// ss:Index values.
        /// </summary>
        public IList<IExportableColumn> Columns
        {
            get
            {
                if (this.columns == null)
                {
                    this.InitializeColumns();
                }

                return this.columns;
            }
        }

        /// <summary>
        /// Used by RenderRowEnd for the Csv format. It falls back to Environment.NewLine when the
        /// options are not CSV options.
        /// </summary>
        private string CsvRowSeparator
        {
            get
            {
                var csvOptions = this.Options as GridViewCsvExportOptions;
                if (csvOptions != null)
                {
                    return csvOptions.EffectiveRowDelimiter;
                }

                return Environment.NewLine;
            }
        }

        /// <summary>
        /// Keeps the visible GridViewColumns, sorts them by DisplayIndex and keeps those that
        /// implement IExportableColumn.
        /// </summary>
        private void InitializeColumns()
        {
            this.columns = this.Source.Columns.OfType<GridViewColumn>().Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex).OfType<IExportableColumn>().ToList();
        }

        /// <summary>
        /// Runs the whole export synchronously on the calling thread. The stream is flushed but not
        /// closed, so the caller keeps ownership of it.
        /// </summary>
        public void Render()
        {
            if (this.BaseStream == null || (this.BaseStream != null && !this.BaseStream.CanWrite))
            {
                throw new ArgumentException("Please provide writable stream for export!");
            }

            if (this.Source == null)
            {
                throw new ArgumentException("Please provide GridViewDataControl for export!");
            }

            if (this.Options == null)
            {
                throw new ArgumentException("Please provide options for export!");
            }

            this.RenderTableBegin();

            if (this.Options.ShowColumnHeaders)
            {
                this.RenderMergedHeaders();
                this.RenderHeaderRow();
            }

            // A grouped grid exports its top-level groups, and RenderDataRows recurses into them.
            // Options.Items, when set, replaces either source.
            var items = this.Source.IsGrouping ? this.Source.Items.Groups : (IEnumerable)this.Source.Items;
            this.RenderDataRows(this.Options.Items ?? items);

            if (this.Options.ShowColumnFooters)
            {
                this.RenderFooterRow();
            }

            this.RenderTableEnd();
            this.Flush();
        }

        /// <summary>
        /// When shouldDisposeStream is true, the base stream is disposed after the table end has
        /// been written. exportFinishedCallback runs last, and only if no earlier stage threw.
        /// </summary>
        public void RenderAsync(bool shouldDisposeStream, Action exportFinishedCallback)
        {
            // Must call OrderBy before Task.Factory.StartNew
            this.InitializeColumns();

            if (this.BaseStream == null || (this.BaseStream != null && !this.BaseStream.CanWrite))
            {
                throw new ArgumentException("Please provide writable stream for export!");
            }

            if (this.Source == null)
            {
                throw new ArgumentException("Please provide GridViewDataControl for export!");
            }

            if (this.Options == null)
            {
                throw new ArgumentException("Please provide options for export!");
            }

            var renderWholeExportExceptDataAction = new Action(() =>
            {
                this.RenderTableBegin();

                if (this.Options.ShowColumnHeaders)
                {
                    this.RenderMergedHeaders();
                    this.RenderHeaderRow();
                }
            });

            // TaskScheduler.FromCurrentSynchronizationContext throws when the calling thread has
            // no synchronization context, so this method must be called from such a thread, such
            // as the UI thread.
            var whenRenderingTableBegin = Task.Factory.StartNew(
                            renderWholeExportExceptDataAction, System.Threading.CancellationToken.None,
                            TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

            var items = this.Source.IsGrouping ? this.Source.Items.Groups : (IEnumerable)this.Source.Items;
            
            // This continuation is given no scheduler, so the data rows can be rendered off the UI
            // thread. Task.WaitAll rethrows any failure from the header stage.
            var renderRowsContinuationAction = new Action<Task[]>(t => 
            {
                Task.WaitAll(t);
                try
                {
                    this.RenderDataRows(this.Options.Items ?? items);
                }
                catch (ObjectDisposedException)
                {
                    // This branch handles the case where the caller disposed the stream while rows
                    // were still being written.
                    System.Console.WriteLine("Please, do not use ExportAsync in a using statement, where the stream is a using parameter.");
                    this.Flush();
                    if (shouldDisposeStream)
                    {
                        this.BaseStream.Dispose();
                    }
                }
            });

            var whenRenderingDataRows = Task.Factory.ContinueWhenAll(
                                            new Task[] { whenRenderingTableBegin },
                                            renderRowsContinuationAction);

            // Runs back on the captured context. WaitAll rethrows a failure from the row stage,
            // which stops the footer and table end.
            var renderRestOfAsyncExportAction = new Action<Task[]>(t => 
            {
                Task.WaitAll(t);
                if (this.Options.ShowColumnFooters)
                {
                    this.RenderFooterRow();
                }

                this.RenderTableEnd();
            });

            var whenRenderingRestOfThisFile = Task.Factory.ContinueWhenAll(
                                                new Task[] { whenRenderingDataRows },
                                                renderRestOfAsyncExportAction,
                                                System.Threading.CancellationToken.None,
                                                TaskContinuationOptions.None,
                                                TaskScheduler.FromCurrentSynchronizationContext());

            // Flushing and disposal happen before WaitAll, so the stream is released even when an
            // earlier stage failed. WaitAll then rethrows that failure.
            var closeStreamIfNeededAction = new Action<Task[]>(t =>
            {
                this.Flush();
                if (shouldDisposeStream)
                {
                    this.BaseStream.Dispose();
                }

                Task.WaitAll(t);
            });

            var whenAsyncExportFinished = Task.Factory.ContinueWhenAll(
                                                new Task[] { whenRenderingRestOfThisFile },
                                                closeStreamIfNeededAction,
                                                System.Threading.CancellationToken.None,
                                                TaskContinuationOptions.None,
                                                TaskScheduler.FromCurrentSynchronizationContext());

            // The callback's own WaitAll throws if any stage failed, so the callback runs only
            // after a successful export and cleanup.
            if (exportFinishedCallback != null)
            {
                var callExportFinishedCallbackAction = new Action<Task[]>(t =>
                {
                    Task.WaitAll(t);
                    exportFinishedCallback.Invoke();
                });

                Task.Factory.ContinueWhenAll(
                                new Task[] { whenAsyncExportFinished },
                                callExportFinishedCallbackAction,
                                System.Threading.CancellationToken.None,
                                TaskContinuationOptions.None,
                                TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// Does nothing by default. A writer overrides it to emit closing tags.
        /// </summary>
        protected virtual void RenderEndTag(ExportElement element)
        {
        }

        /// <summary>
        /// Groups every row kind together so RenderEndTag can close them all with one tag name.
        /// </summary>
        protected static bool IsRow(ExportElement element)
        {
            return element == ExportElement.Row 
                || element == ExportElement.HeaderRow
                || element == ExportElement.GroupHeaderRow 
                || element == ExportElement.GroupFooterRow
                || element == ExportElement.FooterRow
                || element == ExportElement.CommonColumnHeadersRow;
        }

        /// <summary>
        /// Groups every cell kind together so RenderEndTag can close them all with one tag name.
        /// </summary>
        protected static bool IsCell(ExportElement element)
        {
            return element == ExportElement.Cell
                || element == ExportElement.HeaderCell
                || element == ExportElement.GroupIndentCell
                || element == ExportElement.GroupHeaderCell
                || element == ExportElement.GroupFooterCell
                || element == ExportElement.FooterCell
                || element == ExportElement.CommonColumnHeader;
        }

        /// <summary>
        /// RenderRowBegin returns false when the row's exporting event is cancelled, and then no
        /// cells or row end are written.
        /// </summary>
        private void RenderGroupFooterRow(IGroup group)
        {
            var previewExportArgs = this.RenderRowBegin(ExportElement.GroupFooterRow, group);

            if (previewExportArgs)
            {
                this.RenderHeaderOrFooterCells(ExportElement.GroupFooterCell, group);
                this.RenderRowEnd();
            }
        }

        /// <summary>
        /// A group's items may themselves be groups, so RenderDataRows recursion handles nested
        /// grouping. The GroupFooterRow exported event is raised whenever ShowGroupFooters is set,
        /// even if the footer row was cancelled.
        /// </summary>
        protected virtual void RenderGroup(QueryableCollectionViewGroup group)
        {
            this.RenderGroupHeaderRow(group);
            this.RenderDataRows(group.Items);

            if (this.Options.ShowGroupFooters)
            {
                this.RenderGroupFooterRow(group);

                var typeExportArgs = new GridViewElementExportedEventArgs(ExportElement.GroupFooterRow, this.Options.Format, group, this);
                this.Source.OnElementExported(typeExportArgs);
            }
        }

        /// <summary>
        /// The base writes nothing for group headers.
        /// </summary>
        protected virtual void RenderGroupHeaderRow(QueryableCollectionViewGroup group)
        {
        }

        /// <summary>
        /// Get aggregate results for GroupFooter's data cell.
        /// </summary>
        protected static void GetAggregateResults(ExportElement element, object context, IExportableColumn column, ExportData data)
        {
            // The value is replaced only when it is still the group object itself. That is the
            // fallback content passed by RenderHeaderOrFooterCells, and a handler that assigned a
            // different value keeps it. The formatted aggregates are joined with ", ", and a null
            // formatted value becomes an empty entry. Example: a Sum of 10 and a Count of 3 give
            // "10, 3".
            if (element == ExportElement.GroupFooterCell && data.Value == context)
            {
                var queryGroup = context as QueryableCollectionViewGroup;
                var gridViewColumn = column as GridViewColumn;

                if (queryGroup != null && gridViewColumn != null)
                {   
                    data.Value = string.Join(", ", gridViewColumn
                                            .GetAggregateResults(queryGroup)
                                            .Select(r => r.FormattedValue != null ? r.FormattedValue.ToString() : string.Empty).ToArray());
                }
            }
        }

        /// <summary>
        /// Null items are skipped. Groups recurse through RenderGroup. Each other item raises a Row
        /// exporting event with its container, and a cancelled row is left out entirely.
        /// </summary>
        protected virtual void RenderDataRows(IEnumerable items)
        {
            foreach (var item in items)
            {
                if (item == null)
                {
                    continue;
                }

                var group = item as QueryableCollectionViewGroup;
                if (group != null)
                {
                    this.RenderGroup(group);
                }
                else
                {
                    var container = this.Source.ItemContainerGenerator.ContainerFromItem(item);

                    var previewArgs = new GridViewElementExportingEventArgs(ExportElement.Row, this.Options.Format, item, container);
                    var data = this.RaiseExportingEventAndGetData(previewArgs);
                    if (data != null)
                    {
                        this.RenderDataRow(item, previewArgs, data);
                    }
                }
            }
        }

        /// <summary>
        /// The FooterRow exported event is raised even when the footer row was cancelled.
        /// </summary>
        private void RenderFooterRow()
        {
            var previewArgs = this.RenderRowBegin(ExportElement.FooterRow, this.Source.FooterRow);

            if (previewArgs)
            {
                this.RenderHeaderOrFooterCells(ExportElement.FooterCell, null);
                this.RenderRowEnd();
            }

            var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.FooterRow, this.Options.Format, this.Source.FooterRow, this);
            this.Source.OnElementExported(exportedArgs);
        }

        /// <summary>
        /// Ends header, footer, merged header and group footer rows in the format's own way: a
        /// closing tag for Html, a line break for Text, the row separator for Csv, and a literal
        /// closing Row tag for ExcelML.
        /// </summary>
        private void RenderRowEnd()
        {
            if (this.Options.Format == ExportFormat.Html)
            {
                this.RenderEndTag(ExportElement.Row);
            }
            else if (this.Options.Format == ExportFormat.Text)
            {
                this.WriteLine();
            }
            else if (this.Options.Format == ExportFormat.Csv)
            {
                this.Write(this.CsvRowSeparator);
            }
            else if (this.Options.Format == ExportFormat.ExcelML)
            {
                this.WriteLine("</Row>");
            }
        }

        /// <summary>
        /// The HeaderRow exported event is raised only when the row was not cancelled.
        /// </summary>
        private void RenderHeaderRow()
        {
            var previewArgs = this.RenderRowBegin(ExportElement.HeaderRow, this.Source.HeaderRow);

            if (previewArgs)
            {
                this.RenderHeaderOrFooterCells(ExportElement.HeaderCell, null);
                this.RenderRowEnd();

                var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.HeaderRow, this.Options.Format, this.Source.HeaderRow, this);
                this.Source.OnElementExported(exportedArgs);
            }
        }

        /// <summary>
        /// Writes one CommonColumnHeadersRow per row of the common header presenter. Each row can
        /// be cancelled on its own. Nothing is written when the grid has no header row or no
        /// presenter.
        /// </summary>
        private void RenderMergedHeaders()
        {
            if (this.Source.HeaderRow == null || this.Source.HeaderRow.CommonHeaderPresenter == null)
            {
                return;
            }

            var presenter = this.Source.HeaderRow.CommonHeaderPresenter;
            for (int i = 0; i < presenter.RowCount; i++)
            {
                var previewArgs = this.RenderRowBegin(ExportElement.CommonColumnHeadersRow, null);

                if (previewArgs)
                {
                    this.RenderMergedHeaderCells(presenter, i);
                    this.RenderRowEnd();

                    var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.CommonColumnHeadersRow, this.Options.Format, null, this);
                    this.Source.OnElementExported(exportedArgs);
                }
            }
        }

        /// <summary>
        /// Handlers of the Source's exporting event may set Cancel, or change Value and
        /// ShouldEncodeValue on the args. A cancel returns null, which every caller treats as "skip
        /// this element". Otherwise the possibly changed value and encode flag are copied into a
        /// new ExportData.
        /// </summary>
        protected virtual ExportData RaiseExportingEventAndGetData(GridViewElementExportingEventArgs args)
        {
            ExportData data = new ExportData();

            this.Source.OnElementExporting(args);

            if (args.Cancel)
            {
                return null;
            }

            data.Value = args.Value;
            data.ShouldEncodeValue = args.ShouldEncodeValue;
            return data;
        }

        protected abstract string GetEscapedString(string source, ExportFormat format);
        protected abstract void RenderDataCells(object item);
        protected abstract void RenderDataRow(object item, GridViewElementExportingEventArgs args, ExportData data);
        protected abstract void RenderTableBegin();
        protected abstract void RenderTableEnd();
        protected abstract bool RenderRowBegin(ExportElement element, object context);
        protected abstract void RenderMergedHeaderCells(CommonHeaderPresenter commonHeaderPresenter, int rowIndex);
        protected abstract void RenderHeaderOrFooterCells(ExportElement element, object context);

        /// <summary>
        /// Carries a handler's value and encode flag from the exporting event to the writer.
        /// </summary>
        internal class ExportData
        {
            public string Style { get; set; }
            public string Attributes { get; set; }
            public object Value { get; set; }
            public bool ShouldEncodeValue { get; set; }
        }
    }
}
