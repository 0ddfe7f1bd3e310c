namespace Telerik.Windows.Documents.UI
{
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents information about the header or footer editing context.
    /// </summary>
    public class HeaderFooterEditingContext
    {
        /// <summary>
        /// Gets the <see cref="Section"/> that owns the <see cref="HeaderFooter"/> that is in editing context.
        /// </summary>
        public Section CurrentSection { get; private set; }

        /// <summary>
        /// Gets the <see cref="HeaderFooterType"/> of the <see cref="HeaderFooter"/> that is currently in edit mode.
        /// </summary>
        public HeaderFooterType CurrentHeaderFooterType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderFooterEditingContext"/> class.
        /// </summary>
        /// <param name="currentSection">The <see cref="Section"/> that owns the <see cref="HeaderFooter"/> that is in editing context.</param>
        /// <param name="currentHeaderFooterType">The <see cref="HeaderFooterType"/> of the <see cref="HeaderFooter"/> that is currently in edit mode.</param>
        public HeaderFooterEditingContext(Section currentSection, HeaderFooterType currentHeaderFooterType)
        {
            // Both values are stored exactly as passed in; a null section is not rejected here.
            this.CurrentSection = currentSection;
            this.CurrentHeaderFooterType = currentHeaderFooterType;
        }
    }
}
