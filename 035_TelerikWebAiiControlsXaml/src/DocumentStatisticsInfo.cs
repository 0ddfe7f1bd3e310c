/*
 * Exposes a set of integer document counts as automation properties and implements
 * IDocumentStatisticsInfo with them. Each property is backed by a static AutomationProperty
 * descriptor whose name string equals the property name. Reads and writes go through the inherited
 * GetProperty and SetProperty calls, keyed by that descriptor. GetRealType supplies a fixed type
 * name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Documents;

namespace Telerik.WebAii.Controls.Xaml
{
	public class DocumentStatisticsInfo : AutomationObject<DocumentStatisticsInfo>, IDocumentStatisticsInfo
	{
		/// <summary>
		/// The descriptors are static and shared by every instance; the base calls receive this
		/// name string and typeof(int), so renaming the C# property alone leaves the key unchanged.
		/// </summary>
		private static readonly AutomationProperty PagesCountProperty = new AutomationProperty("PagesCount", typeof(int));
		public int PagesCount
		{
			// The cast unboxes whatever GetProperty returns, so it succeeds only when the value
			// held under this key is a boxed int.
			get { return (int)GetProperty(PagesCountProperty); }
			set { SetProperty(PagesCountProperty, value); }
		}

		private static readonly AutomationProperty SectionsCountProperty = new AutomationProperty("SectionsCount", typeof(int));
		public int SectionsCount
		{
			get { return (int)GetProperty(SectionsCountProperty); }
			set { SetProperty(SectionsCountProperty, value); }
		}

		private static readonly AutomationProperty WordsCountProperty = new AutomationProperty("WordsCount", typeof(int));
		public int WordsCount
		{
			get { return (int)GetProperty(WordsCountProperty); }
			set { SetProperty(WordsCountProperty, value); }
		}

		private static readonly AutomationProperty CharactersCountProperty = new AutomationProperty("CharactersCount", typeof(int));
		public int CharactersCount
		{
			get { return (int)GetProperty(CharactersCountProperty); }
			set { SetProperty(CharactersCountProperty, value); }
		}

		private static readonly AutomationProperty SpacesCountProperty = new AutomationProperty("SpacesCount", typeof(int));
		public int SpacesCount
		{
			get { return (int)GetProperty(SpacesCountProperty); }
			set { SetProperty(SpacesCountProperty, value); }
		}

		private static readonly AutomationProperty ParagraphsCountProperty = new AutomationProperty("ParagraphsCount", typeof(int));
		public int ParagraphsCount
		{
			get { return (int)GetProperty(ParagraphsCountProperty); }
			set { SetProperty(ParagraphsCountProperty, value); }
		}

		private static readonly AutomationProperty LinesCountProperty = new AutomationProperty("LinesCount", typeof(int));
		public int LinesCount
		{
			get { return (int)GetProperty(LinesCountProperty); }
			set { SetProperty(LinesCountProperty, value); }
		}
		/// <summary>
		/// Overrides the base member with a constant assembly-qualified type name; it is the only
		/// member here that is not a property accessor.
		/// </summary>
		public override string GetRealType()
		{
			return "Telerik.Windows.Documents.Model.DocumentStatisticsInfo, Telerik.Windows.Documents, Culture=neutral, PublicKeyToken=5803cfa389c90ce7";
		}
	}
}
