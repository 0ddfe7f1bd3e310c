namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    /// <summary>
    /// The properties a bibliographic source can have, by name (the names of the source's properties).
    /// </summary>
    public static class BibliographicReferencePropertyDefinitions
    {
        public static readonly BibliographicReferencePropertyDefinition AbbreviatedCaseNumberPropertyDefinition = new BibliographicReferencePropertyDefinition("AbbreviatedCaseNumber", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition AlbumTitlePropertyDefinition = new BibliographicReferencePropertyDefinition("AlbumTitle", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ArtistPropertyDefinition = new BibliographicReferencePropertyDefinition("Artist", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition AuthorPropertyDefinition = new BibliographicReferencePropertyDefinition("Author", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition BookAuthorPropertyDefinition = new BibliographicReferencePropertyDefinition("BookAuthor", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition BookTitlePropertyDefinition = new BibliographicReferencePropertyDefinition("BookTitle", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition BroadcastTitlePropertyDefinition = new BibliographicReferencePropertyDefinition("BroadcastTitle", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition BroadcasterPropertyDefinition = new BibliographicReferencePropertyDefinition("Broadcaster", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CaseNumberPropertyDefinition = new BibliographicReferencePropertyDefinition("CaseNumber", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ChapterNumberPropertyDefinition = new BibliographicReferencePropertyDefinition("ChapterNumber", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CityPropertyDefinition = new BibliographicReferencePropertyDefinition("City", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CommentsPropertyDefinition = new BibliographicReferencePropertyDefinition("Comments", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CompilerPropertyDefinition = new BibliographicReferencePropertyDefinition("Compiler", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ComposerPropertyDefinition = new BibliographicReferencePropertyDefinition("Composer", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ConductorPropertyDefinition = new BibliographicReferencePropertyDefinition("Conductor", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ConferencePublicationNamePropertyDefinition = new BibliographicReferencePropertyDefinition("ConferencePublicationName", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CounselPropertyDefinition = new BibliographicReferencePropertyDefinition("Counsel", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CountryRegionPropertyDefinition = new BibliographicReferencePropertyDefinition("CountryRegion", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition CourtPropertyDefinition = new BibliographicReferencePropertyDefinition("Court", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition DayAccessedPropertyDefinition = new BibliographicReferencePropertyDefinition("DayAccessed", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition DayPropertyDefinition = new BibliographicReferencePropertyDefinition("Day", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition DepartmentPropertyDefinition = new BibliographicReferencePropertyDefinition("Department", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition DirectorPropertyDefinition = new BibliographicReferencePropertyDefinition("Director", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition DistributorPropertyDefinition = new BibliographicReferencePropertyDefinition("Distributor", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition EditionPropertyDefinition = new BibliographicReferencePropertyDefinition("Edition", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition EditorPropertyDefinition = new BibliographicReferencePropertyDefinition("Editor", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition InstitutionPropertyDefinition = new BibliographicReferencePropertyDefinition("Institution", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition IntervieweePropertyDefinition = new BibliographicReferencePropertyDefinition("Interviewee", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition InterviewerPropertyDefinition = new BibliographicReferencePropertyDefinition("Interviewer", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition InventorPropertyDefinition = new BibliographicReferencePropertyDefinition("Inventor", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition IssuePropertyDefinition = new BibliographicReferencePropertyDefinition("Issue", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition JournalNamePropertyDefinition = new BibliographicReferencePropertyDefinition("JournalName", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition MediumPropertyDefinition = new BibliographicReferencePropertyDefinition("Medium", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition MonthAccessedPropertyDefinition = new BibliographicReferencePropertyDefinition("MonthAccessed", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition MonthPropertyDefinition = new BibliographicReferencePropertyDefinition("Month", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition NameOfWebSitePropertyDefinition = new BibliographicReferencePropertyDefinition("NameOfWebSite", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition PagesPropertyDefinition = new BibliographicReferencePropertyDefinition("Pages", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition PatentNumberPropertyDefinition = new BibliographicReferencePropertyDefinition("PatentNumber", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition PerformerPropertyDefinition = new BibliographicReferencePropertyDefinition("Performer", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition PeriodicalTitlePropertyDefinition = new BibliographicReferencePropertyDefinition("PeriodicalTitle", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ProducerNamePropertyDefinition = new BibliographicReferencePropertyDefinition("ProducerName", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ProductionCompanyPropertyDefinition = new BibliographicReferencePropertyDefinition("ProductionCompany", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition PublicationTitlePropertyDefinition = new BibliographicReferencePropertyDefinition("PublicationTitle", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition PublisherPropertyDefinition = new BibliographicReferencePropertyDefinition("Publisher", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ReportTypePropertyDefinition = new BibliographicReferencePropertyDefinition("ReportType", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ReporterPropertyDefinition = new BibliographicReferencePropertyDefinition("Reporter", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition ShortTitlePropertyDefinition = new BibliographicReferencePropertyDefinition("ShortTitle", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition StandardNumberPropertyDefinition = new BibliographicReferencePropertyDefinition("StandardNumber", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition StateProvincePropertyDefinition = new BibliographicReferencePropertyDefinition("StateProvince", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition StationPropertyDefinition = new BibliographicReferencePropertyDefinition("Station", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition TheaterPropertyDefinition = new BibliographicReferencePropertyDefinition("Theater", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition TitlePropertyDefinition = new BibliographicReferencePropertyDefinition("Title", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition TranslatorPropertyDefinition = new BibliographicReferencePropertyDefinition("Translator", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition TypePropertyDefinition = new BibliographicReferencePropertyDefinition("Type", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition URLPropertyDefinition = new BibliographicReferencePropertyDefinition("URL", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition VersionPropertyDefinition = new BibliographicReferencePropertyDefinition("Version", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition VolumePropertyDefinition = new BibliographicReferencePropertyDefinition("Volume", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition WriterPropertyDefinition = new BibliographicReferencePropertyDefinition("Writer", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition YearAccessedPropertyDefinition = new BibliographicReferencePropertyDefinition("YearAccessed", string.Empty);

        public static readonly BibliographicReferencePropertyDefinition YearPropertyDefinition = new BibliographicReferencePropertyDefinition("Year", string.Empty);
    }
}
