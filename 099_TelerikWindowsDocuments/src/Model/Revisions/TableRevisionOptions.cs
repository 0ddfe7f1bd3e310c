using System.Windows.Media;

namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Describes how revisioned table rows and cells are colored.
    /// </summary>
    public class TableRevisionOptions
    {
        /// <summary>
        /// Gets or sets whether the coloring is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the color options.
        /// </summary>
        public RevisionColor ColorOptions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableRevisionOptions"/> class.
        /// </summary>
        public TableRevisionOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableRevisionOptions"/> class.
        /// </summary>
        /// <param name="color">The color.</param>
        public TableRevisionOptions(Color color)
        {
            // Supplying a colour both enables colouring and fixes it. The parameterless
            // constructor leaves colouring disabled.
            this.IsEnabled = true;
            this.ColorOptions = new RevisionColor(color);
        }
    }
}
