/*
 * Holds the options and event hooks for HTML export. The constructor sets five defaults:
 * document-level output, Base64 images, class-based styles, style repository as CSS classes, and
 * style metadata on. It also fills a per-tag table of properties to ignore. Each public event has
 * an internal raiser that the exporter calls with a mutable args object, so handlers can change
 * what gets written. Both the obsolete dictionary property and PropertiesToIgnore return the same
 * table instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlExportSettings
    {
        /// <summary>
        /// Maps an HTML tag or tag selector to the names of properties left out for it. It is
        /// created once by the constructor and never replaced, so callers change its contents
        /// rather than the reference.
        /// </summary>
        private Dictionary<string, List<string>> propertiesToIgnore;

        public HtmlExportSettings()
        {
            // The boolean options not set here, such as ExportBoldAsStrong or
            // ExportHeadingsAsTags, start as false, and Title starts as null.
            this.DocumentExportLevel = DocumentExportLevel.Document;
            this.ImageExportMode = ImageExportMode.Base64Encoded;
            this.StylesExportMode = StylesExportMode.Classes;
            this.StyleRepositoryExportMode = StyleRepositoryExportMode.ExportStylesAsCssClasses;
            this.ExportStyleMetadata = true;
            // The table must be built here because both read-only properties return it and have no
            // setter to supply it later.
            this.InitializePropertiesToIgnore();
        }

        public string Title { get; set; }

        public DocumentExportLevel DocumentExportLevel { get; set; }

        public ImageExportMode ImageExportMode { get; set; }

        public StylesExportMode StylesExportMode { get; set; }

        public StyleRepositoryExportMode StyleRepositoryExportMode { get; set; }

        public bool ExportStyleMetadata { get; set; }

        public bool ExportFontStylesAsTags { get; set; }

        public bool ExportBoldAsStrong { get; set; }

        public bool ExportItalicAsEm { get; set; }

        public bool ExportHeadingsAsTags { get; set; }

        public bool ExportEmptyDocumentAsEmptyString { get; set; }

        /// <summary>
        /// Returns the same dictionary instance as PropertiesToIgnore, so a change made through
        /// either property shows in both.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Obsolete("Use PropertiesToIgnore instead of this property.")]
        public Dictionary<string, List<string>> ForbiddentPropertiesForExportCollection
        {
            get
            {
                return this.propertiesToIgnore;
            }
        }

        /// <summary>
        /// Has no setter. To exclude a property, add its name to the list under an existing key,
        /// such as PropertiesToIgnore["span"].Add(name). Indexing a tag missing from the table
        /// throws KeyNotFoundException, so a new tag needs Add first.
        /// </summary>
        public Dictionary<string, List<string>> PropertiesToIgnore
        {
            get
            {
                return this.propertiesToIgnore;
            }
        }

        public bool ExportLocalOrStyleValueSource { get; set; }

        public SpanExportMode SpanExportMode { get; set; }

        public event EventHandler<ImageExportingEventArgs> ImageExporting;

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise every subscriber gets the same args
        /// instance, in subscription order, so a later handler sees an earlier one's edits to Src,
        /// Alt or Title.
        /// </summary>
        internal void OnImageExporting(ImageExportingEventArgs e)
        {
            if (this.ImageExporting != null)
            {
                this.ImageExporting(this, e);
            }
        }

        public event EventHandler<InlineUIContainerExportingEventArgs> InlineUIContainerExporting;

        internal void OnInlineUIContainerExporting(InlineUIContainerExportingEventArgs e)
        {
            if (this.InlineUIContainerExporting != null)
            {
                this.InlineUIContainerExporting(this, e);
            }
        }

        public event EventHandler<FloatingUIContainerExportingEventArgs> FloatingUIContainerExporting;

        internal void OnFloatingUIContainerExporting(FloatingUIContainerExportingEventArgs e)
        {
            if (this.FloatingUIContainerExporting != null)
            {
                this.FloatingUIContainerExporting(this, e);
            }
        }

        public event EventHandler<CssClassExportingEventArgs> CssClassExporting;

        internal void OnCssClassExporting(CssClassExportingEventArgs e)
        {
            if (this.CssClassExporting != null)
            {
                this.CssClassExporting(this, e);
            }
        }

        /// <summary>
        /// Registers 22 keys, each with an empty list: html, body, p, span, table, tr, td, h1 to
        /// h6, ul, ol, li, and h1&gt;span to h6&gt;span. Lookups use the default case-sensitive
        /// string comparer, so "P" and "p" are different keys.
        /// </summary>
        private void InitializePropertiesToIgnore()
        {
            this.propertiesToIgnore = new Dictionary<string, List<string>>();
            foreach (string tag in new List<string>
            {
                "html",
                "body",
                "p",
                "span",
                "table",
                "tr",
                "td",
                "h1",
                "h2",
                "h3",
                "h4",
                "h5",
                "h6",
                "ul",
                "ol",
                "li",
                "h1>span",
                "h2>span",
                "h3>span",
                "h4>span",
                "h5>span",
                "h6>span",
            })
            {
                this.propertiesToIgnore.Add(tag, new List<string>());
            }
        }
    }
}
