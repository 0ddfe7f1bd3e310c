using System;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    /// <summary>
    /// A bibliography style: how a source of each type is cited in the text and written in the
    /// bibliography, and which properties each type of source asks for.
    /// </summary>
    public abstract class BibliographicReferenceStyleBase
    {
        protected BibliographicReferenceStyleBase()
        {
            this.RequiredFields = new Dictionary<BibliographicSourceType, List<BibliographicReferencePropertyDefinition>>();
            foreach (BibliographicSourceType sourceType in Enum.GetValues(typeof(BibliographicSourceType)))
            {
                this.RequiredFields[sourceType] = new List<BibliographicReferencePropertyDefinition>();
            }
        }

        /// <summary>
        /// The identifier of the style, by which a document names the style it uses.
        /// </summary>
        public abstract string Key { get; }

        public abstract string Name { get; }

        /// <summary>
        /// The properties asked for by each type of source, in the order they are shown.
        /// </summary>
        public Dictionary<BibliographicSourceType, List<BibliographicReferencePropertyDefinition>> RequiredFields { get; private set; }

        /// <summary>
        /// The in-text citation of the source, as its type is cited in this style.
        /// </summary>
        internal string GetCitation(BibliographicSource source)
        {
            switch (source.SourceType)
            {
                case BibliographicSourceType.Book:
                    return this.GetBookCitation(source);
                case BibliographicSourceType.BookSection:
                    return this.GetBookSectionCitation(source);
                case BibliographicSourceType.JournalArticle:
                    return this.GetJournalArticleCitation(source);
                case BibliographicSourceType.ArticleInAPeriodical:
                    return this.GetArticleInAPeriodicalCitation(source);
                case BibliographicSourceType.ConferenceProceedings:
                    return this.GetConferenceProceedingsCitation(source);
                case BibliographicSourceType.Report:
                    return this.GetReportCitation(source);
                case BibliographicSourceType.InternetSite:
                    return this.GetWebSiteCitation(source);
                case BibliographicSourceType.DocumentFromInternetSite:
                    return this.GetDocumentFromWebSiteCitation(source);
                case BibliographicSourceType.ElectronicSource:
                    return this.GetElectronicSourceCitation(source);
                case BibliographicSourceType.Art:
                    return this.GetArtCitation(source);
                case BibliographicSourceType.SoundRecording:
                    return this.GetSoundRecordingCitation(source);
                case BibliographicSourceType.Performance:
                    return this.GetPerformanceCitation(source);
                case BibliographicSourceType.Film:
                    return this.GetFilmCitation(source);
                case BibliographicSourceType.Interview:
                    return this.GetInterviewCitation(source);
                case BibliographicSourceType.Patent:
                    return this.GetPatentCitation(source);
                case BibliographicSourceType.Case:
                    return this.GetCaseCitation(source);
                case BibliographicSourceType.Misc:
                    return this.GetMiscellaneousCitation(source);
                default:
                    return this.GetMiscellaneousCitation(source);
            }
        }

        /// <summary>
        /// The bibliography entry of the source, as its type is written in this style.
        /// </summary>
        internal Paragraph GetBibliographyRecord(BibliographicSource source)
        {
            switch (source.SourceType)
            {
                case BibliographicSourceType.Book:
                    return this.GetBookBibliographyRecord(source);
                case BibliographicSourceType.BookSection:
                    return this.GetBookSectionBibliographyRecord(source);
                case BibliographicSourceType.JournalArticle:
                    return this.GetJournalArticleBibliographyRecord(source);
                case BibliographicSourceType.ArticleInAPeriodical:
                    return this.GetArticleInAPeriodicalBibliographyRecord(source);
                case BibliographicSourceType.ConferenceProceedings:
                    return this.GetConferenceProceedingsBibliographyRecord(source);
                case BibliographicSourceType.Report:
                    return this.GetReportBibliographyRecord(source);
                case BibliographicSourceType.InternetSite:
                    return this.GetWebSiteBibliographyRecord(source);
                case BibliographicSourceType.DocumentFromInternetSite:
                    return this.GetDocumentFromWebSiteBibliographyRecord(source);
                case BibliographicSourceType.ElectronicSource:
                    return this.GetElectronicSourceBibliographyRecord(source);
                case BibliographicSourceType.Art:
                    return this.GetArtBibliographyRecord(source);
                case BibliographicSourceType.SoundRecording:
                    return this.GetSoundRecordingBibliographyRecord(source);
                case BibliographicSourceType.Performance:
                    return this.GetPerformanceBibliographyRecord(source);
                case BibliographicSourceType.Film:
                    return this.GetFilmBibliographyRecord(source);
                case BibliographicSourceType.Interview:
                    return this.GetInterviewBibliographyRecord(source);
                case BibliographicSourceType.Patent:
                    return this.GetPatentBibliographyRecord(source);
                case BibliographicSourceType.Case:
                    return this.GetCaseBibliographyRecord(source);
                case BibliographicSourceType.Misc:
                    return this.GetMiscellaneousBibliographyRecord(source);
                default:
                    return this.GetMiscellaneousBibliographyRecord(source);
            }
        }

        protected abstract string GetBookCitation(BibliographicSource source);

        protected abstract string GetBookSectionCitation(BibliographicSource source);

        protected abstract string GetJournalArticleCitation(BibliographicSource source);

        protected abstract string GetArticleInAPeriodicalCitation(BibliographicSource source);

        protected abstract string GetConferenceProceedingsCitation(BibliographicSource source);

        protected abstract string GetReportCitation(BibliographicSource source);

        protected abstract string GetWebSiteCitation(BibliographicSource source);

        protected abstract string GetDocumentFromWebSiteCitation(BibliographicSource source);

        protected abstract string GetElectronicSourceCitation(BibliographicSource source);

        protected abstract string GetArtCitation(BibliographicSource source);

        protected abstract string GetSoundRecordingCitation(BibliographicSource source);

        protected abstract string GetPerformanceCitation(BibliographicSource source);

        protected abstract string GetFilmCitation(BibliographicSource source);

        protected abstract string GetInterviewCitation(BibliographicSource source);

        protected abstract string GetPatentCitation(BibliographicSource source);

        protected abstract string GetCaseCitation(BibliographicSource source);

        protected abstract string GetMiscellaneousCitation(BibliographicSource source);

        protected abstract Paragraph GetBookBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetBookSectionBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetJournalArticleBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetArticleInAPeriodicalBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetConferenceProceedingsBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetReportBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetWebSiteBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetDocumentFromWebSiteBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetElectronicSourceBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetArtBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetSoundRecordingBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetPerformanceBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetFilmBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetInterviewBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetPatentBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetCaseBibliographyRecord(BibliographicSource source);

        protected abstract Paragraph GetMiscellaneousBibliographyRecord(BibliographicSource source);
    }
}
