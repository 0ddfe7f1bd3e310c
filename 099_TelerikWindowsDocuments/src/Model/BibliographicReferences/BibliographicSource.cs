using System.Collections.Generic;

namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    /// <summary>
    /// A source that citations and the bibliography refer to: its tag (by which citations name it), its
    /// type, and its properties (author, title, year, city, publisher...), each kept as a text value.
    /// </summary>
    public class BibliographicSource
    {
        private readonly Dictionary<BibliographicReferencePropertyDefinition, BibliographicReferenceProperty> properties = new Dictionary<BibliographicReferencePropertyDefinition, BibliographicReferenceProperty>();

        private readonly BibliographicReferenceProperty<string> abbreviatedCaseNumber;
        private readonly BibliographicReferenceProperty<string> albumTitle;
        private readonly BibliographicReferenceProperty<string> artist;
        private readonly BibliographicReferenceProperty<string> author;
        private readonly BibliographicReferenceProperty<string> bookAuthor;
        private readonly BibliographicReferenceProperty<string> bookTitle;
        private readonly BibliographicReferenceProperty<string> broadcastTitle;
        private readonly BibliographicReferenceProperty<string> broadcaster;
        private readonly BibliographicReferenceProperty<string> caseNumber;
        private readonly BibliographicReferenceProperty<string> chapterNumber;
        private readonly BibliographicReferenceProperty<string> city;
        private readonly BibliographicReferenceProperty<string> comments;
        private readonly BibliographicReferenceProperty<string> compiler;
        private readonly BibliographicReferenceProperty<string> composer;
        private readonly BibliographicReferenceProperty<string> conductor;
        private readonly BibliographicReferenceProperty<string> conferencePublicationName;
        private readonly BibliographicReferenceProperty<string> counsel;
        private readonly BibliographicReferenceProperty<string> countryRegion;
        private readonly BibliographicReferenceProperty<string> court;
        private readonly BibliographicReferenceProperty<string> dayAccessed;
        private readonly BibliographicReferenceProperty<string> day;
        private readonly BibliographicReferenceProperty<string> department;
        private readonly BibliographicReferenceProperty<string> director;
        private readonly BibliographicReferenceProperty<string> distributor;
        private readonly BibliographicReferenceProperty<string> edition;
        private readonly BibliographicReferenceProperty<string> editor;
        private readonly BibliographicReferenceProperty<string> institution;
        private readonly BibliographicReferenceProperty<string> interviewee;
        private readonly BibliographicReferenceProperty<string> interviewer;
        private readonly BibliographicReferenceProperty<string> inventor;
        private readonly BibliographicReferenceProperty<string> issue;
        private readonly BibliographicReferenceProperty<string> journalName;
        private readonly BibliographicReferenceProperty<string> medium;
        private readonly BibliographicReferenceProperty<string> monthAccessed;
        private readonly BibliographicReferenceProperty<string> month;
        private readonly BibliographicReferenceProperty<string> nameOfWebSite;
        private readonly BibliographicReferenceProperty<string> pages;
        private readonly BibliographicReferenceProperty<string> patentNumber;
        private readonly BibliographicReferenceProperty<string> performer;
        private readonly BibliographicReferenceProperty<string> periodicalTitle;
        private readonly BibliographicReferenceProperty<string> producerName;
        private readonly BibliographicReferenceProperty<string> productionCompany;
        private readonly BibliographicReferenceProperty<string> publicationTitle;
        private readonly BibliographicReferenceProperty<string> publisher;
        private readonly BibliographicReferenceProperty<string> reportType;
        private readonly BibliographicReferenceProperty<string> reporter;
        private readonly BibliographicReferenceProperty<string> shortTitle;
        private readonly BibliographicReferenceProperty<string> standardNumber;
        private readonly BibliographicReferenceProperty<string> stateProvince;
        private readonly BibliographicReferenceProperty<string> station;
        private readonly BibliographicReferenceProperty<string> theater;
        private readonly BibliographicReferenceProperty<string> title;
        private readonly BibliographicReferenceProperty<string> translator;
        private readonly BibliographicReferenceProperty<string> type;
        private readonly BibliographicReferenceProperty<string> url;
        private readonly BibliographicReferenceProperty<string> version;
        private readonly BibliographicReferenceProperty<string> volume;
        private readonly BibliographicReferenceProperty<string> writer;
        private readonly BibliographicReferenceProperty<string> yearAccessed;
        private readonly BibliographicReferenceProperty<string> year;

        public BibliographicSource()
        {
            this.abbreviatedCaseNumber = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.AbbreviatedCaseNumberPropertyDefinition);
            this.albumTitle = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.AlbumTitlePropertyDefinition);
            this.artist = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ArtistPropertyDefinition);
            this.author = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.AuthorPropertyDefinition);
            this.bookAuthor = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.BookAuthorPropertyDefinition);
            this.bookTitle = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.BookTitlePropertyDefinition);
            this.broadcastTitle = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.BroadcastTitlePropertyDefinition);
            this.broadcaster = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.BroadcasterPropertyDefinition);
            this.caseNumber = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CaseNumberPropertyDefinition);
            this.chapterNumber = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ChapterNumberPropertyDefinition);
            this.city = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CityPropertyDefinition);
            this.comments = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CommentsPropertyDefinition);
            this.compiler = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CompilerPropertyDefinition);
            this.composer = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ComposerPropertyDefinition);
            this.conductor = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ConductorPropertyDefinition);
            this.conferencePublicationName = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ConferencePublicationNamePropertyDefinition);
            this.counsel = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CounselPropertyDefinition);
            this.countryRegion = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CountryRegionPropertyDefinition);
            this.court = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.CourtPropertyDefinition);
            this.dayAccessed = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.DayAccessedPropertyDefinition);
            this.day = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.DayPropertyDefinition);
            this.department = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.DepartmentPropertyDefinition);
            this.director = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.DirectorPropertyDefinition);
            this.distributor = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.DistributorPropertyDefinition);
            this.edition = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.EditionPropertyDefinition);
            this.editor = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.EditorPropertyDefinition);
            this.institution = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.InstitutionPropertyDefinition);
            this.interviewee = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.IntervieweePropertyDefinition);
            this.interviewer = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.InterviewerPropertyDefinition);
            this.inventor = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.InventorPropertyDefinition);
            this.issue = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.IssuePropertyDefinition);
            this.journalName = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.JournalNamePropertyDefinition);
            this.medium = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.MediumPropertyDefinition);
            this.monthAccessed = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.MonthAccessedPropertyDefinition);
            this.month = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.MonthPropertyDefinition);
            this.nameOfWebSite = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.NameOfWebSitePropertyDefinition);
            this.pages = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.PagesPropertyDefinition);
            this.patentNumber = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.PatentNumberPropertyDefinition);
            this.performer = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.PerformerPropertyDefinition);
            this.periodicalTitle = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.PeriodicalTitlePropertyDefinition);
            this.producerName = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ProducerNamePropertyDefinition);
            this.productionCompany = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ProductionCompanyPropertyDefinition);
            this.publicationTitle = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.PublicationTitlePropertyDefinition);
            this.publisher = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.PublisherPropertyDefinition);
            this.reportType = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ReportTypePropertyDefinition);
            this.reporter = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ReporterPropertyDefinition);
            this.shortTitle = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.ShortTitlePropertyDefinition);
            this.standardNumber = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.StandardNumberPropertyDefinition);
            this.stateProvince = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.StateProvincePropertyDefinition);
            this.station = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.StationPropertyDefinition);
            this.theater = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.TheaterPropertyDefinition);
            this.title = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.TitlePropertyDefinition);
            this.translator = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.TranslatorPropertyDefinition);
            this.type = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.TypePropertyDefinition);
            this.url = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.URLPropertyDefinition);
            this.version = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.VersionPropertyDefinition);
            this.volume = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.VolumePropertyDefinition);
            this.writer = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.WriterPropertyDefinition);
            this.yearAccessed = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.YearAccessedPropertyDefinition);
            this.year = new BibliographicReferenceProperty<string>(this, BibliographicReferencePropertyDefinitions.YearPropertyDefinition);
        }

        /// <summary>
        /// A copy of the source, with its tag, type and property values.
        /// </summary>
        public BibliographicSource(BibliographicSource source)
            : this()
        {
            this.TagName = source.TagName;
            this.SourceType = source.SourceType;
            foreach (KeyValuePair<BibliographicReferencePropertyDefinition, BibliographicReferenceProperty> pair in source.properties)
            {
                this.properties[pair.Key].SetValue(pair.Value.GetValueAsObject());
            }
        }
        public string TagName { get; set; }

        public BibliographicSourceType SourceType { get; set; }
        public string AbbreviatedCaseNumber { get { return this.abbreviatedCaseNumber.Value; } set { this.abbreviatedCaseNumber.SetValue(value); } }
        public string AlbumTitle { get { return this.albumTitle.Value; } set { this.albumTitle.SetValue(value); } }
        public string Artist { get { return this.artist.Value; } set { this.artist.SetValue(value); } }
        public string Author { get { return this.author.Value; } set { this.author.SetValue(value); } }
        public string BookAuthor { get { return this.bookAuthor.Value; } set { this.bookAuthor.SetValue(value); } }
        public string BookTitle { get { return this.bookTitle.Value; } set { this.bookTitle.SetValue(value); } }
        public string BroadcastTitle { get { return this.broadcastTitle.Value; } set { this.broadcastTitle.SetValue(value); } }
        public string Broadcaster { get { return this.broadcaster.Value; } set { this.broadcaster.SetValue(value); } }
        public string CaseNumber { get { return this.caseNumber.Value; } set { this.caseNumber.SetValue(value); } }
        public string ChapterNumber { get { return this.chapterNumber.Value; } set { this.chapterNumber.SetValue(value); } }
        public string City { get { return this.city.Value; } set { this.city.SetValue(value); } }
        public string Comments { get { return this.comments.Value; } set { this.comments.SetValue(value); } }
        public string Compiler { get { return this.compiler.Value; } set { this.compiler.SetValue(value); } }
        public string Composer { get { return this.composer.Value; } set { this.composer.SetValue(value); } }
        public string Conductor { get { return this.conductor.Value; } set { this.conductor.SetValue(value); } }
        public string ConferencePublicationName { get { return this.conferencePublicationName.Value; } set { this.conferencePublicationName.SetValue(value); } }
        public string Counsel { get { return this.counsel.Value; } set { this.counsel.SetValue(value); } }
        public string CountryRegion { get { return this.countryRegion.Value; } set { this.countryRegion.SetValue(value); } }
        public string Court { get { return this.court.Value; } set { this.court.SetValue(value); } }
        public string DayAccessed { get { return this.dayAccessed.Value; } set { this.dayAccessed.SetValue(value); } }
        public string Day { get { return this.day.Value; } set { this.day.SetValue(value); } }
        public string Department { get { return this.department.Value; } set { this.department.SetValue(value); } }
        public string Director { get { return this.director.Value; } set { this.director.SetValue(value); } }
        public string Distributor { get { return this.distributor.Value; } set { this.distributor.SetValue(value); } }
        public string Edition { get { return this.edition.Value; } set { this.edition.SetValue(value); } }
        public string Editor { get { return this.editor.Value; } set { this.editor.SetValue(value); } }
        public string Institution { get { return this.institution.Value; } set { this.institution.SetValue(value); } }
        public string Interviewee { get { return this.interviewee.Value; } set { this.interviewee.SetValue(value); } }
        public string Interviewer { get { return this.interviewer.Value; } set { this.interviewer.SetValue(value); } }
        public string Inventor { get { return this.inventor.Value; } set { this.inventor.SetValue(value); } }
        public string Issue { get { return this.issue.Value; } set { this.issue.SetValue(value); } }
        public string JournalName { get { return this.journalName.Value; } set { this.journalName.SetValue(value); } }
        public string Medium { get { return this.medium.Value; } set { this.medium.SetValue(value); } }
        public string MonthAccessed { get { return this.monthAccessed.Value; } set { this.monthAccessed.SetValue(value); } }
        public string Month { get { return this.month.Value; } set { this.month.SetValue(value); } }
        public string NameOfWebSite { get { return this.nameOfWebSite.Value; } set { this.nameOfWebSite.SetValue(value); } }
        public string Pages { get { return this.pages.Value; } set { this.pages.SetValue(value); } }
        public string PatentNumber { get { return this.patentNumber.Value; } set { this.patentNumber.SetValue(value); } }
        public string Performer { get { return this.performer.Value; } set { this.performer.SetValue(value); } }
        public string PeriodicalTitle { get { return this.periodicalTitle.Value; } set { this.periodicalTitle.SetValue(value); } }
        public string ProducerName { get { return this.producerName.Value; } set { this.producerName.SetValue(value); } }
        public string ProductionCompany { get { return this.productionCompany.Value; } set { this.productionCompany.SetValue(value); } }
        public string PublicationTitle { get { return this.publicationTitle.Value; } set { this.publicationTitle.SetValue(value); } }
        public string Publisher { get { return this.publisher.Value; } set { this.publisher.SetValue(value); } }
        public string ReportType { get { return this.reportType.Value; } set { this.reportType.SetValue(value); } }
        public string Reporter { get { return this.reporter.Value; } set { this.reporter.SetValue(value); } }
        public string ShortTitle { get { return this.shortTitle.Value; } set { this.shortTitle.SetValue(value); } }
        public string StandardNumber { get { return this.standardNumber.Value; } set { this.standardNumber.SetValue(value); } }
        public string StateProvince { get { return this.stateProvince.Value; } set { this.stateProvince.SetValue(value); } }
        public string Station { get { return this.station.Value; } set { this.station.SetValue(value); } }
        public string Theater { get { return this.theater.Value; } set { this.theater.SetValue(value); } }
        public string Title { get { return this.title.Value; } set { this.title.SetValue(value); } }
        public string Translator { get { return this.translator.Value; } set { this.translator.SetValue(value); } }
        public string Type { get { return this.type.Value; } set { this.type.SetValue(value); } }
        public string URL { get { return this.url.Value; } set { this.url.SetValue(value); } }
        public string Version { get { return this.version.Value; } set { this.version.SetValue(value); } }
        public string Volume { get { return this.volume.Value; } set { this.volume.SetValue(value); } }
        public string Writer { get { return this.writer.Value; } set { this.writer.SetValue(value); } }
        public string YearAccessed { get { return this.yearAccessed.Value; } set { this.yearAccessed.SetValue(value); } }
        public string Year { get { return this.year.Value; } set { this.year.SetValue(value); } }

        /// <summary>
        /// The value of the property, or null when the source has no such property.
        /// </summary>
        public object GetPropertyValue(BibliographicReferencePropertyDefinition propertyDefinition)
        {
            BibliographicReferenceProperty property;
            return this.properties.TryGetValue(propertyDefinition, out property) ? property.GetValueAsObject() : null;
        }

        internal void RegisterProperty(BibliographicReferenceProperty property)
        {
            this.properties[property.PropertyDefinition] = property;
        }
    }
}
