#region Namespaces imports

using System;
using Telerik.Windows.Controls.GridView;

#endregion Namespaces imports

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents event data for the ElementExporting event.
    /// </summary>
    public class GridViewElementExportingEventArgs : EventArgs
    {
        private object visualParameters;

        /// <summary>
        /// Encoding is on by default; handlers that write their own markup into Value have to turn
        /// it off.
        /// </summary>
        internal GridViewElementExportingEventArgs(ExportElement element, ExportFormat format, object value, object context)
        {
            this.Element = element;
            this.Format = format;
            this.Value = value;
            this.Context = context;

            this.ShouldEncodeValue = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to cancel the current export action.
        /// For example, you might want to skip some row or to break the export when there is a certain value or something else.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if cancel; otherwise, <c>false</c>.
        /// </value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets the context for the current event. For example, you could export the ColumnHeader and DataCell
        /// with the context = column, while if you have exported the row with the context=row
        /// </summary>
        /// <value>The context.</value>
        public object Context { get; private set; }

        /// <summary>
        /// Gets the element that is being exported.
        /// </summary>
        /// <value>The element.</value>
        public ExportElement Element { get; private set; }

        /// <summary>
        /// Gets the format of the export (Html or Excel).
        /// </summary>
        /// <value>The format.</value>
        public ExportFormat Format { get; private set; }

        /// <summary>
        /// Gets or sets the value to be displayed for the current export action.
        /// </summary>
        /// <value>The value.</value>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the exporter should encode the value:
        /// For example, in the excel format the exporter will encode ">" to "&gt;" so Excel can understand it.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [should encode value]; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldEncodeValue { get; set; }

        /// <summary>
        /// Gets the visual parameters of the current export action.
        /// We have two visual parameters classes: one for HTML and one for ExcelML.
        /// </summary>
        /// <value>The visual parameters.</value>
        public object VisualParameters
        {
            get
            {
                // Created lazily the first time it is read, and its type depends on Format. Any
                // other format returns null, so the HTML writer's casts assume the Html format.
                if (this.visualParameters == null)
                {
                    switch (this.Format)
                    {
                        case ExportFormat.Html:
                            this.visualParameters = new GridViewHtmlVisualExportParameters();
                            break;

                        case ExportFormat.ExcelML:
                            this.visualParameters = new GridViewExcelMLVisualExportParameters();
                            break;
                    }
                }

                return this.visualParameters;
            }
        }
    }
}
