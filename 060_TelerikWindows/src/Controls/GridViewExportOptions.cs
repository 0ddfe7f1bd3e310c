using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents options that can be passed to the GridView's Export methods.
    /// </summary>
    public class GridViewExportOptions
    {
        /// <summary>
        /// Gets or sets the export format.
        /// </summary>
        /// <value>The format.</value>
        public virtual ExportFormat Format { get; set; }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        public System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or (internally) sets custom items collection to be exported instead of the control's items.
        /// </summary>
        /// <value>The items.</value>
        /// <remarks>
        /// The intent is for this to be used internaly by the library only.
        /// </remarks>
        public IEnumerable Items { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether column headers are exported.
        /// </summary>
        /// <value><c>true</c> if column headers should be exported; otherwise, <c>false</c>.</value>
        public bool ShowColumnHeaders { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether column footers are exported.
        /// </summary>
        /// <value><c>true</c> if column footers should be exported; otherwise, <c>false</c>.</value>
        public bool ShowColumnFooters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether group footers are exported.
        /// </summary>
        /// <value><c>true</c> if group footers should be exported; otherwise, <c>false</c>.</value>
        public bool ShowGroupFooters { get; set; }

        /// <summary>
        /// Falls back to the current culture at the moment of reading when no culture is set.
        /// </summary>
        internal System.Globalization.CultureInfo ActualCulture
        {
            get
            {
                if (this.Culture != null)
                {
                    return this.Culture;
                }

                return System.Globalization.CultureInfo.CurrentCulture;
            }
        }
    }
}
