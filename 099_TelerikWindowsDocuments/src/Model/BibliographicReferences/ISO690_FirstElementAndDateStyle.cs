/*
 * Formats bibliographic sources in the "first element and date" variant of ISO 690, both as short
 * in-text citations and as full bibliography paragraphs. The instance constructor fills the
 * inherited RequiredFields per source type, while the static constructor sets up the citation
 * wrapper and the FieldPatterns role-label table that every instance shares. Each citation
 * override passes ordered candidate lists to GetCitationForSource, which returns text such as
 * "(Smith, Y)". Each bibliography override builds one Paragraph by calling the helpers in output
 * order. All those helpers share a StringBuilder of pending plain text, which is flushed into a
 * Span whenever a bold or italic run has to go in, and once more at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    /// <summary>
    /// The methods shown keep nothing between calls. Each one builds its result only from the
    /// source passed in and the two static tables below, so the same instance can format any number
    /// of sources in any order.
    /// </summary>
    public class ISO690_FirstElementAndDateStyle : BibliographicReferenceStyleBase
    {
        /// <summary>
        /// Records, per source type, the property definitions this style treats as required. These
        /// lists are separate from the formatting code below: a field that is not listed can still
        /// be printed, and a listed field that is empty is skipped by the record builders like any
        /// other empty value.
        /// </summary>
        public ISO690_FirstElementAndDateStyle()
        {
            //// Book
            this.RequiredFields[BibliographicSourceType.Book].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Book].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Book].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Book].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Book].Add(BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Book].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Book Section
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.BookAuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.BookTitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.BookSection].Add(BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);

            //// Journal Article
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.VolumePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.IssuePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.JournalArticle].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Article In A Periodical
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.PeriodicalTitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.EditionPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.VolumePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ArticleInAPeriodical].Add(BibliographicReferencePropertyDefinitions.IssuePropertyDefinition);

            //// Conference Proceedings
            this.RequiredFields[BibliographicSourceType.ConferenceProceedings].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ConferenceProceedings].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ConferenceProceedings].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ConferenceProceedings].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ConferenceProceedings].Add(BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ConferenceProceedings].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Report
            this.RequiredFields[BibliographicSourceType.Report].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Report].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Report].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Report].Add(BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Report].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Report].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Internet Site
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            // Both internet source types require the publication date and the access date as
            // separate Year, Month and Day fields. InsertMonthDateYear and InsertCitedYearAccessed
            // print each date only when its year is set, and the day only when the month is also
            // set.
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.NameOfWebSitePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.MonthPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.DayPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.YearAccessedPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.MonthAccessedPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.DayAccessedPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.URLPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.InternetSite].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            // Document From Internet Site
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.NameOfWebSitePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.MonthPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.DayPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.YearAccessedPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.MonthAccessedPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.DayAccessedPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.URLPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.DocumentFromInternetSite].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Electronic Source
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.MediumPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.ElectronicSource].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Art
            this.RequiredFields[BibliographicSourceType.Art].Add(BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition);
            // Art and Sound Recording require Artist rather than Author. Artist is also the
            // property at the head of their citation and bibliography first-element lists.
            this.RequiredFields[BibliographicSourceType.Art].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Art].Add(BibliographicReferencePropertyDefinitions.InstitutionPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Art].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Art].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);

            //// Sound Recording
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.AlbumTitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.MediumPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.SoundRecording].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Performance
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            // Performance and Film require no Author. Their citation and record builders lead with
            // Writer, Director, Performer or ProducerName instead, in the order given in each
            // method's candidate list.
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.WriterPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.TheaterPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Performance].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);

            //// Film
            this.RequiredFields[BibliographicSourceType.Film].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Film].Add(BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Film].Add(BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Film].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);

            //// Interview
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.IntervieweePropertyDefinition);
            // Interview requires Interviewee, which is the only candidate for its leading bold
            // element. It also requires Broadcaster and Station, which
            // GetInterviewBibliographyRecord prints only when a broadcast title or broadcaster is
            // present.
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.BroadcastTitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.MonthPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.DayPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.BroadcasterPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.StationPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Interview].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);

            //// Patent
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.InventorPropertyDefinition);
            // Patent requires Inventor as its first element. It also requires PatentNumber, which
            // the record prints in italics right after the title, with no trailing punctuation.
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.MonthPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.DayPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.TypePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Patent].Add(BibliographicReferencePropertyDefinitions.PatentNumberPropertyDefinition);

            //// Case
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            // Case requires both CaseNumber and AbbreviatedCaseNumber. GetCaseBibliographyRecord
            // prints them in that order, with a comma after the case number.
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.CaseNumberPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.CourtPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Case].Add(BibliographicReferencePropertyDefinitions.AbbreviatedCaseNumberPropertyDefinition);

            //// Misc
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.PublicationTitlePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.VolumePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.IssuePropertyDefinition);
            this.RequiredFields[BibliographicSourceType.Misc].Add(BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);
        }

        /// <summary>
        /// Returns a constant key string. The doubled backslash in the C# literal yields a single
        /// backslash character in the returned value.
        /// </summary>
        public override string Key
        {
            get
            {
                return "\\ISO690.XSL";
            }
        }

        /// <summary>
        /// Returns a constant, human-readable style name. It is independent of any source.
        /// </summary>
        public override string Name
        {
            get
            {
                return "ISO 690 - First Element and Date";
            }
        }

        /// <summary>
        /// A composite format string with one placeholder, assigned in the static constructor.
        /// GetCitationForSource passes its assembled text as the only argument, so every citation
        /// comes out wrapped, e.g. "Smith, Y" becomes "(Smith, Y)".
        /// </summary>
        private static readonly string CitationPattern;
        #region Citation

        /// <summary>
        /// Runs once, before the type is first used, and fills both static fields. Dictionary.Add
        /// throws ArgumentException on a duplicate key, so a new pattern whose key matches an
        /// existing one (same property Name and suffix) would make type initialization fail. Every
        /// later use of the class would then throw TypeInitializationException.
        /// </summary>
        static ISO690_FirstElementAndDateStyle()
        {
            CitationPattern = "({0})";

            // Keys follow a suffix convention. The plain property Name gives a label-first form
            // such as "[ed.] X", used when a role is printed after the leading element. Name plus
            // "1" gives a value-first form such as "X, [ed.]", used by InsertFirstYearTitle for
            // the bold leading element. Name plus "2" exists only for Writer. A property with no
            // matching key is printed as its bare value.
            FieldPatterns = new Dictionary<string, string>();
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.EditorPropertyDefinition.Name, "[ed.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition.Name, "[trans.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.EditorPropertyDefinition.Name + "1", "{0}, [ed.]");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition.Name + "1", "{0}, [trans.]");
            // Pages and Volume have only plain keys. AddSingleProperty with usePattern and
            // InsertFirstComaSecond turn Pages "10-20" into "p. 10-20" and Volume "3" into "Vol.
            // 3".
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.PagesPropertyDefinition.Name, "p. {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.VolumePropertyDefinition.Name, "Vol. {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.BookAuthorPropertyDefinition.Name, "[book auth.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition.Name, "[prod.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition.Name + "1", "{0}, [prod.]");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition.Name, "[perf.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition.Name + "1", "{0}, [perf.]");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.ComposerPropertyDefinition.Name, "[comps.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.ComposerPropertyDefinition.Name + "1", "{0}, [comps.]");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.ConductorPropertyDefinition.Name, "[cond.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.ConductorPropertyDefinition.Name + "1", "{0}, [cond.]");
            // Director and Compiler have no "1" key. When one of them is chosen as the leading
            // element, InsertFirstYearTitle's lookup misses and the bare value is printed,
            // followed only by a period.
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition.Name, "[dir.] {0}");
            // Writer's value-first form sits under suffix "2", and Writer has no "1" key.
            // InsertFirstYearTitle asks for "2" only when useWriterPattern is true and the chosen
            // name is exactly "Writer". Otherwise its "1" lookup misses and the bare value is
            // printed.
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.WriterPropertyDefinition.Name +"2", "{0}, [writ.]");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.WriterPropertyDefinition.Name, "[writ.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.InterviewerPropertyDefinition.Name, "[interv.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.CompilerPropertyDefinition.Name, "[compl.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.CounselPropertyDefinition.Name, "[counsl.] {0}");
            FieldPatterns.Add(BibliographicReferencePropertyDefinitions.CounselPropertyDefinition.Name + "1", "{0}, [counsl.]");

        }

        /// <summary>
        /// Leads with the first non-empty value among Author, Editor and Translator, in that order.
        /// Title and ShortTitle are never printed here: they only decide whether
        /// GetCitationForSource falls back to the tag name. For example, Author empty, Editor
        /// "Jones" and Year "Y" give "(Jones, Y)".
        /// </summary>
        protected override string GetBookCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Only Author can lead a book-section citation. BookAuthor and Editor, which the
        /// bibliography record prints, are not candidates, so a section without an author is cited
        /// by year alone or by its tag name.
        /// </summary>
        protected override string GetBookSectionCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }
        /// <summary>
        /// Title is listed before Author and Editor, so any article with a title is cited by its
        /// title even when an author is set. Author or Editor is used only when Title is empty.
        /// Title appears again in the second list, so it also controls the tag-name fallback.
        /// </summary>
        protected override string GetJournalArticleCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Same single-candidate shape as the book-section citation. Only Author leads, and Title
        /// or ShortTitle only decides whether the tag name is used.
        /// </summary>
        protected override string GetArticleInAPeriodicalCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Mirrors the journal-article citation: Title outranks Author and Editor, so a titled
        /// proceedings entry is cited by title plus year.
        /// </summary>
        protected override string GetConferenceProceedingsCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        protected override string GetReportCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        protected override string GetWebSiteCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        protected override string GetDocumentFromWebSiteCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Four roles compete for the leading slot in this order: Author, Editor, ProducerName,
        /// Translator. The record builder uses the same list, so the citation and the bold head of
        /// the bibliography entry name the same person.
        /// </summary>
        protected override string GetElectronicSourceCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });

        }

        protected override string GetArtCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Candidates run Artist, Performer, Composer, Conductor, ProducerName. This is the same
        /// order in which GetSoundRecordingBibliographyRecord decides which roles to repeat after
        /// the leading element.
        /// </summary>
        protected override string GetSoundRecordingCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ComposerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ConductorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Performance puts Writer before Director, while GetFilmCitation uses the reverse order.
        /// So the same two names produce different citations depending on the source type.
        /// </summary>
        protected override string GetPerformanceCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.WriterPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Director outranks Writer, Performer and ProducerName. The order must stay aligned with
        /// the list passed to InsertFirstYearTitle in GetFilmBibliographyRecord, or the citation
        /// and the bibliography head would disagree.
        /// </summary>
        protected override string GetFilmCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.WriterPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        protected override string GetInterviewCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.IntervieweePropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        protected override string GetPatentCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.InventorPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition
                });
        }

        /// <summary>
        /// Author leads, with Counsel as the only fallback. The bibliography record prints Counsel
        /// again with its "[counsl.]" label only when Author was the leading element.
        /// </summary>
        protected override string GetCaseCitation(BibliographicSource source)
        {

            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.CounselPropertyDefinition
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition,
                });
        }

        /// <summary>
        /// Author, Editor, Compiler and Translator compete in that order. The same order drives the
        /// role repetition chain in GetMiscellaneousBibliographyRecord.
        /// </summary>
        protected override string GetMiscellaneousCitation(BibliographicSource source)
        {
            return this.GetCitationForSource(source,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.CompilerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition,
                },
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.TitlePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition,
                });
        }

        /// <summary>
        /// Builds the text inside the citation parentheses: the first non-empty candidate from
        /// firstPart, then the year, separated by ", ". Only when both are absent does it consult
        /// missingParts, and it appends the source's TagName only if every missing part is empty
        /// too. Examples: Author "Smith" and Year "Y" give "(Smith, Y)"; Year alone gives "(Y)"; no
        /// candidate, no year and no title gives "(" + TagName + ")".
        /// </summary>
        private string GetCitationForSource(BibliographicSource source,
            List<BibliographicReferencePropertyDefinition> firstPart, 
            List<BibliographicReferencePropertyDefinition> missingParts)
        {
            string firstPropertyValue = string.Empty;
            StringBuilder sb = new StringBuilder();
            string propertyValue;
            foreach (var propDef in firstPart)
            {
                // A null value becomes "", and anything else goes through ToString, so an empty
                // string and a missing value count the same. The loop stops at the first usable
                // candidate, and later candidates are ignored even if they are set.
                propertyValue = source.GetPropertyValue(propDef) != null ? source.GetPropertyValue(propDef).ToString() : "";
                if (!string.IsNullOrEmpty(propertyValue))
                {
                    firstPropertyValue = propertyValue;
                    break;
                }
            }

            // Despite its name, this flag only records whether any text has been written so far.
            // The parentheses themselves always come from CitationPattern.
            bool addParenthesis = false;
            if (!string.IsNullOrEmpty(firstPropertyValue))
            {
                sb.Append(firstPropertyValue);
                addParenthesis = true;
            }

            // Year is read from the typed property rather than through GetPropertyValue. The comma
            // goes in only when a first element was written, so a year-only citation has no
            // leading ", ".
            if (!string.IsNullOrEmpty(source.Year))
            {
                if (addParenthesis)
                {
                    sb.Append(", ");
                }

                sb.Append(source.Year);
                addParenthesis = true;
            }

            if (!addParenthesis)
            {
                // The flag starts true and is ANDed with each part's emptiness, so it stays true
                // only if every listed part is empty. The loop has no early exit, so every part is
                // read.
                bool missPartsEmpty = true;
                foreach (var missingPart in missingParts)
                {
                    propertyValue = source.GetPropertyValue(missingPart) != null ? source.GetPropertyValue(missingPart).ToString() : "";
                    missPartsEmpty &= string.IsNullOrEmpty(propertyValue);
                }

                if (missPartsEmpty)
                {
                    // TagName is the last resort and is appended bare. The surrounding parentheses
                    // come from CitationPattern.
                    sb.Append(source.TagName);
                }
            }

            return string.Format(CitationPattern, sb.ToString());
        }
        #endregion

        #region Bibliography
        /// <summary>
        /// Builds a book entry in this order: bold first element and year, italic title, extra
        /// roles, edition, place and publisher, year, pages, volume and comments, standard number.
        /// With Author "Smith", Year "Y", Title "T", City "C" and Publisher "P", the spans read
        /// "Smith. Y." (bold), " T." (italic), then " C : P, Y." in plain text.
        /// </summary>
        protected override Paragraph GetBookBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            this.InsertFirstYearTitle(source,
                paragraph,
                sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition
                });

            // The emptiness flags read the typed properties directly, while InsertFirstYearTitle
            // goes through GetPropertyValue. Both treat null and "" as empty, so they agree on
            // which role became the leading element.
            bool authorEmpty = string.IsNullOrEmpty(source.Author);
            bool editorEmpty = string.IsNullOrEmpty(source.Editor);
            bool translatorEmpty = string.IsNullOrEmpty(source.Translator);

            // When Author took the leading slot, Editor has not been printed yet and is added here
            // in label-first form, e.g. "[ed.] Jones.". When Author is empty, Editor was the bold
            // leading element in value-first form and is not repeated.
            if (!authorEmpty && !editorEmpty)
            {
                // Only Children is checked because InsertFirstYearTitle leaves the builder empty
                // in this method: it clears after the bold span and again after the italic title,
                // which uses the default italicizeTitle.
                if (paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                sb.Append(this.GetPropertyWithPatternIfPossible(BibliographicReferencePropertyDefinitions.EditorPropertyDefinition.Name, source.Editor)).Append(".");
            }

            // Translator is printed only when Author or Editor exists, meaning Translator was not
            // itself chosen as the leading element. This repeats the candidate order of
            // InsertFirstYearTitle.
            if (!authorEmpty || !editorEmpty)
            {
                if (!translatorEmpty)
                {
                    // Here the builder may already hold the editor text added just above, so both
                    // the builder and Children are checked before adding the separating space.
                    if (paragraph.Children.Count > 0 || sb.Length > 0)
                    {
                        sb.Append(" ");
                    }

                    sb.Append(this.GetPropertyWithPatternIfPossible(BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition.Name, source.Translator)).Append(".");
                }
            }

            // Edition is printed as its bare value followed by a period. An empty edition adds
            // nothing, not even the separating space.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditionPropertyDefinition, usePattern: false, italicize: false);

            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            // The place and publisher block ends with a comma when a year follows and with a
            // period otherwise. Year itself ends with the default period.
            this.InsertCityPublisher(source, sb, paragraph, yearEmpty);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);

            // Volume and Comments share one sentence: "Vol. 3, note." when both are set, or
            // whichever one is present followed by a period.
            this.InsertFirstComaSecond(source, sb, paragraph, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition,
                BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);


            // The pending plain text is always added as the last span, even when it is empty, so
            // callers always receive a paragraph ending in a plain span.
            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }
        /// <summary>
        /// A book section leads with its own author and year in bold. The chapter title is printed
        /// in plain text, then the host book's author, editor and translator as labelled roles,
        /// then the italic book title and the publication details. Location fields follow, each
        /// ending in a comma or a period depending on which later fields are set.
        /// </summary>
        protected override Paragraph GetBookSectionBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // These flags are taken up front because each later field's end character depends on
            // whether any field after it will print. Only the last printed field should end with a
            // period.
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool volumeEmpty = string.IsNullOrEmpty(source.Volume);
            bool chapterNumberEmpty = string.IsNullOrEmpty(source.ChapterNumber);
            bool pagesEmpty = string.IsNullOrEmpty(source.Pages);


            // The chapter title is not italic, so it stays in the builder and runs straight into
            // the plain text that follows, e.g. "Smith. Y." (bold) then " Chapter. [book auth.]
            // Brown." in one plain run.
            this.InsertFirstYearTitle(source,
                paragraph,
                sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition
                }, italicizeTitle: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.BookAuthorPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition, usePattern: true, italicize: false);


            // BookTitle is the only italic run after the head. AddSingleProperty first flushes the
            // pending plain text, including the separating space, as its own span.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.BookTitlePropertyDefinition, usePattern: false, italicize: true);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditionPropertyDefinition, usePattern: false, italicize: false);

            this.InsertCityPublisher(source, sb, paragraph, yearEmpty && volumeEmpty && chapterNumberEmpty && pagesEmpty);

            // Example: Year "Y", Volume empty, ChapterNumber "3", Pages "10-20" give " Y, 3, p.
            // 10-20.". The year ends with a comma because chapter or pages follow, and the empty
            // volume prints nothing.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, usePattern: false, italicize: false,
                endChar: volumeEmpty && chapterNumberEmpty && pagesEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition, usePattern: true, italicize: false,
                endChar: chapterNumberEmpty && pagesEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ChapterNumberPropertyDefinition, usePattern: false, italicize: false,
                endChar: pagesEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }
        /// <summary>
        /// A journal article puts its italic title first. The bold author or editor and year come
        /// next, then Issue, place and publisher, and the full date. Journal name, volume, pages,
        /// comments and standard number follow, each ending with a comma while something after it
        /// is still to print.
        /// </summary>
        protected override Paragraph GetJournalArticleBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool authorEmpty = string.IsNullOrEmpty(source.Author);
            bool editorEmpty = string.IsNullOrEmpty(source.Editor);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool journalNameEmpty = string.IsNullOrEmpty(source.JournalName); 
            bool volumeEmpty = string.IsNullOrEmpty(source.Volume);
            bool pagesEmpty = string.IsNullOrEmpty(source.Pages);

            // Printing the title first adds a child to the paragraph, so InsertFirstYearTitle then
            // puts a space before the bold run. Suppressing the title there with addTitle set to
            // false keeps it from appearing twice.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TitlePropertyDefinition, usePattern: false, italicize: true);
            this.InsertFirstYearTitle(source,
               paragraph,
               sb,
               new List<BibliographicReferencePropertyDefinition>()
               {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition
               }, italicizeTitle: false, addTitle: false);

            // Editor is repeated in label-first form only when Author took the bold slot.
            // Otherwise Editor was the bold element already.
            if (!authorEmpty && !editorEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, usePattern: true, italicize: false);
            }
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.IssuePropertyDefinition, usePattern: false, italicize: false, endChar: ',');

            // The place and publisher block gets a closing period only when nothing after it
            // (year, journal name, volume or pages) will print.
            this.InsertCityPublisher(source, sb, paragraph, yearEmpty && journalNameEmpty && volumeEmpty && pagesEmpty);
            // Prints " Month Day, Year" followed by the given character, and only when Year is
            // set. The comma is used when journal name, volume or pages still follow.
            this.InsertMonthDateYear(source, sb, journalNameEmpty && volumeEmpty && pagesEmpty ? '.' : ',');

            // The two positional false arguments are usePattern and italicize, so the journal name
            // is printed bare, in plain text.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.JournalNamePropertyDefinition, false, false,
                endChar: volumeEmpty && pagesEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition, usePattern: true, italicize: false,
                endChar: pagesEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A periodical article leads with the bold author and year, then the plain article title
        /// and the editor label. The italic periodical title follows, then the edition, the full
        /// date, volume, issue, pages and comments.
        /// </summary>
        protected override Paragraph GetArticleInAPeriodicalBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();


            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool volumeEmpty = string.IsNullOrEmpty(source.Volume);
            bool issueEmpty = string.IsNullOrEmpty(source.Issue);
            bool pagesEmpty = string.IsNullOrEmpty(source.Pages);

            this.InsertFirstYearTitle(source,
                paragraph,
                sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition
                }, italicizeTitle: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PeriodicalTitlePropertyDefinition, usePattern: false, italicize: true);

            // Edition closes with a period only when year, volume, issue and pages are all empty.
            // Otherwise a comma, because the date or location fields follow.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditionPropertyDefinition, usePattern: false, italicize: false,
                endChar: yearEmpty && volumeEmpty && issueEmpty && pagesEmpty ? '.' : ',');

            // The date's end character looks only at volume, issue and pages. The year needs no
            // check because InsertMonthDateYear prints nothing when Year is empty.
            this.InsertMonthDateYear(source, sb, volumeEmpty && issueEmpty && pagesEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition, usePattern: true, italicize: false,
                endChar: issueEmpty && pagesEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.IssuePropertyDefinition, usePattern: false, italicize: false,
                endChar: pagesEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }
        /// <summary>
        /// Follows the journal-article shape: an italic title first, then the bold author or editor
        /// and year without repeating the title. After that come the editor label, place and
        /// publisher, year, conference publication name, volume, pages, comments and standard
        /// number.
        /// </summary>
        protected override Paragraph GetConferenceProceedingsBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool authorEmpty = string.IsNullOrEmpty(source.Author);
            bool editorEmpty = string.IsNullOrEmpty(source.Editor);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool pagesEmpty = string.IsNullOrEmpty(source.Pages);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TitlePropertyDefinition, usePattern: false, italicize: true);
            this.InsertFirstYearTitle(source, paragraph, sb, new List<BibliographicReferencePropertyDefinition>()
            {
                        BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                        BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
            },
                    italicizeTitle: false, addTitle: false);

            if (!authorEmpty && !editorEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, usePattern: true, italicize: false);
            }

            // Place and publisher end with a period when no year follows, and with a comma before
            // the year otherwise.
            this.InsertCityPublisher(source, sb, paragraph, yearEmpty);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, usePattern: false, italicize: false);
            // The conference publication name is printed bare, with the default closing period.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ConferencePublicationNamePropertyDefinition, usePattern: false, italicize: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition, usePattern: true, italicize: false,
                endChar: pagesEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A report uses the default head: bold author and year, then the italic title. Department
        /// and institution follow, then place and publisher, year, pages, report type, comments and
        /// standard number.
        /// </summary>
        protected override Paragraph GetReportBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool institutionEmpty = string.IsNullOrEmpty(source.Institution);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool reportTypeEmpty = string.IsNullOrEmpty(source.ReportType);

            this.InsertFirstYearTitle(source, paragraph, sb, 
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                }, italicizeTitle: true, addTitle: true);

            // Department ends with a comma when an institution follows, and with a period
            // otherwise. An empty department prints nothing.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.DepartmentPropertyDefinition, usePattern: false, italicize: false, 
                endChar: institutionEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.InstitutionPropertyDefinition, usePattern: false, italicize: false);

            this.InsertCityPublisher(source, sb, paragraph, yearEmpty);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, usePattern: false, italicize: false);
            // Pages ends with a comma only when a report type follows it.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false, endChar: reportTypeEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ReportTypePropertyDefinition, usePattern: false, italicize: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }


        /// <summary>
        /// A web page leads with the bold author and year, then the plain page title, the italic
        /// site name and the literal "[Online]". Version, production company and date follow, then
        /// the cited access date, comments, URL and standard number.
        /// </summary>
        protected override Paragraph GetWebSiteBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool productionCompanyEmpty = string.IsNullOrEmpty(source.ProductionCompany);

            // Because addTitle is false, italicizeTitle is never consulted. The title is printed
            // on the next line as plain text through AddSingleProperty.
            this.InsertFirstYearTitle(source, paragraph, sb, 
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition
                }, italicizeTitle: true, addTitle: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TitlePropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.NameOfWebSitePropertyDefinition, usePattern: false, italicize: true);

            // "[Online]" is appended unconditionally, so even a source with no other fields yields
            // at least that marker in the final span.
            if (sb.Length > 0 || paragraph.Children.Count > 0)
            {
                sb.Append(" ");
            }

            sb.Append("[Online]");

            // Version ends with a comma when a production company or a year follows. The
            // production company then ends with a comma only before a year.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VersionPropertyDefinition, usePattern: false, italicize: false, 
                endChar: !productionCompanyEmpty || !yearEmpty ? ',' : '.');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition, usePattern: false, italicize: false, 
                endChar: yearEmpty ? '.' : ',');
            this.InsertMonthDateYear(source, sb);

            // Adds " [Cited: ...]" only when the access year is set. See InsertCitedYearAccessed
            // for the format.
            this.InsertCitedYearAccessed(source, sb);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.URLPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// Same layout as the web-site record minus the production company. Version ends with a
        /// comma only when a year follows, because the date comes right after it.
        /// </summary>
        protected override Paragraph GetDocumentFromWebSiteBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool yearEmpty = string.IsNullOrEmpty(source.Year);

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition
                }, italicizeTitle: true, addTitle: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TitlePropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.NameOfWebSitePropertyDefinition, usePattern: false, italicize: true);

            if (sb.Length > 0 || paragraph.Children.Count > 0)
            {
                sb.Append(" ");
            }

            sb.Append("[Online]");

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VersionPropertyDefinition, usePattern: false, italicize: false,
                endChar: !yearEmpty ? ',' : '.');

            this.InsertMonthDateYear(source, sb);
            this.InsertCitedYearAccessed(source, sb);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.URLPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// An electronic source leads with the first of Author, Editor, ProducerName or Translator
        /// plus the year, then the italic title and a bracketed medium. The remaining roles follow
        /// as labels, then the edition, place, publisher and production company block, the date,
        /// publication title, volume, comments and standard number.
        /// </summary>
        protected override Paragraph GetElectronicSourceBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool authorEmpty = string.IsNullOrEmpty(source.Author);
            bool editorEmpty = string.IsNullOrEmpty(source.Editor);
            bool producerEmpty = string.IsNullOrEmpty(source.ProducerName);
            bool translatorEmpty = string.IsNullOrEmpty(source.Translator);

            bool mediumEmpty = string.IsNullOrEmpty(source.Medium);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool volumeEmpty = string.IsNullOrEmpty(source.Volume);

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                    BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition,
                }, italicizeTitle: true);

            // The medium is wrapped in square brackets with no trailing period, e.g. " [CD-ROM]".
            // Nothing is added when it is empty.
            if (!mediumEmpty)
            {
                if (sb.Length > 0 || paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                sb.Append("[").Append(source.Medium).Append("]");
            }

            // Each later role is printed only if some role earlier in the candidate order is set,
            // because otherwise that role was itself the bold leading element. Editor needs
            // Author; ProducerName needs Author or Editor; Translator needs any of the three
            // before it.
            if (!authorEmpty && !editorEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, true, false);
            }

            if (!authorEmpty || !editorEmpty)
            {
                if (!producerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition, true, false);
                }
            }


            if (!authorEmpty || !editorEmpty || !producerEmpty)
            {
                if (!translatorEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition, true, false);
                }
            }

            // The block ends with a period when no year follows and with a comma before the date.
            // It prints nothing at all when city, publisher and production company are all empty.
            this.InsertEditionCiyStateCountryPublisherProductionCompany(source, paragraph, sb, yearEmpty ? '.' : ',');
            this.InsertMonthDateYear(source, sb);


            // Publication title ends with a comma only when a volume follows. Volume then closes
            // with the default period.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PublicationTitlePropertyDefinition, usePattern: false, italicize: false, endChar: volumeEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// An art record is the bold artist and year, the italic title, then institution, place and
        /// publisher with the year again, and finally comments.
        /// </summary>
        protected override Paragraph GetArtBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition
                }, italicizeTitle: true);

            // The helper returns without printing anything, including the year, when institution,
            // city and publisher are all empty.
            this.InsertInstitutionCityStateCountryPublisherYear(source, paragraph, sb);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A sound recording leads with the first of Artist, Performer, Composer, Conductor or
        /// ProducerName plus the year, with the title in plain text. The remaining roles follow as
        /// labels, then the italic album title, bracketed medium, city and production company,
        /// year, comments and standard number.
        /// </summary>
        protected override Paragraph GetSoundRecordingBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool artistEmpty = string.IsNullOrEmpty(source.Artist);
            bool performerEmpty = string.IsNullOrEmpty(source.Performer);
            bool composerEmpty = string.IsNullOrEmpty(source.Composer);
            bool conductorEmpty = string.IsNullOrEmpty(source.Conductor);
            bool producerEmpty = string.IsNullOrEmpty(source.ProducerName);

            bool mediumEmpty = string.IsNullOrEmpty(source.Medium);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);

            this.InsertFirstYearTitle(source, paragraph, sb, 
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ComposerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ConductorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                }, italicizeTitle: false );

            // The chain follows the candidate order. A role is printed here only when some role
            // earlier in the list is set, because otherwise it was the bold leading element. For
            // example, with Artist empty and Performer set, Performer leads and Composer is
            // printed as "[comps.] X.".
            if (!artistEmpty && !performerEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition, true, false);
            }

            if (!artistEmpty || !performerEmpty)
            {
                if (!composerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ComposerPropertyDefinition, true, false);
                }
            }

            if (!artistEmpty || !performerEmpty || !composerEmpty)
            {
                if (!conductorEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ConductorPropertyDefinition, true, false);
                }
            }

            if (!artistEmpty || !performerEmpty || !composerEmpty || !conductorEmpty)
            {
                if (!producerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition, true, false);
                }
            }

            // The album title is italic, so AddSingleProperty flushes the pending plain text
            // first.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.AlbumTitlePropertyDefinition, usePattern: false, italicize: true);

            if (!mediumEmpty)
            {
                if (sb.Length > 0 || paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                sb.Append("[").Append(source.Medium).Append("]");
            }

            // With a year following, the place and production company block ends with a comma.
            // Without one it ends with a period, unless the helper wrote "s.n.", which already
            // ends in a dot.
            this.InsertCityProductioncompany(source, sb, paragraph, yearEmpty);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A performance leads with the bold first role and year, then the italic title. Later
        /// roles follow as labels, then the theater and place block, the full date, comments and
        /// standard number.
        /// </summary>
        protected override Paragraph GetPerformanceBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool writerEmpty = string.IsNullOrEmpty(source.Writer);
            bool directorEmpty = string.IsNullOrEmpty(source.Director);
            bool performerEmpty = string.IsNullOrEmpty(source.Performer);
            bool producerEmpty = string.IsNullOrEmpty(source.ProducerName);

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.WriterPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                }, italicizeTitle: true);

            if (!writerEmpty && !directorEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition, usePattern: true, italicize: false);
            }

            if (!writerEmpty || !directorEmpty)
            {
                if (!performerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition, usePattern: true, italicize: false);
                }
            }

            if (!writerEmpty || !directorEmpty || !performerEmpty)
            {
                if (!producerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition, usePattern: true, italicize: false);
                }
            }

            // Writes theater, city or "s.l.", state, country, " :" and the production company or "
            // s.n.". It writes nothing when theater, city and production company are all empty.
            this.InsertTheaterCiyStateCountryProductionCompany(source, paragraph, sb);
            this.InsertMonthDateYear(source, sb);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A film leads with the bold first role and year, using Writer's suffix-"2" form when
        /// Writer leads, followed by the italic title. A bracketed medium with its own period comes
        /// next, then the remaining roles, production company, distributor, year, comments and
        /// standard number.
        /// </summary>
        protected override Paragraph GetFilmBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool mediumEmpty = string.IsNullOrEmpty(source.Medium);
            bool directorEmpty = string.IsNullOrEmpty(source.Director);
            bool writerEmpty = string.IsNullOrEmpty(source.Writer);
            bool performerEmpty = string.IsNullOrEmpty(source.Performer);
            bool producerEmpty = string.IsNullOrEmpty(source.ProducerName);
            bool distributorEmpty = string.IsNullOrEmpty(source.Distributor);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);

            // With useWriterPattern set, a leading Writer appears as "X, [writ.]." instead of the
            // bare value.
            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.WriterPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition,
                }, italicizeTitle: true, addTitle: true, useWriterPattern: true);

            // Unlike the electronic and sound-recording records, the medium here carries its own
            // closing period: " [Film].".
            if (!mediumEmpty)
            {
                if (sb.Length > 0 || paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                sb.Append("[").Append(source.Medium).Append("].");
            }

            // Writer is shown only when Director took the lead. Performer needs Director or
            // Writer, and ProducerName needs any of the three, matching the candidate order used
            // for the head.
            if (!directorEmpty && !writerEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.WriterPropertyDefinition, usePattern: true, italicize: false);
            }

            if (!directorEmpty || !writerEmpty)
            {
                if (!performerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition, usePattern: true, italicize: false);
                }
            }

            if (!directorEmpty || !writerEmpty || !performerEmpty)
            {
                if (!producerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition, usePattern: true, italicize: false);
                }
            }

            // The production company is followed by ';' when a distributor follows, ',' when only
            // a year follows, and '.' when neither does. For example, company "P", distributor "D"
            // and year "Y" give " P; D, Y.".
            char endChar;
            if (distributorEmpty && yearEmpty)
            {
                endChar = '.';
            }
            else if (!distributorEmpty)
            {
                endChar = ';';
            }
            else
            {
                endChar = ',';
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition, false, italicize: false, endChar: endChar);
            // Distributor ends with a comma before the year and with a period when none follows.
            // An empty distributor prints nothing.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.DistributorPropertyDefinition, false, italicize: false,
                endChar: yearEmpty ? '.' : ',');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, usePattern: false, italicize: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// An interview leads with the bold interviewee and year, then the title. The title is
        /// italic only when there is neither a broadcast title nor a broadcaster. Interviewer,
        /// broadcast title or other contributors come next, then station, city or "s.l.", " :",
        /// broadcaster or publisher, the date, pages, comments and standard number.
        /// </summary>
        protected override Paragraph GetInterviewBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

           
            bool intervieweeEmpty = string.IsNullOrEmpty(source.Interviewee);
            bool broadcastTitleEmpty = string.IsNullOrEmpty(source.BroadcastTitle);
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool broadcasterEmpty = string.IsNullOrEmpty(source.Broadcaster);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool publisherEmpty = string.IsNullOrEmpty(source.Publisher);

            // When a broadcast title or broadcaster exists, the title stays in plain text, because
            // the broadcast title printed below is the italic element.
            this.InsertFirstYearTitle(source, paragraph, sb, 
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.IntervieweePropertyDefinition,
                }, italicizeTitle: broadcastTitleEmpty && broadcasterEmpty);

            // Interviewer gets its "[interv.]" label only when an interviewee exists. With no
            // interviewee, the interviewer is omitted entirely.
            if (!intervieweeEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.InterviewerPropertyDefinition, usePattern: true, italicize: false);
            }

            if (!broadcastTitleEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.BroadcastTitlePropertyDefinition, usePattern: false, italicize: true);
            }
            else //// broadcast title is empty
            {
                // Editor, translator and compiler are printed only for an interview with no
                // broadcast title and no broadcaster.
                if (broadcasterEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, usePattern: true, italicize: false);
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition, usePattern: true, italicize: false);
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CompilerPropertyDefinition, usePattern: true, italicize: false);
                }
            }

            // A station is printed only alongside a city and only when a broadcast title or
            // broadcaster exists. It is followed by a comma before the city.
            if (!cityEmpty)
            {
                if (!broadcasterEmpty || !broadcastTitleEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StationPropertyDefinition, usePattern: false, italicize: false, endChar: ',');
                }

                // The city ends with nothing when a " :" part follows (a broadcaster, or a
                // publisher with no broadcast title), and with a comma otherwise. For example,
                // City "C" and Broadcaster "B" give " C : B," before the year.
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CityPropertyDefinition, false, italicize: false,
                    endChar: !broadcasterEmpty || (broadcastTitleEmpty && !publisherEmpty) ? null : (char?)',');
            }
            else if (!broadcasterEmpty || (broadcastTitleEmpty && !publisherEmpty))
            {
                // Without a city, "s.l." stands in only when a broadcaster or publisher part will
                // follow the colon.
                if (sb.Length > 0 || paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                sb.Append("s.l.");
            }

            // The broadcaster takes precedence. The publisher is used only when there is no
            // broadcaster and no broadcast title, the same condition checked above.
            if (!broadcasterEmpty)
            {
                sb.Append(" :");
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.BroadcasterPropertyDefinition, false, italicize: false, endChar: yearEmpty ? '.' : ',');
            }
            else if (broadcastTitleEmpty && !publisherEmpty)
            {
                sb.Append(" :");
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition, false, italicize: false, endChar: yearEmpty ? '.' : ',');
            }
           
            // The date always closes with a period here, and only when Year is set.
            this.InsertMonthDateYear(source, sb, '.');

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A patent leads with the bold inventor and year, then the italic title and the italic
        /// patent number. Editor and translator labels, country or region, the date, type and
        /// comments follow.
        /// </summary>
        protected override Paragraph GetPatentBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The flag tests Year, so the country or region ends with a comma exactly when
            // InsertMonthDateYear below prints a date, and with a period otherwise.
            bool countryRegionEmpty = string.IsNullOrEmpty(source.Year);

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.InventorPropertyDefinition
                }, italicizeTitle: true);

            // The patent number is italic with no end character. It is flushed as its own italic
            // span straight after the italic title.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PatentNumberPropertyDefinition, usePattern: false, italicize: true, endChar: null);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, true, false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition, true, false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition, usePattern: false, italicize: false, endChar: countryRegionEmpty ? '.' : ',');
            this.InsertMonthDateYear(source, sb);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TypePropertyDefinition, true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, true, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A case leads with the bold author or counsel and year, then the italic title. Case
        /// number, abbreviated case number, the counsel label, city or "s.l." with court or "s.n.",
        /// the date, reporter and comments follow.
        /// </summary>
        protected override Paragraph GetCaseBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool authorEmpty = string.IsNullOrEmpty(source.Author);
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool courtEmpty = string.IsNullOrEmpty(source.Court);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.CounselPropertyDefinition
                }, italicizeTitle: true);

            // The case number ends with a comma, so it sits in front of the abbreviated number,
            // e.g. " 12, 12a.". When the abbreviated number is empty, the comma remains as the
            // last character.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CaseNumberPropertyDefinition, usePattern: false, italicize: false, endChar: ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.AbbreviatedCaseNumberPropertyDefinition, usePattern: false, italicize: false);

            // Counsel is labelled only when Author took the lead. Otherwise Counsel was the bold
            // leading element.
            if (!authorEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CounselPropertyDefinition, usePattern: true, italicize: false);
            }

            // The city is printed without an end character and followed by " :". Without a city,
            // "s.l. :" stands in only when a court follows.
            if (!cityEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CityPropertyDefinition, usePattern: false, italicize: false, endChar: null);
                sb.Append(" :");
            }
            else if (!courtEmpty)
            {
                if (sb.Length > 0 || paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                sb.Append("s.l. :");
            }

            if (!courtEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CourtPropertyDefinition, usePattern: false, italicize: false, endChar: yearEmpty ? '.' : ',');
            }
            else if (!cityEmpty)
            {
                // With a city but no court, " s.n." fills the court position. A comma follows only
                // when a year will be printed after it.
                sb.Append(" s.n.");
                if (!yearEmpty)
                {
                    sb.Append(",");
                }
            }

            this.InsertMonthDateYear(source, sb);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ReporterPropertyDefinition, usePattern: false, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }

        /// <summary>
        /// A miscellaneous record leads with the first of Author, Editor, Compiler or Translator
        /// plus the year, with the title in plain text. Edition, the remaining roles, the italic
        /// publication title and the bracketed medium follow, then an optional place and publisher
        /// block with the date, and finally volume, issue, pages, comments and standard number.
        /// </summary>
        protected override Paragraph GetMiscellaneousBibliographyRecord(BibliographicSource source)
        {
            Paragraph paragraph = new Paragraph();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool authorEmpty = string.IsNullOrEmpty(source.Author);
            bool editorEmpty = string.IsNullOrEmpty(source.Editor);
            bool compilerEmpty = string.IsNullOrEmpty(source.Compiler);
            bool translatorEmpty = string.IsNullOrEmpty(source.Translator);
            bool mediumEmpty = string.IsNullOrEmpty(source.Medium);
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool stateProvinceEmpty = string.IsNullOrEmpty(source.StateProvince);
            bool countryRegionEmpty = string.IsNullOrEmpty(source.CountryRegion);
            bool publisherEmpty = string.IsNullOrEmpty(source.Publisher);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool issueEmpty = string.IsNullOrEmpty(source.Issue);
            bool pagesEmpty = string.IsNullOrEmpty(source.Pages);

            this.InsertFirstYearTitle(source, paragraph, sb,
                new List<BibliographicReferencePropertyDefinition>()
                {
                    BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.EditorPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.CompilerPropertyDefinition,
                    BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition,
                }, italicizeTitle: false);

            // Edition has no end character, so it runs directly into the next field.
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditionPropertyDefinition, usePattern: false, italicize: false, endChar: null);

            // Each role after the leading one is printed only when a role earlier in the candidate
            // order is set, the same rule as in the electronic-source record.
            if (!authorEmpty && !editorEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition, true, false);
            }

            if (!authorEmpty || !editorEmpty)
            {
                if (!compilerEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CompilerPropertyDefinition, true, false);
                }
            }

            if (!authorEmpty || !editorEmpty || !compilerEmpty)
            {
                if (!translatorEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition, true, false);
                }
            }
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PublicationTitlePropertyDefinition, usePattern: false, italicize: true);

            if (!mediumEmpty)
            {
                if (sb.Length > 0 || paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                // The medium closes with its own period, e.g. " [Map].".
                sb.Append("[").Append(source.Medium).Append("].");
            }

            // The whole place, publisher and date block, including the date, is skipped when both
            // city and publisher are empty. So a year alone appears only in the bold head.
            if (!cityEmpty || !publisherEmpty)
            {
                if (!cityEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CityPropertyDefinition, false, italicize: false,
                        endChar: !stateProvinceEmpty || !countryRegionEmpty ? (char?)',' : null);
                }
                else
                {
                    if (sb.Length > 0 || paragraph.Children.Count > 0)
                    {
                        sb.Append(" ");
                    }

                    sb.Append("s.l.");
                    if (!stateProvinceEmpty || !countryRegionEmpty)
                    {
                        sb.Append(",");
                    }
                }

                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StateProvincePropertyDefinition, usePattern: false, italicize: false,
                    endChar: !countryRegionEmpty ? (char?)',' : null);

                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition, usePattern: false, italicize: false, endChar: null);

                // The colon is always written inside this block. It is followed by the publisher,
                // or by " s.n." plus a comma when a year follows.
                sb.Append(" :");
                if (!publisherEmpty)
                {
                    this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition, usePattern: false, italicize: false,
                        endChar: yearEmpty ? '.' : ',');
                }
                else
                {
                    sb.Append(" s.n.");
                    if (!yearEmpty)
                    {
                        sb.Append(",");
                    }
                }
                // The date sits inside the block, so InsertMonthDateYear runs only when a city or
                // publisher exists.
                this.InsertMonthDateYear(source, sb);
            }

            // Volume, issue and pages each end with a comma while a later one of them is set. For
            // example, Volume "2", Issue empty and Pages "5" give " Vol. 2, p. 5.".
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition, usePattern: true, italicize: false,
                endChar: issueEmpty && pagesEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.IssuePropertyDefinition, usePattern: false, italicize: false,
                endChar: pagesEmpty ? '.' : ',');
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition, usePattern: true, italicize: false);
            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition, usePattern: false, italicize: false);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition, usePattern: false, italicize: false);

            paragraph.Children.Add(new Span(sb.ToString()));
            return paragraph;
        }


        /// <summary>
        /// Writes the theater, place and production company segment for performances. The parts
        /// are: theater with a comma, city or "s.l.", state, country, " :", then the production
        /// company or " s.n.".
        /// </summary>
        private void InsertTheaterCiyStateCountryProductionCompany(BibliographicSource source, Paragraph paragraph, StringBuilder sb)
        {
            bool theaterEmpty = string.IsNullOrEmpty(source.Theater);
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool stateProvinceEmpty = string.IsNullOrEmpty(source.StateProvince);
            bool countryRegionEmpty = string.IsNullOrEmpty(source.CountryRegion);
            bool productionCompanyEmpty = string.IsNullOrEmpty(source.ProductionCompany);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);

            // Returns early only when theater, city and production company are all empty. A state
            // or country alone is never printed.
            if (theaterEmpty && cityEmpty && productionCompanyEmpty)
            {
                return;
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.TheaterPropertyDefinition, usePattern: false, italicize: false, endChar: ',');

            if (!cityEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CityPropertyDefinition, usePattern: false, italicize: false, endChar: !stateProvinceEmpty || !countryRegionEmpty ? (char?)',' : null);
            }
            else
            {
                // Before "s.l.", a space is added only when a theater was printed.
                if (!theaterEmpty)
                {
                    sb.Append(" ");
                }

                sb.Append("s.l.");
                if (!stateProvinceEmpty || !countryRegionEmpty)
                {
                    sb.Append(",");
                }
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StateProvincePropertyDefinition, usePattern: false, italicize: false,
                endChar: !countryRegionEmpty ? (char?)',' : null);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition, usePattern: false, italicize: false, endChar: null);

            // The production company ends with a period when no year follows and with a comma
            // otherwise. The " s.n." fallback gets no end character.
            sb.Append(" :");
            if (!productionCompanyEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition, usePattern: false, italicize: false,
                    endChar: yearEmpty ? (char?)'.' : ',');
            }
            else
            {
                sb.Append(" s.n.");
            }
        }


        /// <summary>
        /// Writes "City : Company" for sound recordings. A missing city becomes "s.l." and a
        /// missing company becomes "s.n.". Nothing is written when both are empty. The ending is a
        /// period when dotAtEnd is set and a comma otherwise.
        /// </summary>
        private void InsertCityProductioncompany(BibliographicSource source, StringBuilder sb, Paragraph paragraph, bool dotAtEnd = false)
        {
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool productionCompanyEmpty = string.IsNullOrEmpty(source.ProductionCompany);

            if (cityEmpty && productionCompanyEmpty)
            {
                return;
            }

            if (sb.Length > 0 || paragraph.Children.Count > 0)
            {
                sb.Append(" ");
            }

            bool addedSomething = false;

            if (!cityEmpty)
            {
                sb.Append(source.City);
                addedSomething = true;
            }
            else if (!productionCompanyEmpty)
            {
                sb.Append("s.l.");
                addedSomething = true;
            }

            if (addedSomething)
            {
                sb.Append(" : ");
            }

            // addDot is cleared after "s.n.", which already ends in a dot, so a requested closing
            // period is not doubled. For example, City "C" and no company with dotAtEnd give " C :
            // s.n.", but without dotAtEnd they give " C : s.n.,".
            bool addDot = true;
            if (!productionCompanyEmpty)
            {
                sb.Append(source.ProductionCompany);
                addedSomething = true;
            }
            else if (!cityEmpty)
            {
                sb.Append("s.n.");
                addedSomething = true;
                addDot = false;
            }

            if (dotAtEnd)
            {
                if (addDot)
                {
                    sb.Append(".");
                }
            }
            else
            {
                sb.Append(",");
            }
        }

        /// <summary>
        /// Writes the institution, place, publisher and year segment used by art records:
        /// institution with a comma, city or "s.l.", state, country, " :", publisher, then the
        /// year.
        /// </summary>
        private void InsertInstitutionCityStateCountryPublisherYear(BibliographicSource source, Paragraph paragraph, StringBuilder sb)
        {
            bool institutionEmpty = string.IsNullOrEmpty(source.Institution);
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool stateProvinceEmpty = string.IsNullOrEmpty(source.StateProvince);
            bool countryRegionEmpty = string.IsNullOrEmpty(source.CountryRegion);
            bool publisherEmpty = string.IsNullOrEmpty(source.Publisher);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);

            // Returns early when institution, city and publisher are all empty. In that case the
            // year is also not printed by this helper.
            if (institutionEmpty && cityEmpty && publisherEmpty)
            {
                return;
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.InstitutionPropertyDefinition, usePattern: false, italicize: false, endChar: ',');

            if (!cityEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CityPropertyDefinition, usePattern: false, italicize: false, endChar: !stateProvinceEmpty || !countryRegionEmpty ? (char?)',' : null);
            }
            else
            {
                // Before "s.l.", a space is added only when an institution was printed.
                if (!institutionEmpty)
                {
                    sb.Append(" ");
                }

                sb.Append("s.l.");
                if (!stateProvinceEmpty || !countryRegionEmpty)
                {
                    sb.Append(",");
                }
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StateProvincePropertyDefinition, usePattern: false, italicize: false,
                endChar: !countryRegionEmpty ? (char?)',' : null);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition, usePattern: false, italicize: false, endChar: null);

            sb.Append(" :");
            if (!publisherEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition, usePattern: false, italicize: false,
                    endChar: yearEmpty ? '.' : ',');
            }
            else
            {
                // " s.n." stands in for the publisher only when there is also no year. When a year
                // exists, it follows the colon directly, e.g. "C : Y.".
                if (yearEmpty)
                {
                    sb.Append(" s.n.");
                }
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.YearPropertyDefinition, usePattern: false, italicize: false);
        }

        /// <summary>
        /// Writes the edition, place, publisher and production company segment for electronic
        /// sources, ending with characterAtEnd. It returns early when city, publisher and
        /// production company are all empty.
        /// </summary>
        private void InsertEditionCiyStateCountryPublisherProductionCompany(BibliographicSource source, Paragraph paragraph, StringBuilder sb, char characterAtEnd)
        {
            bool editionEmpty = string.IsNullOrEmpty(source.Edition);
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool stateProvinceEmpty = string.IsNullOrEmpty(source.StateProvince);
            bool countryRegionEmpty = string.IsNullOrEmpty(source.CountryRegion);
            bool publisherEmpty = string.IsNullOrEmpty(source.Publisher);
            bool productionCompanyEmpty = string.IsNullOrEmpty(source.ProductionCompany);
            if (cityEmpty && publisherEmpty && productionCompanyEmpty)
            {
                return;
            }

            // The edition is printed only together with a city, followed by a comma. When the city
            // is empty, the edition is not printed anywhere in the electronic-source record.
            if (!editionEmpty && !cityEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.EditionPropertyDefinition, usePattern: false, italicize: false, endChar: ',');
            }

            if (!cityEmpty)
            {
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CityPropertyDefinition, usePattern: false, italicize: false, endChar: !stateProvinceEmpty || !countryRegionEmpty ? (char?)',' : null);
            }
            else
            {
                sb.Append("s.l.");
                if (!stateProvinceEmpty || !countryRegionEmpty)
                {
                    sb.Append(",");
                }
            }

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.StateProvincePropertyDefinition, usePattern: false, italicize: false,
                endChar: !countryRegionEmpty ? (char?)',' : null);

            this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition, usePattern: false, italicize: false, endChar: null);

            sb.Append(" :");
            // With neither publisher nor production company, " s.n." is written. characterAtEnd is
            // appended only when it is a comma, because "s.n." already ends in a period.
            if (publisherEmpty && productionCompanyEmpty)
            {
                sb.Append(" s.n.");
                if (characterAtEnd == ',')
                {
                    sb.Append(characterAtEnd);
                }
            }
            else
            {
                // The publisher ends with a comma when a production company follows, and otherwise
                // takes characterAtEnd. Both calls skip empty values, so either one alone still
                // ends the segment correctly.
                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition, usePattern: false, italicize: false,
                    endChar: productionCompanyEmpty ? characterAtEnd : (char?)',');

                this.AddSingleProperty(source, paragraph, sb, BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition, usePattern: false, italicize: false, endChar: characterAtEnd);
            }
        }


        /// <summary>
        /// Appends " [Cited: Month Day, Year.]" when the access year is set. For example, M, D and
        /// Y give " [Cited: M D, Y.]". Without a month, only " [Cited: Y.]" is written, and the day
        /// is dropped even if it is set.
        /// </summary>
        private void InsertCitedYearAccessed(BibliographicSource source, StringBuilder sb)
        {
            bool yearAccessedEmpty = string.IsNullOrEmpty(source.YearAccessed); 
            bool monthAccessedEmpty = string.IsNullOrEmpty(source.MonthAccessed);
            bool dayAccessedEmpty = string.IsNullOrEmpty(source.DayAccessed);

            if (yearAccessedEmpty)
            {
                return;
            }

            sb.Append(" ");
            sb.Append("[Cited: ");

            if (!monthAccessedEmpty)
            {
                sb.Append(source.MonthAccessed).Append(" ");
                if (!dayAccessedEmpty)
                {
                    sb.Append(source.DayAccessed).Append(", ");
                }
            }

            sb.Append(source.YearAccessed).Append(".]");
        }

        /// <summary>
        /// Appends " Month Day, Year" plus characterAtEnd, and only when Year is set. For example,
        /// M, D, Y and ',' give " M D, Y,". The day appears only together with a month. Unlike
        /// AddSingleProperty, the leading space is written without checking the builder or
        /// paragraph.
        /// </summary>
        private void InsertMonthDateYear(BibliographicSource source, StringBuilder sb, char characterAtEnd = '.')
        {
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool monthEmpty = string.IsNullOrEmpty(source.Month);
            bool dayEmpty = string.IsNullOrEmpty(source.Day);

            if (yearEmpty)
            {
                return;
            }

            sb.Append(" ");

            if (!monthEmpty)
            {
                sb.Append(source.Month).Append(" ");
                if (!dayEmpty)
                {
                    sb.Append(source.Day).Append(", ");
                }
            }

            sb.Append(source.Year).Append(characterAtEnd);
        }

        /// <summary>
        /// Appends one property. Null or empty values add nothing at all, not even a space or end
        /// character, which is why callers compute end characters from emptiness flags beforehand.
        /// endChar defaults to '.', and null means no trailing character.
        /// </summary>
        private void AddSingleProperty(BibliographicSource source, Paragraph paragraph, StringBuilder sb, BibliographicReferencePropertyDefinition propDef, 
            bool usePattern, bool italicize, char? endChar = '.')
        {
            object tempPropertyValue = source.GetPropertyValue(propDef);
            if (tempPropertyValue == null)
            {
                return;
            }

            string propertyValue = tempPropertyValue.ToString();

            if (string.IsNullOrEmpty(propertyValue))
            {
                return;
            }

            // The separating space goes into the builder before any flush. In the italic path it
            // therefore ends up at the tail of the preceding plain span, not inside the italic
            // span.
            if (paragraph.Children.Count > 0 || sb.Length > 0)
            {
                sb.Append(" ");
            }

            if (italicize)
            {
                // Pending plain text is flushed first so the spans keep their reading order. For
                // example, pending " Brown." becomes its own plain span before the italic book
                // title span.
                if (sb.Length > 0)
                {
                    paragraph.Children.Add(new Span(sb.ToString()));
                    sb.Clear();
                }

                // Italic values never go through FieldPatterns, even when usePattern is true. The
                // end character is placed inside the italic span.
                string toAdd = propertyValue;
                if (endChar.HasValue)
                {
                   toAdd += endChar;
                }

                Span span = new Span(toAdd);
                span.FontStyle = FontStyles.Italic;
                paragraph.Children.Add(span);
            }
            else
            {
                // The label pattern is applied only when requested and found. Otherwise the bare
                // value is written.
                sb.Append(usePattern ? this.GetPropertyWithPatternIfPossible(propDef.Name, propertyValue) : propertyValue);
                if (endChar.HasValue)
                {
                    sb.Append(endChar);
                }
            }
        }


        /// <summary>
        /// Shared by all instances and filled once by the static constructor. Only the field
        /// reference is readonly; the dictionary itself is not read-only.
        /// </summary>
        private static readonly Dictionary<string, string> FieldPatterns;
        /// <summary>
        /// Formats the value through the pattern stored under the given key, or returns the value
        /// unchanged when no key matches. For example, Editor's plain key with "Jones" gives "[ed.]
        /// Jones". The value is passed as an argument rather than as part of the format string, so
        /// braces in it are printed literally.
        /// </summary>
        private string GetPropertyWithPatternIfPossible(string propertyName, string propertyValue)
        {
            string propertyWithPattern;
            if (FieldPatterns.TryGetValue(propertyName, out propertyWithPattern))
            {
                return string.Format(propertyWithPattern, propertyValue);
            }

            return propertyValue;
        }

        /// <summary>
        /// Writes the bold head: the first non-empty candidate in value-first form plus a period,
        /// then the year plus a period, as one bold span. It then optionally writes the title plus
        /// a period, either flushed as an italic span or left in the builder as plain text. For
        /// example, Author "Smith", Year "Y" and Title "T" give the bold "Smith. Y." and the italic
        /// " T.".
        /// </summary>
        private void InsertFirstYearTitle(BibliographicSource source, Paragraph paragraph, StringBuilder sb, 
            List<BibliographicReferencePropertyDefinition> firstPart, bool italicizeTitle = true, bool addTitle = true, bool useWriterPattern = false)
        {
            string firstPropertyValue = string.Empty;
            string firstPropertyName = string.Empty;
            string propertyValue;
            // Candidates are tried in list order, and the first non-empty one wins. Its Name is
            // kept so the suffixed pattern key can be built below.
            foreach (var propDef in firstPart)
            {
                propertyValue = source.GetPropertyValue(propDef) != null ? source.GetPropertyValue(propDef).ToString() : "";
                if (!string.IsNullOrEmpty(propertyValue))
                {
                    firstPropertyValue = propertyValue;
                    firstPropertyName = propDef.Name;
                    break;
                }
            }

            bool firstPropertyEmpty = string.IsNullOrEmpty(firstPropertyValue);
            bool yearEmpty = string.IsNullOrEmpty(source.Year);
            bool titleEmpty = string.IsNullOrEmpty(source.Title);

            bool addedSomething = false;
            if (!firstPropertyEmpty)
            {
                // Only Children is checked for the leading space. Callers that printed an italic
                // title first (journal, conference) have a child here, while the builder is still
                // empty at the start of every record.
                if (paragraph.Children.Count > 0)
                {
                    sb.Append(" ");
                }

                if (firstPropertyName == "Writer" && useWriterPattern)
                {
                    sb.Append(this.GetPropertyWithPatternIfPossible(firstPropertyName + "2", firstPropertyValue)).Append(".");
                }
                else
                {
                    sb.Append(this.GetPropertyWithPatternIfPossible(firstPropertyName + "1", firstPropertyValue)).Append(".");
                }
                addedSomething = true;
            }

            if (!yearEmpty)
            {
                if (addedSomething)
                {
                    sb.Append(" ");
                }

                sb.Append(source.Year).Append(".");
                addedSomething = true;
            }

            // The bold span is created only when a leading element or year was written. The
            // builder is then cleared, so the title and later fields start fresh.
            if (addedSomething)
            {
                Span firstYearSpan = new Span(sb.ToString());
                firstYearSpan.FontWeight = FontWeights.Bold;
                paragraph.Children.Add(firstYearSpan);
                sb.Clear();
            }
            // With addTitle false, italicizeTitle has no effect. Callers that want the title
            // elsewhere print it themselves.
            if (addTitle)
            {
                if (!titleEmpty)
                {
                    if (addedSomething)
                    {
                        sb.Append(" ");
                    }

                    sb.Append(source.Title).Append(".");

                    // A non-italic title stays in the builder and is merged with the following
                    // plain fields into a later span.
                    if (italicizeTitle)
                    {
                        Span titleSpan = new Span(sb.ToString());
                        titleSpan.FontStyle = FontStyles.Italic;
                        paragraph.Children.Add(titleSpan);
                        sb.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Writes "City : Publisher", using "s.l." for a missing city and "s.n." for a missing
        /// publisher. It writes nothing when both are empty, and ends with a period when dotAtEnd
        /// is set or a comma otherwise. For example, only Publisher "P" without dotAtEnd gives "
        /// s.l. : P,".
        /// </summary>
        private void InsertCityPublisher(BibliographicSource source, StringBuilder sb, Paragraph paragraph, bool dotAtEnd = false)
        {
            bool cityEmpty = string.IsNullOrEmpty(source.City);
            bool publisherEmpty = string.IsNullOrEmpty(source.Publisher);

            if (cityEmpty && publisherEmpty)
            {
                return;
            }

            if (sb.Length > 0 || paragraph.Children.Count > 0)
            {
                sb.Append(" ");
            }

            bool addedSomething = false;

            if (!cityEmpty)
            {
                sb.Append(source.City);
                addedSomething = true;
            }
            else if (!publisherEmpty)
            {
                sb.Append("s.l.");
                addedSomething = true;
            }

            if (addedSomething)
            {
                sb.Append(" : ");
            }

            bool addDot = true;
            if (!publisherEmpty)
            {
                sb.Append(source.Publisher);
                addedSomething = true;
            }
            else if (!cityEmpty)
            {
                sb.Append("s.n.");
                addedSomething = true;
                addDot = false;
            }

            // As in InsertCityProductioncompany, a requested period is skipped after "s.n." so the
            // text never ends in a doubled dot.
            if (dotAtEnd)
            {
                if (addDot)
                {
                    sb.Append(".");
                }
            }
            else
            {
                sb.Append(",");
            }
        }

        /// <summary>
        /// Writes two properties as one sentence, the first formatted through its label pattern,
        /// joined by ", " when both are set and always closed with a period. For example, Volume
        /// "3" and Comments "note" give " Vol. 3, note.". Nothing is written when both are empty.
        /// </summary>
        private void InsertFirstComaSecond(BibliographicSource source, StringBuilder sb, Paragraph paragraph, BibliographicReferencePropertyDefinition firstPropDef, BibliographicReferencePropertyDefinition secondPropDef)
        {
            string firstPropertyValue = source.GetPropertyValue(firstPropDef) != null ? source.GetPropertyValue(firstPropDef).ToString() : "";
            string secondPropertyValue = source.GetPropertyValue(secondPropDef) != null ? source.GetPropertyValue(secondPropDef).ToString() : "";
  
            bool firstPropertyEmpty = string.IsNullOrEmpty(firstPropertyValue);
            bool secondPropertyEmpty = string.IsNullOrEmpty(secondPropertyValue);
            if (firstPropertyEmpty && secondPropertyEmpty)
            {
                return;
            }

            if (paragraph.Children.Count > 0 || sb.Length > 0)
            {
                sb.Append(" ");
            }

            bool addedSomething = false;
            if (!firstPropertyEmpty)
            {
                sb.Append(this.GetPropertyWithPatternIfPossible(firstPropDef.Name, firstPropertyValue));
                addedSomething = true;
            }

            if (addedSomething && !secondPropertyEmpty)
            {
                sb.Append(", ");
            }

            if (!secondPropertyEmpty)
            {
                // The second value is also passed through FieldPatterns, so it gets a label if its
                // property name has a plain-key entry.
                sb.Append(this.GetPropertyWithPatternIfPossible(secondPropDef.Name, secondPropertyValue));
            }

            sb.Append(".");
        }

       #endregion
    }
}
