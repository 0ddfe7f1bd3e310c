namespace Telerik.WebAii.Controls.Xaml.Documents
{
    /// <summary>
    /// Represents various statistics for document's content.
    /// </summary>
    public interface IDocumentStatisticsInfo
    {
        /// <summary>
        /// Gets or sets the characters count.
        /// </summary>
        /// <value>The characters count.</value>
        int CharactersCount { get; set; }

        /// <summary>
        /// Gets or sets the lines count.
        /// </summary>
        /// <value>The lines count.</value>
        int LinesCount { get; set; }

        /// <summary>
        /// Gets or sets the pages count.
        /// </summary>
        /// <value>The pages count.</value>
        int PagesCount { get; set; }

        /// <summary>
        /// Gets or sets the paragraphs count.
        /// </summary>
        /// <value>The paragraphs count.</value>
        int ParagraphsCount { get; set; }

        /// <summary>
        /// Gets or sets the sections count.
        /// </summary>
        /// <value>The sections count.</value>
        int SectionsCount { get; set; }

        /// <summary>
        /// Gets or sets the spaces count.
        /// </summary>
        /// <value>The spaces count.</value>
        int SpacesCount { get; set; }

        /// <summary>
        /// Gets or sets the words count.
        /// </summary>
        /// <value>The words count.</value>
        int WordsCount { get; set; }
    }
}
