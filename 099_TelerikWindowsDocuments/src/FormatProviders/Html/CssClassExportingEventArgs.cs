using System;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// Provides data for the <see cref="HtmlFormatProvider.CssClassExporting">HtmlFormatProvider.CssClassExporting</see> event.
    /// </summary>
    public class CssClassExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the class name.
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// Gets or sets the class definition.
        /// </summary>
        public string ClassDefinition { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CssClassExportingEventArgs"/> class.
        /// </summary>
        /// <param name="name">The class name.</param>
        /// <param name="definition">The class definition.</param>
        public CssClassExportingEventArgs(string name, string definition)
        {
            this.ClassName = name;
            this.ClassDefinition = definition;
        }
    }
}
