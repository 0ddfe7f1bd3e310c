/*
 * Declares the read-write document counts that DocumentStatisticsInfo implements through its
 * automation properties.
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
