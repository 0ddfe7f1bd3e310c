/*
 * Declares seven read-write integer counts for a document's statistics. The contract sets no range
 * for them and no link between them.
 */
namespace Telerik.WebAii.Controls.Xaml.Documents
{
    public interface IDocumentStatisticsInfo
    {
         int CharactersCount { get; set; }
         int LinesCount { get; set; }
         int PagesCount { get; set; }
         int ParagraphsCount { get; set; }
         int SectionsCount { get; set; }
         int SpacesCount { get; set; }
         int WordsCount { get; set; }
    }
}
