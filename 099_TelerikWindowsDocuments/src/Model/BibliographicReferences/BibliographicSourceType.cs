namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    public enum BibliographicSourceType
    {
        Book,
        BookSection,
        JournalArticle,
        ArticleInAPeriodical,
        ConferenceProceedings,
        Report,
        InternetSite,
        DocumentFromInternetSite,
        ElectronicSource,
        Art,
        SoundRecording,
        Performance,
        Film,
        Interview,
        Patent,
        Case,
        Misc
    }
}
