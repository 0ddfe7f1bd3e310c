#region Namespaces imports

using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;

#endregion Namespaces imports

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Carries custom ExcelML styles that are included in the export output. The list is created
    /// when first read, so it is never null for callers.
    /// </summary>
    public class ExcelMLStylesEventArgs : EventArgs
    {
        private List<ExcelMLStyle> styles;

        /// <summary>
        /// Gets the list of custom styles that is included in the output of the export.
        /// </summary>
        public List<ExcelMLStyle> Styles
        {
            get
            {
                if (this.styles == null)
                {
                    this.styles = new List<ExcelMLStyle>();
                }

                return this.styles;
            }
        }
    }
}
