using System.Windows.Media;

namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents the types of options that are available for the changed lines in the track changes mode.
    /// </summary>
    public class ChangedLinesOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the changed lines are enabled.
        /// </summary>
        /// <value>
        /// True if the changed lines are enabled; otherwise, false.
        /// </value>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the changed lines color options.
        /// </summary>
        /// <value>The color options.</value>
        public RevisionColor ColorOptions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangedLinesOptions"/> class.
        /// Initially, the <see cref="IsEnabled"/> member is set to false.
        /// </summary>
        public ChangedLinesOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangedLinesOptions"/> class.
        /// The color options are initialized with the provided color.
        /// </summary>
        /// <param name="color">The color that will be used for the initialization of <see cref="ColorOptions"/>.</param>
        public ChangedLinesOptions(Color color)
        {
            // Passing a color switches changed lines on; the parameterless constructor leaves
            // IsEnabled false and ColorOptions null.
            this.IsEnabled = true;
            this.ColorOptions = new RevisionColor(color);
        }
    }
}
