using System;
using System.IO;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents event data for the ElementExported event.
    /// </summary>
    public class GridViewElementExportedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the writer so handlers of the exported event can append their own output right
        /// after the element has been written.
        /// </summary>
        internal GridViewElementExportedEventArgs(ExportElement element, ExportFormat format, object context, StreamWriter writer)
        {
            this.Element = element;
            this.Format = format;
            this.Context = context;
            this.Writer = writer;
        }

        /// <summary>
        /// Gets the context for the current event. For example, you could export the ColumnHeader and DataCell
        /// with the context = column, while if you have exported the row with the context=row
        /// </summary>
        /// <value>The context.</value>
        public object Context { get; private set; }

        /// <summary>
        /// Gets the exported element.
        /// </summary>
        /// <value>The element.</value>
        public ExportElement Element { get; private set; }

        /// <summary>
        /// Gets the format of the export (Html or Excel).
        /// </summary>
        /// <value>The format.</value>
        public ExportFormat Format { get; private set; }

        /// <summary>
        /// Gets the writer.
        /// </summary>
        /// <value>The writer.</value>
        public StreamWriter Writer { get; private set; }
    }
}
