/*
 * Writes a RadDocument as HTML or XHTML into a stream through an XmlWriter wrapped in an
 * HtmlWriter. Export first measures the document, then writes either a bare fragment or a full
 * html/head/body document. In both cases FillStyles first builds CSS class names and definitions
 * for style definitions and, in Preserve mode, for each paragraph, span, table, row and cell.
 * ExportStyles then writes those classes into a style element. After that, the body walk over
 * sections, lists, paragraphs, inlines and tables either looks the classes up again or builds
 * inline style attributes. The writer and the lookup dictionaries are instance state that is
 * rebuilt at the start of each export, so registration must come before any element is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Xaml;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Model.FloatingBlocks;
using System.Globalization;
using Telerik.Windows.Documents.Imaging;
using Telerik.Windows.Documents.Layout;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Lists;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;

namespace Telerik.Windows.Documents.FormatProviders.Html.Export
{
    class HtmlDocumentExporter
	{
        /// <summary>
        /// Document being exported; set by each Export call and read by the style and list helpers,
        /// which reach its ListManager, StyleRepository and default Style.
        /// </summary>
        private RadDocument document;
        /// <summary>
        /// Current HtmlWriter; replaced for every export, and every Start/End tag call in this
        /// class goes through it, so open and close calls must stay balanced.
        /// </summary>
        private HtmlWriter writer;
        /// <summary>
        /// Maps each final CSS class name to its definition text; ExportStyles writes one ".name {
        /// definition }" rule per entry in the style element.
        /// </summary>
        private Dictionary<string, string> CssClasses;
        /// <summary>
        /// Class name given to a paragraph, span, table, row or cell during FillStyles; filled only
        /// in Preserve mode and read back when the element is written.
        /// </summary>
        private Dictionary<DocumentElement, string> DocumentElementClasses;
        /// <summary>
        /// Class for the li element of a list paragraph whose bullet formatting differs from its
        /// paragraph; its presence makes ExportBlockContainer wrap the paragraph in its own p tag
        /// inside the li.
        /// </summary>
        private Dictionary<Paragraph, string> ListItemBulletStyleClasses;
        /// <summary>
        /// Maps a generated hash-based class name to the name chosen by the CssClassExporting
        /// handler, so identical definitions register and raise the event only once.
        /// </summary>
        private Dictionary<string, string> DocumentElementClassesRenamed;
        /// <summary>
        /// Class name registered for each repository StyleDefinition, used to build the class list
        /// of elements that use that style or its BasedOn chain.
        /// </summary>
        private Dictionary<StyleDefinition, string> StyleDefinitionClasses;
        /// <summary>
        /// Hyperlink or bookmark whose a tag is currently open; it persists across paragraphs so
        /// the range can be closed at each paragraph end and reopened at the next one.
        /// </summary>
        private AnnotationRangeStart currentlyOpenedAnnotation;

        public HtmlWriter Writer
        {
            get { return this.writer; }
        }

        public HtmlExportSettings Settings
        {
            get;
            private set;
        }

        /// <summary>
        /// Matches "Heading" followed by a digit from 1 to 6 anywhere in a style name; such
        /// paragraphs are written as h1 to h6 instead of p.
        /// </summary>
        Regex headingStyleNameRegex = new Regex("Heading[1-6]");

		public HtmlDocumentExporter(HtmlExportSettings settings)
		{
			this.Settings = settings;
		}

		/// <summary>
		/// Entry point: with ExportEmptyDocumentAsEmptyString set and an empty document, nothing at
		/// all is written to the stream. Any DocumentExportLevel other than Fragment or Document
		/// throws NotImplementedException.
		/// </summary>
		public void Export(RadDocument document, Stream output)
		{
			if (this.Settings.ExportEmptyDocumentAsEmptyString && document.IsEmpty)
			{
				return;
			}

			// Layout must exist before writing, because span text, tabs and line breaks are read
			// from the layout boxes in ExportSpanContent and GetTheTabContent.
			document.EnsureDocumentMeasuredAndArranged();

            switch (this.Settings.DocumentExportLevel)
            {
                case DocumentExportLevel.Fragment:
                    this.ExportFragmentInternal(document, output);
                    break;

                case DocumentExportLevel.Document:
                    this.ExportDocumentInternal(document, output);
                    break;

                default:
                    throw new NotImplementedException();
            }
		}

        /// <summary>
        /// Writes the style element, if one is needed, followed directly by the section content,
        /// with no html, head or body wrapper.
        /// </summary>
        private void ExportFragmentInternal(RadDocument document, Stream output)
        {
            this.InitializeExport();

            this.document = document;

            XmlWriterSettings settings = CreateDefaultXmlWriterSettings();
            // Fragment conformance lets the XmlWriter accept several top-level elements, such as a
            // style element followed by many p elements.
            settings.ConformanceLevel = ConformanceLevel.Fragment;

            using (XmlWriter xmlWriter = XmlWriter.Create(output, settings))
            {
                this.writer = new HtmlWriter(xmlWriter);

                this.FillStyles();
                this.ExportStyles();

                this.ExportBodyContent();

                // Flushing inside the using block pushes the buffered output to the stream before
                // the XmlWriter is disposed.
                xmlWriter.Flush();
            }
        }

        /// <summary>
        /// Writes a complete XHTML document: an html element in the XHTML namespace containing a
        /// head with meta, title and styles, then a body with the sections.
        /// </summary>
        private void ExportDocumentInternal(RadDocument document, Stream output)
        {
            this.InitializeExport();

			this.document = document;

			XmlWriterSettings settings = CreateDefaultXmlWriterSettings();
			settings.ConformanceLevel = ConformanceLevel.Document;

			using (XmlWriter xmlWriter = XmlWriter.Create(output, settings))
			{
				this.writer = new HtmlWriter(xmlWriter);

				this.writer.WriteStartDocument();

				// FillStyles must run before ExportHead, because the style element written in the
				// head is built from the CssClasses it fills.
				this.FillStyles();

				this.writer.StartTag("html", "http://www.w3.org/1999/xhtml");

				// The finally block writes the closing html tag even when the head or body export
				// throws; the exception still propagates after that.
				try
				{
					this.ExportHead();
                    this.ExportBody();
				}
				finally
				{
					this.writer.EndTag();
				}

                xmlWriter.Flush();
			}
        }

        /// <summary>
        /// Fresh dictionaries for every export, so class names and element mappings from an earlier
        /// document on the same exporter do not leak into the next one.
        /// </summary>
        private void InitializeExport()
        {
            this.CssClasses = new Dictionary<string, string>();
			this.DocumentElementClasses = new Dictionary<DocumentElement, string>();
            this.ListItemBulletStyleClasses = new Dictionary<Paragraph, string>();
			this.StyleDefinitionClasses = new Dictionary<StyleDefinition, string>();
			this.DocumentElementClassesRenamed = new Dictionary<string, string>();
        }

        /// <summary>
        /// No indentation and no newline normalization, so whitespace in span text reaches the
        /// output unchanged; the XML declaration is omitted, and CheckCharacters makes the
        /// XmlWriter throw on characters that are invalid in XML.
        /// </summary>
        private XmlWriterSettings CreateDefaultXmlWriterSettings()
        {
            return new XmlWriterSettings()
            {
                CheckCharacters = true,
                Encoding = Encoding.UTF8,
                Indent = false,
                NamespaceHandling = NamespaceHandling.OmitDuplicates,
                NewLineHandling = NewLineHandling.None,
                NewLineOnAttributes = false,
                OmitXmlDeclaration = true
            };
        }

		/// <summary>
		/// Head content: a UTF-8 content-type meta tag, a title taken from Settings.Title or
		/// "Untitled" when it is null, then the style element.
		/// </summary>
		private void ExportHead()
		{
			this.writer.StartTag("head");

			try
			{
				this.writer.StartTag("meta");
				this.writer.AddAttribute("http-equiv", "Content-Type");
				this.writer.AddAttribute("content", "text/html; charset=utf-8");
				this.writer.EndTag();

				this.writer.StartTag("title");
				this.writer.WriteValue(this.Settings.Title != null ? this.Settings.Title : "Untitled");
				// The title is closed with EndTagNoSelfClose so that an empty title still gets an
				// explicit closing tag.
				this.writer.EndTagNoSelfClose();

				this.ExportStyles();
			}
			finally
			{
				this.writer.EndTag();
			}
		}

        private void ExportBody()
        {
            this.writer.StartTag("body");

            try
            {
                this.ExportBodyContent();
            }
            finally
            {
                this.writer.EndTag();
            }
        }

        /// <summary>
        /// Each section is treated as a block container; no element is written for the section
        /// itself, so its blocks follow one another directly in the body or fragment.
        /// </summary>
        private void ExportBodyContent()
        {
            foreach (Section section in this.document.Sections)
            {
                this.ExportBlockContainer(section);
            }
        }

        /// <summary>
        /// Opens or closes nested list tags so that exactly targetLevel+1 levels are open, where -1
        /// means none. For example, with currentLevel -1 and targetLevel 1 it opens a list tag for
        /// level 0 and one for level 1; with currentLevel 2 and targetLevel 0 it closes two tags.
        /// </summary>
        private void MatchListLevelWithTags(DocumentList documentList, Paragraph paragraph, int currentLevel, int targetLevel)
        {
            if (currentLevel < targetLevel)
            {
                // The index of this paragraph on every level of the list, used as the start value
                // of each newly opened ol so that numbering continues from the document's own
                // count.
                int[] documentIndexes = documentList.GetListItemIndexOnAllLevels(paragraph);
                while (currentLevel < targetLevel)
                {
                    currentLevel++;
                    var level = documentList.ActualStyle.Levels[currentLevel];

                    // Numbering format decides the tag; only an ol tag gets a start attribute, and
                    // every opened level gets a list-style-type unless that property is forbidden
                    // by the settings.
                    var ol = HtmlHelper.ListNumberingFormatToTag(level.NumberingFormat);
                    writer.StartTag(ol);
                    if (ol == "ol" && !HtmlHelper.IsPropertyForbiddenForExport(this.Settings, ol, "start"))
                    {
                        writer.AddAttribute("start", documentIndexes[currentLevel].ToString());
                    }

                    if(!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, ol, "list-style-type"))
                    {
                        writer.AddAttribute("style", "list-style-type:" + HtmlHelper.ListNumberingFormatToString(level.NumberingFormat));
                    }
                }
            }

            // Closing needs no list data, so this loop also runs when stopListAction passes -1 to
            // close every open level.
            while (currentLevel > targetLevel)
            {
                this.writer.EndTag();
                currentLevel--;
            }
        }

        /// <summary>
        /// Writes the blocks of a section or table cell in order. Consecutive list paragraphs share
        /// open ol/ul tags tracked in the local currentDocumentList and currentListLevel. Any
        /// non-list block, a switch to another list, or the end of the container closes all open
        /// levels.
        /// </summary>
        private void ExportBlockContainer(IBlockContainer blockContainer)
        {
            DocumentList currentDocumentList = null;
            int currentListLevel = -1;
            Paragraph paragraph = null;

            // Closes every open list level down to -1 and forgets the current list; the paragraph
            // passed along is only used when levels are opened, so a stale value does no harm
            // here.
            Action stopListAction = () =>
            {
                if (currentDocumentList != null)
                {
                    this.MatchListLevelWithTags(currentDocumentList, paragraph, currentListLevel, -1);

                    currentDocumentList = null;
                    currentListLevel = -1;
                }
            };

            foreach (Block block in blockContainer.Blocks)
            {
                if (block is Paragraph)
                {
                        paragraph = (Paragraph)block;
                        if (paragraph.IsInList)
                        {
                            // A paragraph from a different list closes the previous list
                            // completely before its own levels are opened, instead of nesting
                            // inside it.
                            if(paragraph.ListId != -1 && this.GetDocumentListForParagraph(paragraph) != currentDocumentList)
                            {
                                // Different list
                                stopListAction();
                            }

                            currentDocumentList = this.GetDocumentListForParagraph(paragraph);

                            this.MatchListLevelWithTags(currentDocumentList, paragraph, currentListLevel, paragraph.ListLevel);
                            currentListLevel = paragraph.ListLevel;

                            // Each list paragraph gets an li; the value attribute repeats the
                            // item's index in its list, so numbering survives even if tags are
                            // split or filtered.
                            this.writer.StartTag("li");

                            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "li", "value"))
                            {
                                writer.AddAttribute("value", this.GetDocumentListForParagraph(paragraph).GetListItemIndex(paragraph).ToString());
                            }

                            // This key exists only in Preserve mode, when RegisterStyle found that
                            // the bullet style differs from the paragraph. The li then carries the
                            // bullet class and the paragraph keeps its own p tag. Otherwise the
                            // paragraph styles go on the li and its content is written straight
                            // into it, unless it is a heading.
                            if (this.ListItemBulletStyleClasses.ContainsKey(paragraph))
                            {
                                this.AddStyleForBullet(paragraph);
                                this.ExportParagraph(paragraph, true);
                            }
                            else
                            {
                                this.AddStyleForParagraph(paragraph);
                                this.ExportParagraph(paragraph, false);
                            }

                            this.writer.EndTag();
                        }
                        else
                        {
                            stopListAction();
                            this.ExportParagraph(paragraph, true);
                        }
                }
                else
                {
                    // Tables break any running list; a table without fixed structure is written by
                    // ExportTable, and one with fixed structure is handed to CodeBlockExporter
                    // with this exporter.
                    stopListAction();

                    Table blockTable = block as Table;

                    if(blockTable != null)
                    {
                        if(blockTable.HasFixedStructure)
                        {
                            new CodeBlockExporter(this).Export(blockTable);
                        }
                        else
                        {
                            this.ExportTable((Table)block);
                        }
                    }
                    else
                    {
                        // Only paragraphs and tables are accepted as blocks; any other block type
                        // aborts the export with NotSupportedException.
                        throw new NotSupportedException();
                    }
                }
            }

            stopListAction();
        }

        /// <summary>
        /// Resolves the paragraph's list through its root document's ListManager; a ListId of -1
        /// gives null.
        /// </summary>
        private DocumentList GetDocumentListForParagraph(Paragraph p)
        {
            RadDocument doc = p.GetRootDocument();
            if (p != null && p.ListId != -1)
            {
                return doc.ListManager.GetDocumentListById(p.ListId);
            }

            return null;
        }

        /// <summary>
        /// Writes the li bullet class or, in Inline mode, the inline bullet span style as an
        /// attribute on the tag opened last.
        /// </summary>
        internal void AddStyleForBullet(Paragraph paragraph)
        {
            ExportStyle exportStyle = this.GetBulletExportClassStyling(paragraph);

            this.WriteExportStyle(exportStyle);
        }

        /// <summary>
        /// The class attribute and the style attribute are written by separate calls, so an element
        /// can carry both at once; GetExportStyleForParagraph, by contrast, lets classes replace
        /// inline style.
        /// </summary>
        internal void AddStyleForParagraph(Paragraph paragraph)
        {
            // currently not possible to add styles through inline styles without overwritting class styles.
            // that's why we need to take two separate calls
            // class styling
            ExportStyle exportClassStyle = this.GetExportClassStyling(paragraph);
            this.WriteExportStyle(exportClassStyle);

            // inline style
            ExportStyle exportInlineStyle = GetExportInlineStyling(paragraph);
            this.WriteExportStyle(exportInlineStyle);
        }

        /// <summary>
        /// Builds the class list for a paragraph: with metadata, the classes of its style chain,
        /// each followed by a space, then in Preserve mode the element's own class from FillStyles.
        /// For example: "BaseClass HeadingClass p_1A2B3C". StyleType stays null when the list is
        /// empty, so nothing is written.
        /// </summary>
        internal ExportStyle GetExportClassStyling(Paragraph paragraph)
        {
            ExportStyle exportStyle = new ExportStyle();

            string classes = string.Empty;

            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                classes = this.GetClassesForElement(paragraph);
            }

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                if (this.DocumentElementClasses.ContainsKey(paragraph))
                {
                    classes += this.DocumentElementClasses[paragraph];
                }
            }

            if (!string.IsNullOrEmpty(classes))
            {
                exportStyle.StyleType = ExportStyleTypes.Class;
                exportStyle.Content = classes;
            }

            return exportStyle;
        }

        /// <summary>
        /// Returns a style attribute only in Inline mode. List paragraphs whose bullet formatting
        /// is already covered by the paragraph CSS get list-level indents instead of their own
        /// margin-left and text-indent.
        /// </summary>
        internal ExportStyle GetExportInlineStyling(Paragraph paragraph)
        {
            ExportStyle exportStyle = new ExportStyle();

            if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                if (paragraph.ParagraphProperties != null)
                {
                    bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
                    bool shouldExportParagraphAsListLevelTagOnly = this.ShouldExportParagraphAsListLevelTagOnly(paragraph);
                    string content = this.GetStyleForParagraph(paragraph.ParagraphProperties, appendMetadata, shouldExportParagraphAsListLevelTagOnly);

                    if (!string.IsNullOrEmpty(content))
                    {
                        exportStyle.StyleType = ExportStyleTypes.Style;
                        exportStyle.Content = content;
                    }
                }
            }

            return exportStyle;
        }

        /// <summary>
        /// Combined class-or-style result for a paragraph. In Inline mode the computed style is
        /// kept only when no classes exist, because ApplyClassesWhenNonEmpty overwrites StyleType
        /// and Content whenever metadata classes were found.
        /// </summary>
        internal ExportStyle GetExportStyleForParagraph(Paragraph p)
        {
            ExportStyle exportStyle = new ExportStyle();

            string classes = string.Empty;

            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                classes = this.GetClassesForElement(p);
            }

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                if (this.DocumentElementClasses.ContainsKey(p))
                {
                    classes += this.DocumentElementClasses[p];
                }
            }
            else if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                ParagraphProperties properties = p.Properties as ParagraphProperties;
                if (properties != null)
                {
                    bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
                    bool shouldExportParagraphAsListLevelTagOnly = this.ShouldExportParagraphAsListLevelTagOnly(p);
                    string content = this.GetStyleForParagraph(properties, appendMetadata, shouldExportParagraphAsListLevelTagOnly);

                    if (!string.IsNullOrEmpty(content))
                    {
                        exportStyle.StyleType = ExportStyleTypes.Style;
                        exportStyle.Content = content;
                    }
                }
            }

            this.ApplyClassesWhenNonEmpty(exportStyle, classes);

            return exportStyle;
        }

        /// <summary>
        /// Bullet styling for an li: in Preserve mode the li_ class stored by RegisterStyle, in
        /// Inline mode the bullet span properties from the ListManager turned into inline CSS.
        /// </summary>
        private ExportStyle GetBulletExportClassStyling(Paragraph paragraph)
        {
            ExportStyle exportStyle = new ExportStyle();

            string classes = string.Empty;

            string listItemClass;
            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                if (this.ListItemBulletStyleClasses.TryGetValue(paragraph, out listItemClass))
                {
                    classes += listItemClass;
                }
            }
            else if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                SpanProperties spanProperties = this.document.ListManager.GetBulletStyleProperties(paragraph);
                this.ApplySpanPropertiesWhenInlineStyleExportMode(exportStyle, spanProperties);
            }

            this.ApplyClassesWhenNonEmpty(exportStyle, classes);

            return exportStyle;
        }

        /// <summary>
        /// Opens h1 to h6 for heading styles, or p when requested. The local shouldExportHeadingTag
        /// ends up true whenever either tag was opened, and it decides the closing EndTag. When no
        /// tag is opened, attributes written here attach to the tag the caller opened last, the li.
        /// </summary>
        private void ExportParagraph(Paragraph paragraph, bool shouldExportParagraphTag)
        {
            string paragraphTag = "p";
            bool shouldExportHeadingTag = false;
            // Heading styles always get their heading tag, even inside an li where
            // shouldExportParagraphTag is false.
            if (this.headingStyleNameRegex.IsMatch(paragraph.StyleName))
            {
                paragraphTag = this.GetHtmlHeadingTag(paragraph.StyleName);
                this.writer.StartTag(paragraphTag);
                shouldExportHeadingTag = true;
            }
            else if (shouldExportParagraphTag)
            {
                this.writer.StartTag(paragraphTag);
                shouldExportHeadingTag = true;
            }

            if (paragraph.FlowDirection == FlowDirection.RightToLeft && !HtmlHelper.IsPropertyForbiddenForExport(this.Settings, paragraphTag, "dir"))
            {
                // The dir attribute is written before styles so it lands on the heading, p or
                // enclosing li opened just before.
                this.writer.AddAttribute("dir", "RTL");
            }

            if (shouldExportParagraphTag)
            {
                this.AddStyleForParagraph(paragraph);
            }
            else if (shouldExportHeadingTag)
            {
                var styleOfCharacterPart = this.GetCharacterPartFromLinkedStyleClassesForElement(paragraph);
                ExportStyle exportStyle = new ExportStyle();
                exportStyle.Content = styleOfCharacterPart;
                exportStyle.StyleType = ExportStyleTypes.Class;

                this.WriteExportStyle(exportStyle);
            }

            this.ExportParagraphContents(paragraph);

            if (shouldExportHeadingTag)
            {
                this.writer.EndTag();
            }
        }

        /// <summary>
        /// Takes the style name's last character as the heading level, for example "Heading3" gives
        /// "h3".
        /// </summary>
        private string GetHtmlHeadingTag(string styleName)
        {
            var headingNumber = styleName.Substring(styleName.Length - 1);
            return "h" + headingNumber.ToString();
        }

        /// <summary>
        /// Writes a paragraph's content: a lone span for an empty paragraph, floating images first,
        /// then the other inlines, while reopening and closing any hyperlink or bookmark a tag that
        /// spans paragraph boundaries.
        /// </summary>
        private void ExportParagraphContents(Paragraph paragraph)
        {
            FormattingSymbolLayoutBox firstFormattingSymbol = paragraph.Children.First as FormattingSymbolLayoutBox;
            // A paragraph whose first layout box is the paragraph end mark has no text; its first
            // inline is cast to Span, and it is written as a span holding a non-breaking space so
            // its formatting still shows.
            if (firstFormattingSymbol != null && firstFormattingSymbol.FormattingSymbol == FormattingSymbols.ParagraphEndMark)
            {
                // the text on the empty paragraph may be formatted with some colors/fonts and we want to export this paragraph with <span>
                // similar to when the text is in the paragraph
                Inline inline = paragraph.Inlines.First;
                this.ExportEmptySpan((Span)inline);
                return;
            }

            // If this is not there, nested annotations will not work.
            if (this.currentlyOpenedAnnotation != null)
            {
                this.ExportAnnotationStartTag(this.currentlyOpenedAnnotation);
            }

            // This must be done first, so that the block placement is taken into account.
            foreach (Inline inline in paragraph.Inlines)
            {
                if (inline is FloatingImageBlock)
                {
                    this.ExportFloatingImageBlock((FloatingImageBlock)inline);
                }
            }

            foreach (Inline inline in paragraph.Inlines)
            {
                this.ExportInline(paragraph, inline);
            }

            // If this is not there, nested annotations will not work when the exported document does not contain annotation end ranges.
            if (this.currentlyOpenedAnnotation != null)
            {
                this.ExportAnnotationEndTag();
            }
        }

        internal void AddStyleForSpan(Span span)
        {
            ExportStyle exportStyle = this.GetExportStyleForSpan(span);

            this.WriteExportStyle(exportStyle);
        }

        /// <summary>
        /// Class list for a span: its style chain's classes with metadata, plus the class
        /// registered in Preserve mode; in Inline mode it is the span's computed CSS. As with
        /// paragraphs, non-empty classes replace the inline style.
        /// </summary>
        internal ExportStyle GetExportStyleForSpan(Span span)
        {
            ExportStyle exportStyle = new ExportStyle();

            string classes = string.Empty;

            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                classes = this.GetClassesForElement(span);
            }

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                if (this.DocumentElementClasses.ContainsKey(span))
                {
                    classes += this.DocumentElementClasses[span];
                }
            }
            else if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                SpanProperties properties = span.Properties as SpanProperties;
                this.ApplySpanPropertiesWhenInlineStyleExportMode(exportStyle, properties);
            }

            this.ApplyClassesWhenNonEmpty(exportStyle, classes);

            return exportStyle;
        }

        /// <summary>
        /// Classes take priority: any non-empty class list overwrites whatever StyleType and
        /// Content were already set on the ExportStyle.
        /// </summary>
        private void ApplyClassesWhenNonEmpty(ExportStyle exportStyle, string classes)
        {
            if (!string.IsNullOrEmpty(classes))
            {
                exportStyle.StyleType = ExportStyleTypes.Class;
                exportStyle.Content = classes;
            }
        }

        /// <summary>
        /// Turns span properties into an inline style value; null properties or an empty CSS string
        /// leave the ExportStyle unchanged.
        /// </summary>
        private void ApplySpanPropertiesWhenInlineStyleExportMode(ExportStyle exportStyle, SpanProperties spanProperties)
        {
            if (spanProperties != null)
            {
                bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
                string content = this.GetStyleForSpan(spanProperties, appendMetadata);
                if (!string.IsNullOrEmpty(content))
                {
                    exportStyle.StyleType = ExportStyleTypes.Style;
                    exportStyle.Content = content;
                }
            }
        }

        /// <summary>
        /// Returns the space-separated classes of the element's style and its BasedOn ancestors, or
        /// an empty string without metadata or when the element has no style.
        /// </summary>
        private string GetClassesForElement(DocumentElement de)
        {
            StringBuilder sb = new StringBuilder();

            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                this.GetClassesForStyle(de.Style, sb);
            }

            return sb.ToString();
        }

        private string GetCharacterPartFromLinkedStyleClassesForElement(DocumentElement de)
        {
            StringBuilder sb = new StringBuilder();

            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                this.GetClassesForCharacterPartFromLinkedStyle(de.Style, sb);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Recurses into BasedOn before appending, so base classes come first and derived ones
        /// later and win in the CSS cascade. A paragraph style also adds the class of its linked
        /// character style. Styles not registered in StyleDefinitionClasses add nothing.
        /// </summary>
        private void GetClassesForStyle(StyleDefinition style, StringBuilder sb)
        {
            if (style != null)
            {
                this.GetClassesForStyle(style.BasedOn, sb);

                if (this.StyleDefinitionClasses.ContainsKey(style))
                {
                    sb.Append(this.StyleDefinitionClasses[style]);
                    sb.Append(" ");
                }

                if (style.LinkedStyle != null && style.Type == StyleType.Paragraph && this.StyleDefinitionClasses.ContainsKey(style.LinkedStyle))
                {
                    sb.Append(this.StyleDefinitionClasses[style.LinkedStyle]);
                    sb.Append(" ");
                }
            }
        }

        /// <summary>
        /// Like GetClassesForStyle, but for each level of the BasedOn chain it keeps only the
        /// linked character style's class, base levels first.
        /// </summary>
        private void GetClassesForCharacterPartFromLinkedStyle(StyleDefinition style, StringBuilder sb)
        {
            if (style != null)
            {
                this.GetClassesForCharacterPartFromLinkedStyle(style.BasedOn, sb);

                if (style.LinkedStyle != null && style.Type == StyleType.Paragraph && this.StyleDefinitionClasses.ContainsKey(style.LinkedStyle))
                {
                    sb.Append(this.StyleDefinitionClasses[style.LinkedStyle]);
                    sb.Append(" ");
                }
            }
        }

        /// <summary>
        /// Dispatches an inline by type: spans, images, UI containers and hyperlink or bookmark
        /// markers produce output, while comment, field, read-only and permission markers and
        /// floating images produce none here.
        /// </summary>
        private void ExportInline(Paragraph paragraph, Inline inline)
        {
            if (inline is Span)
            {
                this.ExportSpan(paragraph, (Span)inline);
            }
            else if (inline is ImageInline)
            {
                this.ExportImageInline((ImageInline)inline);
            }
            else if (inline is InlineUIContainer)
            {
                this.ExportInlineUIContainer((InlineUIContainer)inline);
            }
            else if (inline is FloatingUIContainer)
            {
                this.ExportFloatingUIContainer((FloatingUIContainer)inline);
            }
            else if (inline is HyperlinkRangeStart)
            {
                this.ExportHyperlinkRangeStart((HyperlinkRangeStart)inline);
            }
            else if (inline is HyperlinkRangeEnd)
            {
                this.ExportHyperlinkRangeEnd();
            }
            else if (inline is BookmarkRangeStart)
            {
                this.ExportBookmarkRangeStart((BookmarkRangeStart)inline);
            }
            else if (inline is BookmarkRangeEnd)
            {
                this.ExportBookmarkRangeEnd();
            }
            else if (inline is CommentRangeStart)
            {
                // Do nothing.
            }
            else if (inline is CommentRangeEnd)
            {
                // Do nothing.
            }
            else if (inline is FloatingImageBlock)
            {
                // Do nothing.
            }
            else if (inline is FieldRangeStart)
            {
                // Do nothing.
            }
            else if (inline is FieldRangeEnd)
            {
                // Do nothing.
            }
            else if (inline is ReadOnlyRangeStart)
            {
                // Do nothing.
            }
            else if (inline is ReadOnlyRangeEnd)
            {
                // Do nothing.
            }
            else if (inline is PermissionRangeStart)
            {
                // Do nothing.
            }
            else if (inline is PermissionRangeEnd)
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// Writes one span. Nesting from outside in: sup or sub, an optional span with class or
        /// style and dir, then b/strong, i/em and u when the settings ask for tags, then the text.
        /// The finally block closes the span and the baseline tag even when the inner export
        /// throws.
        /// </summary>
        private void ExportSpan(Paragraph paragraph, Span span)
        {
            if (span.BaselineAlignment == BaselineAlignment.Superscript)
            {
                this.writer.StartTag("sup");
            }
            else if (span.BaselineAlignment == BaselineAlignment.Subscript)
            {
                this.writer.StartTag("sub");
            }

            ExportStyle exportStyle = this.GetExportStyleForSpan(span);
            bool exportSpanTag = this.ShouldExportSpanTag(span, exportStyle, paragraph);
            if (exportSpanTag)
            {
                this.writer.StartTag("span");
                this.WriteExportStyle(exportStyle);

                // dir is added only inside a right-to-left paragraph: LTR for a left-to-right span
                // and RTL otherwise, so runs of the other direction keep their order.
                if (paragraph.FlowDirection != FlowDirection.LeftToRight || span.FlowDirection != FlowDirection.LeftToRight)
                {
                    if (paragraph.FlowDirection == FlowDirection.RightToLeft)
                    {
                        if (span.FlowDirection == FlowDirection.LeftToRight)
                        {
                            this.writer.AddAttribute("dir", "LTR");
                        }
                        else
                        {
                            this.writer.AddAttribute("dir", "RTL");
                        }
                    }
                }
            }

            try
			{
                // Bold becomes a tag only outside exported headings, because an h tag already
                // shows it; the closing step below checks the same conditions so that open and
                // close tags stay paired.
                if (this.Settings.ExportFontStylesAsTags || this.Settings.ExportBoldAsStrong)
                {
                    if (span.FontWeight == FontWeights.Bold)
                    {
                        if (!this.IsInHtmlHeading(span) && !HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "span", "font-weight"))
                        {
                            if (this.Settings.ExportBoldAsStrong)
                            {
                                this.writer.StartTag("strong");
                            }
                            else
                            {
                                this.writer.StartTag("b");
                            }
                        }
                    }
                }

                if (this.Settings.ExportFontStylesAsTags || this.Settings.ExportItalicAsEm)
                {
                    if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "span", "font-style"))
                    {
                        if (span.FontStyle == FontStyles.Italic)
                        {
                            if (this.Settings.ExportItalicAsEm)
                            {
                                this.writer.StartTag("em");
                            }
                            else
                            {
                                this.writer.StartTag("i");
                            }
                        }
                    }
                }

                if (this.Settings.ExportFontStylesAsTags)
                {
                    if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "span", "text-decoration"))
                    {
                        if (span.Underline)
                        {
                            this.writer.StartTag("u");
                        }
                    }
                }
                
                // Text goes inside the innermost formatting tag; the closes that follow use
                // EndTagNoSelfClose, which closes the most recently opened tag each time.
                this.ExportSpanContent(span);

                if (this.Settings.ExportFontStylesAsTags || this.Settings.ExportBoldAsStrong)
                {
                    if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "span", "font-weight"))
                    {
                        if (span.FontWeight == FontWeights.Bold && !this.IsInHtmlHeading(span))
                        {
                            this.writer.EndTagNoSelfClose();
                        }
                    }
                }

                if (this.Settings.ExportFontStylesAsTags || this.Settings.ExportItalicAsEm)
                {
                    if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "span", "font-style"))
                    {
                        if (span.FontStyle == FontStyles.Italic)
                        {
                            this.writer.EndTagNoSelfClose();
                        }
                    }
                }

                if (this.Settings.ExportFontStylesAsTags)
                {
                    if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, "span", "text-decoration"))
                    {
                        if (span.Underline)
                        {
                            this.writer.EndTagNoSelfClose();
                        }
                    }
                }
            }
            finally
            {
                if (exportSpanTag)
                {
                    this.writer.EndTagNoSelfClose();
                }

                // Any alignment other than Baseline is assumed to have opened sup or sub above, so
                // one more tag is closed.
                if (span.BaselineAlignment != BaselineAlignment.Baseline)
                {
                    this.writer.EndTagNoSelfClose();
                }
			}
        }

        /// <summary>
        /// A span tag is needed when ForceToAlwaysExport is set, when there is a class or style to
        /// write, or when both the paragraph and the span are not left-to-right. With precedence,
        /// the condition reads A || ((B &amp;&amp; C) || (D &amp;&amp; E)).
        /// </summary>
        private bool ShouldExportSpanTag(Span span, ExportStyle exportSpanStyle, Paragraph paragraph)
        {
            if (this.Settings.SpanExportMode == SpanExportMode.ForceToAlwaysExport
                || (exportSpanStyle.StyleType != null && !string.IsNullOrEmpty(exportSpanStyle.Content)
                    || paragraph.FlowDirection != FlowDirection.LeftToRight && span.FlowDirection != FlowDirection.LeftToRight))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the span text from its layout boxes. Plain text is buffered; tabs become runs
        /// of non-breaking spaces; line and page breaks flush the buffer and write br; paragraph
        /// end marks and column breaks are dropped; other symbols use their text representation.
        /// </summary>
        internal void ExportSpanContent(Span span)
        {
            StringBuilder spanText = new StringBuilder();

            foreach (LayoutBox layoutBox in span.GetAssociatedLayoutBoxes())
            {
                SpanLayoutBox box = (SpanLayoutBox)layoutBox;

                FormattingSymbolLayoutBox formattingBox = box as FormattingSymbolLayoutBox;
                if (formattingBox != null)
                {
                    switch (formattingBox.FormattingSymbol)
                    {
                        case FormattingSymbols.ParagraphEndMark:
                        case FormattingSymbols.ColumnBreak:
                            break;
                        case FormattingSymbols.Tab:
                            spanText.Append(this.GetTheTabContent(formattingBox));
                            break;
                        case FormattingSymbols.LineBreak:
                        case FormattingSymbols.PageBreak:
                            // The buffered text must be written before br so the break lands at
                            // its position within the text.
                            this.FlushSpanText(spanText);
                            this.writer.StartTag("br").EndTag();
                            break;
                        default:
                            spanText.Append(((FormattingSymbolLayoutBox)box).GetFormattingSymbolTextRepresentation(true));
                            break;
                    }
                }
                else
                {
                    spanText.Append(box.Text);
                }
            }

            this.FlushSpanText(spanText);
        }

        /// <summary>
        /// Counts the tabs among the paragraph's span layout boxes to find this tab's position. The
        /// nth tab uses the paragraph's nth tab stop position, or the document DefaultTabWidth when
        /// there are fewer stops, divided by 7 and rounded up. For example, a position of 100 gives
        /// ceil(100 / 7) = 15 non-breaking spaces, and a width of 48 gives 7.
        /// </summary>
        private string GetTheTabContent(FormattingSymbolLayoutBox formattingBox)
        {
            Paragraph par = formattingBox.AssociatedSpan.GetParentOfType<Paragraph>();
            int tabIndex = -1;
            foreach (Span span in par.Inlines.Where(item => item is Span))
            {
                foreach (LayoutBox layoutBox in span.GetAssociatedLayoutBoxes())
                {
                    SpanLayoutBox box = (SpanLayoutBox)layoutBox;
                    if (box is FormattingSymbolLayoutBox && ((FormattingSymbolLayoutBox)box).IsTab)
                    {
                        tabIndex++;
                        if (box == formattingBox)
                        {
                            double difference = par.GetRootDocument().DefaultTabWidth;
                            if (par.TabStops.Count > tabIndex)
                            {
                                var tabStop = par.TabStops[tabIndex] as TabStop;
                                difference = tabStop.Position;
                            }

                            var spacesPerPoint = 7;

                            var numberOfNsbp = Math.Ceiling(difference / spacesPerPoint);
                            var nsbpContent = string.Empty;


                            for (int i = 0; i < numberOfNsbp; i++)
                            {
                                nsbpContent += '\xa0';  // this code is nsbp
                            }

                            return nsbpContent;
                        }
                    }
                }
            }

            // Reached only when the box is not found among the paragraph's tab boxes; the tab then
            // writes no text.
            return string.Empty;
        }

        /// <summary>
        /// Always writes a span, even without style, holding a raw &amp;nbsp; entity so the empty
        /// line has content that carries its span formatting.
        /// </summary>
        private void ExportEmptySpan(Span span)
        {
            // The span tag is forced to export because the span font styling should be present for it.
            this.writer.StartTag("span");

            try
            {
                this.AddStyleForSpan(span);
                this.writer.WriteRawValue("&nbsp;");
            }
            finally
            {
                this.writer.EndTag();
            }
        }

        /// <summary>
        /// Writes the buffered text only when it is not empty, then clears the builder so it can be
        /// reused for the text after a br.
        /// </summary>
        private void FlushSpanText(StringBuilder stringBuilder)
        {
            string spanContent = stringBuilder.ToString();

            if (!string.IsNullOrEmpty(spanContent))
            {
                this.writer.WriteSpanValue(spanContent);
            }

            stringBuilder.Clear();
        }

        /// <summary>
        /// True only when headings are exported as tags and the span's parent, cast to Paragraph,
        /// is a heading.
        /// </summary>
        private bool IsInHtmlHeading(Span span)
        {
            if (this.Settings.ExportHeadingsAsTags && span.Parent != null && ((Paragraph)span.Parent).IsHeading)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes "class" or "style" as the attribute name, from the enum value in lowercase, and
        /// skips a null type or empty content, so an unused ExportStyle is harmless.
        /// </summary>
        internal void WriteExportStyle(ExportStyle exportStyle)
        {
            if (exportStyle.StyleType != null && !string.IsNullOrEmpty(exportStyle.Content))
            {
                this.writer.AddAttribute(exportStyle.StyleType.Value.ToString().ToLower(), exportStyle.Content);
            }
        }

        /// <summary>
        /// Reopens the a tag for the range kept in currentlyOpenedAnnotation; any other annotation
        /// type writes nothing.
        /// </summary>
        private void ExportAnnotationStartTag(AnnotationRangeStart annotation)
        {
            if (annotation is HyperlinkRangeStart)
            {
                this.ExportHyperlinkStartTag((HyperlinkRangeStart)annotation);
            }
            else if (annotation is BookmarkRangeStart)
            {
                this.ExportBookmarkStartTag((BookmarkRangeStart)annotation);
            }
        }

        private void ExportAnnotationEndTag()
        {
            this.writer.EndTagNoSelfClose();
        }

        /// <summary>
        /// Only one annotation a tag is open at a time: a new hyperlink start closes any open one
        /// first, since a tags cannot be nested.
        /// </summary>
        private void ExportHyperlinkRangeStart(HyperlinkRangeStart hyperlinkRangeStart)
        {
            if (this.currentlyOpenedAnnotation != null)
            {
                this.ExportAnnotationEndTag();
            }

            this.currentlyOpenedAnnotation = hyperlinkRangeStart;

            this.ExportHyperlinkStartTag(hyperlinkRangeStart);
        }

        /// <summary>
        /// An end marker closes the tag only when something is open, so an end without a matching
        /// start writes nothing.
        /// </summary>
        private void ExportHyperlinkRangeEnd()
        {
            if (this.currentlyOpenedAnnotation != null)
            {
                this.currentlyOpenedAnnotation = null;

                this.ExportAnnotationEndTag();
            }
        }

        private void ExportBookmarkRangeStart(BookmarkRangeStart bookmarkRangeStart)
        {
            if (this.currentlyOpenedAnnotation != null)
            {
                this.ExportAnnotationEndTag();
            }

            this.currentlyOpenedAnnotation = bookmarkRangeStart;

            this.ExportBookmarkStartTag(bookmarkRangeStart);
        }

        private void ExportBookmarkRangeEnd()
        {
            if (this.currentlyOpenedAnnotation != null)
            {
                this.currentlyOpenedAnnotation = null;

                this.ExportAnnotationEndTag();
            }
        }

        private void ExportBookmarkStartTag(BookmarkRangeStart rangeStart)
        {
            this.writer.StartTag("a");

            this.writer.AddAttribute("name", rangeStart.Name);
        }

        /// <summary>
        /// Anchor links become "#" plus the name; other links keep NavigateUri and get target _self
        /// for HyperlinkTargets.Self and _blank for any other target.
        /// </summary>
        private void ExportHyperlinkStartTag(HyperlinkRangeStart rangeStart)
        {
            HyperlinkInfo hyperlinkInfo = rangeStart.HyperlinkInfo;

            this.writer.StartTag("a");

            if (hyperlinkInfo.IsAnchor)
            {
                this.writer.AddAttribute("href", "#" + hyperlinkInfo.NavigateUri);
            }
            else
            {
                this.writer.AddAttribute("href", hyperlinkInfo.NavigateUri);
                this.writer.AddAttribute("target", hyperlinkInfo.Target == HyperlinkTargets.Self ? "_self" : "_blank");
            }
        }

        /// <summary>
        /// Serializes the floating UI container to XAML and lets the FloatingUIContainerExporting
        /// handler skip it or supply HTML. The handler's HtmlContent is written raw between marker
        /// comments, and the start comment also carries CommentContent.
        /// </summary>
        private void ExportFloatingUIContainer(FloatingUIContainer element)
        {
            string content = UIXamlSerializer.SerializeFloatingUIContainer(element);
            FloatingUIContainerExportingEventArgs args = new FloatingUIContainerExportingEventArgs(element, content, "");

            this.Settings.OnFloatingUIContainerExporting(args);
            if (args.SkipFromExport)
            {
                return;
            }

            this.writer.WriteComment(HtmlFormatProvider.FLOATING_UI_CONTAINER_START_MARKER + args.CommentContent);
            this.writer.WriteRawValue(args.HtmlContent);
            this.writer.WriteComment(HtmlFormatProvider.FLOATING_UI_CONTAINER_END_MARKER);
        }

        /// <summary>
        /// Encodes the bitmap as PNG into memory and wraps the bytes in a data URI.
        /// </summary>
        private string GetBase64Url(WriteableBitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                PngHelper.Encode(bitmap, stream);
                return this.GetBase64Url(stream.ToArray(), "png");
            }
        }

        /// <summary>
        /// Builds a data URI. For example, extension "PNG" and bytes {1, 2, 3} give
        /// "data:image/png;base64,AQID"; a null extension or null bytes give empty parts instead of
        /// throwing.
        /// </summary>
        private string GetBase64Url(byte[] bytes, string extension)
        {
            string type = extension != null ? extension.ToLower() : string.Empty;
            string data = bytes != null ? Convert.ToBase64String(bytes) : string.Empty;
            string uriString = string.Format("data:image/{0};base64,{1}", type, data);
            return uriString;
        }

        private void ExportImage_Base64(ImageInline imageInline, byte[] bytes, string align, string style, bool exportSize = true)
        {
            ExportImage_Base64(imageInline, GetBase64Url(bytes, imageInline.Extension), align, style, exportSize);
        }

        /// <summary>
        /// Writes a self-closing img with the given src; title and alt only when set, width and
        /// height by default using invariant formatting (for example 120.5), and align and style
        /// only when given.
        /// </summary>
        private void ExportImage_Base64(ImageInline imageInline, string src, string align, string style, bool exportSize = true)
        {
            this.writer.StartTag("img");

            if (!String.IsNullOrEmpty(imageInline.Title))
            {
                this.writer.AddAttribute("title", imageInline.Title);
            }
            if (!String.IsNullOrEmpty(imageInline.Alt))
            {
                this.writer.AddAttribute("alt", imageInline.Alt);
            }
            if (exportSize)
            {
                this.writer.AddAttribute("width", imageInline.Width.ToString(CultureInfo.InvariantCulture)); 
                this.writer.AddAttribute("height", imageInline.Height.ToString(CultureInfo.InvariantCulture));
            }

            this.writer.AddAttribute("src", src);

            if (!String.IsNullOrEmpty(align))
            {
                this.writer.AddAttribute("align", align);
            }
            if (!String.IsNullOrEmpty(style))
            {
                this.writer.AddAttribute("style", style);
            }

            this.writer.EndTag();
        }

        /// <summary>
        /// Automatic behaves as DataUriOrExternal; every other mode is used as set.
        /// </summary>
        private ImageExportMode ActualImageExportMode
        {
            get
            {
                if (this.Settings.ImageExportMode == ImageExportMode.Automatic)
                {
                    return ImageExportMode.DataUriOrExternal;
                }
                else
                {
                    return this.Settings.ImageExportMode;
                }
            }
        }

        /// <summary>
        /// DataUri and DataUriOrExternal embed the bytes and fall back to UriSource when there are
        /// none. DataUriWithEvent builds a data URI and lets the ImageExporting handler change Src,
        /// Alt and Title. UseExternal writes only images with a UriSource. DoNotExport writes
        /// nothing.
        /// </summary>
        private void ExportImageInline(ImageInline imageInline)
        {
            ImageExportMode exportMode = this.ActualImageExportMode;

            if (exportMode == ImageExportMode.DoNotExport)
            {
                return;
            }

            if (exportMode == ImageExportMode.DataUriOrExternal || exportMode == ImageExportMode.DataUri)
            {
                byte[] bytes = imageInline.GetBytes();
                if (bytes.Length > 0)
                {
                    this.ExportImage_Base64(imageInline, bytes, null, null);
                }
                else if (imageInline.UriSource != null)
                {
                    this.ExportImage_Base64(imageInline, imageInline.UriSource.ToString(), null, null);
                }
            }
            else if (exportMode == ImageExportMode.DataUriWithEvent)
            {
                ImageExportingEventArgs args = new ImageExportingEventArgs(imageInline);
                args.Alt = imageInline.Alt;
                args.Title = imageInline.Title;
                args.Src = this.GetBase64Url(imageInline.GetBytes(), imageInline.Extension);

                if (this.ActualImageExportMode == ImageExportMode.DataUriWithEvent)
                {
                    this.Settings.OnImageExporting(args);
                }

                // The handler edits the args, so the possibly changed Alt and Title are copied
                // back onto the image before writing, and Src comes from the args.
                args.Image.Alt = args.Alt;
                args.Image.Title = args.Title;

                this.ExportImage_Base64(args.Image, args.Src, null, null);
            }
            else if (exportMode == ImageExportMode.UseExternal)
            {
                if (imageInline.UriSource != null)
                {
                    this.ExportImage_Base64(imageInline, imageInline.UriSource.ToString(), null, null);
                }
            }
        }

        /// <summary>
        /// Same mode handling as ExportImageInline, applied to the wrapped ImageInline; align is
        /// "right" only for an alignment-based horizontal position set to Right, and "left" in
        /// every other case, including numeric offsets.
        /// </summary>
        private void ExportFloatingImageBlock(FloatingImageBlock floatingImage)
        {
            string align = "left";
            if (floatingImage.HorizontalPosition.ValueType == PositionValueType.Alignment && floatingImage.HorizontalPosition.Alignment == RadHorizontalAlignment.Right)
            {
                align = "right";
            }

            ImageExportMode exportMode = this.ActualImageExportMode;

            if (exportMode == ImageExportMode.DoNotExport)
            {
                return;
            }

            if (exportMode == ImageExportMode.DataUriOrExternal || exportMode == ImageExportMode.DataUri)
            {
                byte[] bytes = floatingImage.ImageInline.GetBytes();
                if (bytes.Length > 0)
                {
                    this.ExportImage_Base64(floatingImage.ImageInline, bytes, align, null);
                }
                else if (floatingImage.ImageInline.UriSource != null)
                {
                    this.ExportImage_Base64(floatingImage.ImageInline, floatingImage.ImageInline.UriSource.ToString(), align, null);
                }
            }
            else if (exportMode == ImageExportMode.DataUriWithEvent)
            {
                ImageExportingEventArgs args = new ImageExportingEventArgs(floatingImage.ImageInline);
                args.Alt = floatingImage.ImageInline.Alt;
                args.Title = floatingImage.ImageInline.Title;
                args.Src = this.GetBase64Url(floatingImage.ImageInline.GetBytes(), floatingImage.ImageInline.Extension);

                if (this.ActualImageExportMode == ImageExportMode.DataUriWithEvent)
                {
                    this.Settings.OnImageExporting(args);
                }

                args.Image.Alt = args.Alt;
                args.Image.Title = args.Title;

                this.ExportImage_Base64(args.Image, args.Src, align, null);
            }
            else if (exportMode == ImageExportMode.UseExternal)
            {
                if (floatingImage.ImageInline.UriSource != null)
                {
                    this.ExportImage_Base64(floatingImage.ImageInline, floatingImage.ImageInline.UriSource.ToString(), align, null);
                }
            }
        }

        /// <summary>
        /// Same pattern as ExportFloatingUIContainer, with the inline container markers and the
        /// InlineUIContainerExporting event.
        /// </summary>
        private void ExportInlineUIContainer(InlineUIContainer element)
        {
            string content = UIXamlSerializer.SerializeInlineUIContainer(element);

            InlineUIContainerExportingEventArgs args = new InlineUIContainerExportingEventArgs(element, content, "");
            this.Settings.OnInlineUIContainerExporting(args);
            if (args.SkipFromExport)
            {
                return;
            }

            this.writer.WriteComment(HtmlFormatProvider.INLINE_UI_CONTAINER_START_MARKER + args.CommentContent);
            this.writer.WriteRawValue(args.HtmlContent);
            this.writer.WriteComment(HtmlFormatProvider.INLINE_UI_CONTAINER_END_MARKER);
        }

        /// <summary>
        /// Registration pass run before any output. With metadata, each serializable non-list
        /// repository style gets a class. In Preserve mode every paragraph, span, table, row and
        /// cell also gets a class derived from its CSS. Classes sharing the same generated name are
        /// registered only once.
        /// </summary>
        private void FillStyles()
        {
            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                foreach (StyleDefinition style in this.document.StyleRepository.GetSortedTopologicallyStyles())
                {
                    if (style.Type != StyleType.List && style.ShouldSerialize)
                    {
                        this.RegisterStyle(style);
                    }
                }
            }

            int tableBottomGridIndex;

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                foreach (var paragraph in this.document.EnumerateChildrenOfType<Paragraph>())
                {
                    this.RegisterStyle(paragraph);

                    foreach (Inline inline in paragraph.Inlines)
                    {
                        this.RegisterStyle(inline);
                    }
                }

                foreach (Table table in this.document.EnumerateChildrenOfType<Table>())
                {
                    // Grid indexes are recalculated before the bottom row index is read, matching
                    // what ExportTable does before it writes the same table.
                    table.RecalculateGridIndexes();
                    table.EnsureProperTableGridColumnsCount();
                    tableBottomGridIndex = this.GetTableBottomGridIndex(table);

                    this.RegisterStyle(table);

                    foreach (TableRow row in table.Rows)
                    {
                        this.RegisterStyle(row);

                        foreach (TableCell cell in row.Cells)
                        {
                            this.RegisterStyle(table, cell, this.GetTableCellBottom(cell) == tableBottomGridIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Class definition for a repository style: optional metadata, then its span, paragraph and
        /// table CSS, each counted only for locally set values. The CssClassExporting handler may
        /// rename the class or change its definition. A second registration of the same style, or a
        /// handler name already in CssClasses, makes Add throw.
        /// </summary>
        private void RegisterStyle(StyleDefinition style)
        {
            StringBuilder sb = new StringBuilder();

            if (this.Settings.ExportStyleMetadata)
            {
                sb.Append(this.GetStyleDefinitionCssMetadata(style));
            }

            sb.Append(this.GetStyleForSpan(style.SpanProperties, true));
            sb.Append(this.GetStyleForParagraph(style.ParagraphProperties, true, false));
            sb.Append(this.GetStyleForTable(style.TableProperties, true));

            CssClassExportingEventArgs args = new CssClassExportingEventArgs(style.Name, sb.ToString());
            this.Settings.OnCssClassExporting(args);

            this.StyleDefinitionClasses.Add(style, args.ClassName);
            this.CssClasses.Add(args.ClassName, args.ClassDefinition);
        }

        /// <summary>
        /// Metadata declarations with the style's type, name and, when set, its BasedOn and linked
        /// style names, stored in the CSS so the style can be recognized again.
        /// </summary>
        private string GetStyleDefinitionCssMetadata(StyleDefinition style)
        {
            StringBuilder sb = new StringBuilder();
            AppendStyleValue(sb, HtmlFormatProvider.METADATA_CSS_STYLE_TYPE, style.Type.ToString().ToLower());
            AppendStyleValue(sb, HtmlFormatProvider.METADATA_CSS_STYLE_NAME, style.Name);

            if (!string.IsNullOrEmpty(style.BasedOnName))
            {
                AppendStyleValue(sb, HtmlFormatProvider.METADATA_CSS_STYLE_BASEDON_NAME, style.BasedOnName);
            }

            if (!string.IsNullOrEmpty(style.LinkedStyleName))
            {
                AppendStyleValue(sb, HtmlFormatProvider.METADATA_CSS_STYLE_LINKED_NAME, style.LinkedStyleName);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Registers a p_ class from the paragraph CSS when it is not empty. For a list paragraph
        /// whose bullet style is not covered by the paragraph, it also registers an li_ class:
        /// margin-left equal to LeftIndent plus FirstLineIndent, text-indent 0px, and the bullet
        /// span CSS.
        /// </summary>
        private void RegisterStyle(Paragraph paragraph)
        {
            bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
            string styleMetadata = this.GetStyleMetadataForElement();
            bool shouldExportParagraphAsListLevelTagOnly = this.ShouldExportParagraphAsListLevelTagOnly(paragraph);
            string content = this.GetStyleForParagraph(paragraph.ParagraphProperties, appendMetadata, shouldExportParagraphAsListLevelTagOnly);

            if (!string.IsNullOrEmpty(content))
            {
                string fullContent = styleMetadata + content;
                // The name is the hex hash of the full definition, so two paragraphs with
                // identical CSS get the same generated name and therefore the same class.
                string cssClassName = "p_" + fullContent.GetHashCode().ToString("X");

                cssClassName = this.GetOrRegisterElementClassName(cssClassName, fullContent);
                this.DocumentElementClasses.Add(paragraph, cssClassName);
            }

            if (!shouldExportParagraphAsListLevelTagOnly && paragraph.IsInList)
            {
                StringBuilder exportListElementCssDefinition = new StringBuilder();
                this.AppendLeftIndentStyleValueOnListLevelElement(paragraph.ParagraphProperties, exportListElementCssDefinition);
                this.AppendFirstLineIndentStyleValueOnListLevelElement(exportListElementCssDefinition);

                SpanProperties spanProps = this.document.ListManager.GetBulletStyleProperties(paragraph);

                string bulletStyleForSpan = this.GetStyleForSpan(spanProps, appendMetadata);
                exportListElementCssDefinition.Append(bulletStyleForSpan);

                string fullCssDefinition = styleMetadata + exportListElementCssDefinition;
                string classNameForExportListElement = "li_" + fullCssDefinition.GetHashCode().ToString("X");

                classNameForExportListElement = this.GetOrRegisterElementClassName(classNameForExportListElement, fullCssDefinition);
                this.ListItemBulletStyleClasses.Add(paragraph, classNameForExportListElement);
            }
        }

        /// <summary>
        /// True when the paragraph's list-tag span CSS already contains the bullet's span CSS, so
        /// the bullet needs no separate li class. An empty bullet CSS string is contained in any
        /// string, so it always gives true.
        /// </summary>
        private bool ShouldExportParagraphAsListLevelTagOnly(Paragraph paragraph)
        {
            bool shouldExportParagraphAsListLevelTagOnly = false;
            if (paragraph.IsInList)
            {
                bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
                SpanProperties spanProps = this.document.ListManager.GetBulletStyleProperties(paragraph);
                string bulletStyleForSpan = this.GetStyleForSpan(spanProps, appendMetadata);
                string listParagraphTagSpanProperties = this.GetListParagraphTagSpanProperties(paragraph);
                shouldExportParagraphAsListLevelTagOnly = listParagraphTagSpanProperties.Contains(bulletStyleForSpan);
            }
            return shouldExportParagraphAsListLevelTagOnly;
        }

        /// <summary>
        /// Only spans get classes; the s_ name is formed from the hash the same way as for
        /// paragraphs, and spans with no exportable CSS get no entry.
        /// </summary>
        private void RegisterStyle(Inline inline)
        {
            Span span = inline as Span;
            if (span != null)
            {
                bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
                string styleMetadata = this.GetStyleMetadataForElement();

                string content = this.GetStyleForSpan(span.SpanProperties, appendMetadata);
                if (!string.IsNullOrEmpty(content))
                {
                    string fullContent = styleMetadata + content;
                    string cssClassName = "s_" + fullContent.GetHashCode().ToString("X");

                    cssClassName = this.GetOrRegisterElementClassName(cssClassName, fullContent);
                    this.DocumentElementClasses.Add(span, cssClassName);
                }
            }
        }

        /// <summary>
        /// Raises CssClassExporting only the first time a generated name is seen, and afterwards
        /// returns the handler's chosen name from DocumentElementClassesRenamed; the first
        /// definition seen for a name is the one stored in CssClasses.
        /// </summary>
        private string GetOrRegisterElementClassName(string cssClassName, string cssDefinition)
        {
            if (this.DocumentElementClassesRenamed.ContainsKey(cssClassName))
            {
                cssClassName = this.DocumentElementClassesRenamed[cssClassName];
            }
            else
            {
                CssClassExportingEventArgs args = new CssClassExportingEventArgs(cssClassName, cssDefinition);
                this.Settings.OnCssClassExporting(args);

                this.DocumentElementClassesRenamed.Add(cssClassName, args.ClassName);

                this.CssClasses.Add(args.ClassName, args.ClassDefinition);
                cssClassName = args.ClassName;
            }

            return cssClassName;
        }

        /// <summary>
        /// Appends one declaration in the form "name: value;", for example "font-size: 12px;".
        /// </summary>
        private static void AppendStyleValue(StringBuilder sb, string propertyName, string propertyValue)
        {
            sb.Append(propertyName + ": " + propertyValue + ";");
        }

        /// <summary>
        /// Declarations for the body reset rule: like GetStyleForSpan with local-value checking
        /// always on, but with a plain span tag name, the "font-color" key for the color check, no
        /// background color and no forbidden check on text-decoration.
        /// </summary>
        private string GetDefaultStyleForSpan(SpanProperties spanProps)
        {
            StringBuilder sb = new StringBuilder();

            const string tagName = "span";

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.FontFamilyProperty, tagName, "font-family"))
            {
                AppendStyleValue(sb, "font-family", "'" + spanProps.FontFamily.Source + "'");
            }

            if (!this.Settings.ExportFontStylesAsTags)
            {
                if (!Settings.ExportItalicAsEm)
                {
                    if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.FontStyleProperty, tagName, "font-style"))
                    {
                        AppendStyleValue(sb, "font-style", spanProps.FontStyle.ToString());
                    }
                }

                if (!this.Settings.ExportBoldAsStrong)
                {
                    if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.FontWeightProperty, tagName, "font-weight"))
                    {
                        AppendStyleValue(sb, "font-weight", spanProps.FontWeight.ToString().ToLower());
                    }
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.FontSizeProperty, tagName, "font-size"))
            {
                AppendStyleValue(sb, "font-size", spanProps.FontSize.ToString(CultureInfo.InvariantCulture) + "px");
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.ForeColorProperty, tagName, "font-color"))
            {
                AppendStyleValue(sb, "color", HtmlHelper.ColorToString(spanProps.ForeColor));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.StrikethroughProperty, tagName, "line-through") ||
                HtmlHelper.ShouldExportProperty(this.Settings, spanProps, true, Span.UnderlineDecorationProperty, tagName, "underline"))
            {
                if (spanProps.UnderlineDecoration != UnderlineTypes.None || spanProps.Strikethrough)
                {
                    List<string> decorationStyles = new List<string>();
                    if (spanProps.UnderlineDecoration != UnderlineTypes.None && !Settings.ExportFontStylesAsTags)
                    {
                        decorationStyles.Add("underline");
                    }

                    if (spanProps.Strikethrough)
                    {
                        decorationStyles.Add("line-through");
                    }

                    if (decorationStyles.Count > 0)
                    {
                        AppendStyleValue(sb, "text-decoration", string.Join(" ", decorationStyles.ToArray()));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds inline CSS for span properties. Inside a heading the tag name becomes, for
        /// example, "h2&gt;span", so the settings can allow or forbid properties for spans within
        /// headings. Font style and weight become CSS only when they are not written as tags.
        /// </summary>
        private string GetStyleForSpan(SpanProperties spanProps, bool checkLocalValueSource)
        {
            StringBuilder sb = new StringBuilder();
            string tagName = "span";

            string headingTag;

            if (spanProps.OwnerDocumentElement != null)
            {
                DocumentElement parent = spanProps.OwnerDocumentElement.Parent;
                if (parent != null && this.headingStyleNameRegex.IsMatch(parent.StyleName))
                {
                    headingTag = this.GetHtmlHeadingTag(parent.StyleName);
                    tagName = headingTag + ">" + tagName;
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.FontFamilyProperty, tagName, "font-family"))
            {
                AppendStyleValue(sb, "font-family", "'" + spanProps.FontFamily.Source + "'");
            }

            if (!this.Settings.ExportFontStylesAsTags)
            {
                if (!Settings.ExportItalicAsEm)
                {
                    if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.FontStyleProperty, tagName, "font-style"))
                    {
                        AppendStyleValue(sb, "font-style", spanProps.FontStyle.ToString());
                    }
                }

                if (!this.Settings.ExportBoldAsStrong)
                {
                    if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.FontWeightProperty, tagName, "font-weight"))
                    {
                        AppendStyleValue(sb, "font-weight", spanProps.FontWeight.ToString().ToLower());
                    }
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.FontSizeProperty, tagName, "font-size"))
            {
                AppendStyleValue(sb, "font-size", spanProps.FontSize.ToString(CultureInfo.InvariantCulture) + "px");
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.ForeColorProperty, tagName, "color"))
            {
                AppendStyleValue(sb, "color", HtmlHelper.ColorToString(spanProps.ForeColor));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.HighlightColorProperty, tagName, "background-color"))
            {
				// A highlight with alpha 0 is transparent and is left out, even when the property
				// would otherwise be exported.
				if (spanProps.HighlightColor.A != 0)
				{
					AppendStyleValue(sb, "background-color", HtmlHelper.ColorToString(spanProps.HighlightColor));
				}
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.StrikethroughProperty, tagName, "line-through") ||
                HtmlHelper.ShouldExportProperty(this.Settings, spanProps, checkLocalValueSource, Span.UnderlineDecorationProperty, tagName, "underline"))
            {
                if (spanProps.UnderlineDecoration != UnderlineTypes.None || spanProps.Strikethrough)
                {
                    List<string> decorationStyles = new List<string>();
                    // Underline goes to CSS only when font styles are not exported as u tags;
                    // strikethrough always goes to CSS. For example, an underlined, struck-through
                    // span without tags gives "text-decoration: underline line-through;".
                    if (spanProps.UnderlineDecoration != UnderlineTypes.None && !Settings.ExportFontStylesAsTags)
                    {
                        decorationStyles.Add("underline");
                    }

                    if (spanProps.Strikethrough)
                    {
                        decorationStyles.Add("line-through");
                    }

                    if (decorationStyles.Count > 0 && !HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "text-decoration"))
                    {
                        AppendStyleValue(sb, "text-decoration", string.Join(" ", decorationStyles.ToArray()));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds paragraph CSS with margins in px, indents, line height, alignment, background and
        /// direction. When the paragraph is written as the list tag itself, margin-left and
        /// text-indent are replaced by list-level values; otherwise a list paragraph also gets its
        /// bullet span CSS appended.
        /// </summary>
        private string GetStyleForParagraph(ParagraphProperties parProps, bool checkLocalValueSource, bool isExportedAsListLevelTag)
        {
            StringBuilder sb = new StringBuilder();
            string paragraphTag = "p";

            if (parProps.OwnerDocumentElement != null && this.headingStyleNameRegex.IsMatch(parProps.OwnerDocumentElement.StyleName))
            {
                paragraphTag = this.GetHtmlHeadingTag(parProps.OwnerDocumentElement.StyleName);
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.SpacingBeforeProperty, paragraphTag, "margin-top"))
            {
                AppendStyleValue(sb, "margin-top", string.Format("{0}px", parProps.SpacingBefore.ToString(CultureInfo.InvariantCulture)));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.RightIndentProperty, paragraphTag, "margin-right"))
            {
                AppendStyleValue(sb, "margin-right", string.Format("{0}px", parProps.RightIndent.ToString(CultureInfo.InvariantCulture)));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.SpacingAfterProperty, paragraphTag, "margin-bottom"))
            {
                AppendStyleValue(sb, "margin-bottom", string.Format("{0}px", parProps.SpacingAfter.ToString(CultureInfo.InvariantCulture)));
            }

            if (isExportedAsListLevelTag)
            {
                this.AppendLeftIndentStyleValueOnListLevelElement(parProps, sb);
            }
            else if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.LeftIndentProperty, paragraphTag, "margin-left"))
            {
                AppendStyleValue(sb, "margin-left", string.Format("{0}px", parProps.LeftIndent.ToString(CultureInfo.InvariantCulture)));
            }

            if (isExportedAsListLevelTag)
            {
                this.AppendFirstLineIndentStyleValueOnListLevelElement(sb);
            }
            else if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.FirstLineIndentProperty, paragraphTag, "text-indent"))
            {
                AppendStyleValue(sb, "text-indent", string.Format("{0}px", parProps.FirstLineIndent.ToString(CultureInfo.InvariantCulture)));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.LineSpacingProperty, paragraphTag, "line-height", parProps.LineSpacing) ||
                HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.LineSpacingTypeProperty, paragraphTag, "line-height", parProps.LineSpacing))
            {
                // Auto spacing is written as a unitless multiplier and Exact spacing in px; for
                // example Auto 1.15 gives "line-height: 1.15;" and Exact 20 gives "line-height:
                // 20px;". Other spacing types write nothing.
                switch (parProps.LineSpacingType)
                {
                    case LineSpacingType.Auto:
                        AppendStyleValue(sb, "line-height", string.Format("{0}", parProps.LineSpacing.ToString(CultureInfo.InvariantCulture)));
                        break;
                    case LineSpacingType.Exact:
                        AppendStyleValue(sb, "line-height", string.Format("{0}px", parProps.LineSpacing.ToString(CultureInfo.InvariantCulture)));
                        break;
                }
            }

            // Alignment is mirrored for right-to-left paragraphs before export, for example Left
            // becomes Right.
            var textAlignment = this.GetPropertTextAlignment(parProps);
            string textAlignmentConvertded = textAlignment.ToString().ToLower();
            if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.TextAlignmentProperty, paragraphTag, "text-align", textAlignment))
            {
                AppendStyleValue(sb, "text-align", textAlignmentConvertded);
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, parProps, checkLocalValueSource, Paragraph.BackgroundProperty, paragraphTag, "background-color"))
            {
				if (parProps.Background.A != 0)
				{
					AppendStyleValue(sb, "background-color", HtmlHelper.ColorToStringBlended(parProps.Background));
				}
            }

            if (parProps.FlowDirection == FlowDirection.RightToLeft && !HtmlHelper.IsPropertyForbiddenForExport(this.Settings, paragraphTag, "direction"))
            {
                AppendStyleValue(sb, "direction", "rtl");
            }

            if (!isExportedAsListLevelTag)
            {
                Paragraph paragraph = parProps.OwnerDocumentElement as Paragraph;
                if (paragraph != null && paragraph.IsInList)
                {
                    string listParagraphTagSpanProperties = this.GetListParagraphTagSpanProperties(paragraph);
                    sb.Append(listParagraphTagSpanProperties);
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Span CSS for the paragraph tag of a list item: each bullet property not set locally
        /// takes its value from the paragraph style's span properties (or from a new blank style
        /// when the paragraph has none), and the result is turned into CSS.
        /// </summary>
        private string GetListParagraphTagSpanProperties(Paragraph paragraph)
        {
            bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
            SpanProperties bulletStyleProperties = this.document.ListManager.GetBulletStyleProperties(paragraph);
            SpanProperties paragraphStyle = paragraph.Style == null ? new SpanProperties(new StyleDefinition()) : paragraph.Style.SpanProperties;

            // Take the Bullet style properties..
            foreach (StylePropertyBase propertyBase in bulletStyleProperties.StyleProperties)
            {
                if (propertyBase.ValueSource != RadValueSource.Local)
                {
                    // ..and for all style properties which are not set locally, get the value from the paragraph span properties.
                    StylePropertyBase paragraphSpanProperty = paragraphStyle.GetStyleProperty(propertyBase.PropertyDefinition);
                    object valueOrDefaultAsObject = paragraphSpanProperty.GetValueOrDefaultAsObject();
                    propertyBase.SetValue(valueOrDefaultAsObject);
                }
            }

            string styleForSpan = this.GetStyleForSpan(bulletStyleProperties, appendMetadata);

            return styleForSpan;
        }

        private void AppendFirstLineIndentStyleValueOnListLevelElement(StringBuilder sb)
        {
            const string tagName = "p";
            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "text-indent"))
			{
				AppendStyleValue(sb, "text-indent", "0px");
			}
        }

        /// <summary>
        /// For list-level output the first-line indent is folded into the left margin; for example
        /// LeftIndent 48 and FirstLineIndent -24 give "margin-left: 24px;", paired with text-indent
        /// 0px.
        /// </summary>
        private void AppendLeftIndentStyleValueOnListLevelElement(ParagraphProperties parProps, StringBuilder sb)
        {
            const string tagName = "p";
            Paragraph paragraph = parProps.OwnerDocumentElement as Paragraph;
            if (paragraph != null && !HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "margin-left"))
            {
                double totalLeftIndent = paragraph.LeftIndent + paragraph.FirstLineIndent;
                AppendStyleValue(sb, "margin-left", string.Format("{0}px", totalLeftIndent.ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// Swaps Left and Right for right-to-left paragraphs; Center, Justify and left-to-right
        /// values pass through unchanged.
        /// </summary>
        private RadTextAlignment GetPropertTextAlignment(ParagraphProperties paragraph)
        {
            if (paragraph.FlowDirection == FlowDirection.RightToLeft)
            {
                return paragraph.TextAlignment == RadTextAlignment.Left ? RadTextAlignment.Right : paragraph.TextAlignment == RadTextAlignment.Right ? RadTextAlignment.Left : paragraph.TextAlignment;
            }
            else
            {
                return paragraph.TextAlignment;
            }
        }

        /// <summary>
        /// Writes a style element only when there are registered classes or reset rules. The p and
        /// body reset rules come before the class rules, so classes override them.
        /// </summary>
        private void ExportStyles()
		{
            if (this.CssClasses.Count > 0 || this.ShouldExportResetCss())
            {
                this.writer.StartTag("style");
                this.writer.AddAttribute("type", "text/css");

                if (this.ShouldExportResetCss())
                {
                    this.ExportResetCss();
                }

                try
                {
                    foreach (string key in this.CssClasses.Keys)
                    {
                        this.ExportCssRule("." + key, this.CssClasses[key]);
                    }

                    this.writer.WriteValue("\r\n");
                }
                finally
                {
                    this.writer.EndTag();
                }
            }
		}

        /// <summary>
        /// Writes one rule as raw text, for example "\r\n.p_1A2B { margin-top: 0px; } ", so the CSS
        /// is not escaped by the writer.
        /// </summary>
        private void ExportCssRule(string key, string value)
        {
            this.writer.WriteRawValue("\r\n");
            this.writer.WriteRawValue(key);
            this.writer.WriteRawValue(" { ");
            this.writer.WriteRawValue(value);
            this.writer.WriteRawValue(" } ");
        }

        /// <summary>
        /// Reset rules built from the document's default style: a p rule from its paragraph
        /// properties, without local-value filtering, and a body rule from its span properties.
        /// </summary>
        private void ExportResetCss()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.GetStyleForParagraph(this.document.Style.ParagraphProperties, false, false));

            this.ExportCssRule("p", sb.ToString());

            sb.Clear();
            sb.Append(this.GetDefaultStyleForSpan(this.document.Style.SpanProperties));

            this.ExportCssRule("body", sb.ToString());
        }

        /// <summary>
        /// Local-style metadata prefix for element classes, present only with metadata export and
        /// ExportStyleMetadata both on; otherwise empty.
        /// </summary>
        private string GetStyleMetadataForElement()
        {
            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata && this.Settings.ExportStyleMetadata)
            {
                StringBuilder sb = new StringBuilder();
                AppendStyleValue(sb, HtmlFormatProvider.METADATA_CSS_STYLE_TYPE, HtmlFormatProvider.METADATA_CSS_STYLE_TYPE_LOCAL);

                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Reset CSS is skipped only when repository styles are not exported and styles are inline;
        /// any other combination writes it.
        /// </summary>
        private bool ShouldExportResetCss()
        {
            return this.Settings.StyleRepositoryExportMode != StyleRepositoryExportMode.DontExportStyles || this.Settings.StylesExportMode != StylesExportMode.Inline;
        }

        /// <summary>
        /// Cell borders come from the table's border grid, so a cell gets the borders resolved for
        /// its edges rather than only its own properties.
        /// </summary>
        private TableCellBorders GetActualCellBorders(TableCell cell)
        {
            Table table = cell.Row.Table;

            TableBorderGrid borderGrid = table.GetTableBorderGrid(true);

            var left = borderGrid.GetLeftBorderItemForCell(cell).Border;
            var right = borderGrid.GetRightBorderItemForCell(cell).Border;
            var top = borderGrid.GetTopBorderItemForCell(cell).Border;
            var bottom = borderGrid.GetBottomBorderItemForCell(cell).Border;

            return new TableCellBorders(left, top, right, bottom);
        }

        /// <summary>
        /// Grid row just below the cell; for example a cell at grid row 2 spanning 2 rows gives 4.
        /// </summary>
        private int GetTableCellBottom(TableCell cell)
        {
            return cell.GridRowIndex + cell.RowSpan;
        }

        /// <summary>
        /// Largest cell bottom in the table; for three rows of single-row cells it is 3, and cells
        /// reaching that value form the bottom edge.
        /// </summary>
        private int GetTableBottomGridIndex(Table table)
        {
            int tableBottomGridIndex = 0;

            foreach (TableRow row in table.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    tableBottomGridIndex = Math.Max(this.GetTableCellBottom(cell), tableBottomGridIndex);
                }
            }

            return tableBottomGridIndex;
        }

        /// <summary>
        /// Writes a table as table/tr/td with rowspan and colspan only when not 1. Right-to-left
        /// tables are wrapped in a right-aligned div and get dir RTL. Each cell's blocks are
        /// exported recursively, with list state of their own.
        /// </summary>
        private void ExportTable(Table table)
        {
            table.RecalculateGridIndexes();
            table.EnsureProperTableGridColumnsCount();
            int tableBottomGridIndex = this.GetTableBottomGridIndex(table);

            if (table.FlowDirection == FlowDirection.RightToLeft)
            {
                this.writer.StartTag("div");
                this.writer.AddAttribute("align", "right");
            }

            this.writer.StartTag("table");

            if (table.FlowDirection == FlowDirection.RightToLeft)
            {
                this.writer.AddAttribute("dir", "RTL");
            }

            this.AddStyleForTable(table);

            foreach (TableRow row in table.Rows)
            {
                this.writer.StartTag("tr");

                this.AddStyleForTableRow(row);

                foreach (TableCell cell in row.Cells)
                {
                    this.writer.StartTag("td");

                    this.AddStyleForTableCell(table, cell, tableBottomGridIndex == this.GetTableCellBottom(cell));

                    if (table.FlowDirection == FlowDirection.RightToLeft)
                    {
                        this.writer.AddAttribute("align", "right");
                    }
                    else
                    {
                        this.writer.AddAttribute("align", "left");
                    }

                    this.writer.AddAttribute("valign", "top");

                    if (cell.RowSpan != 1)
                    {
                        this.writer.AddAttribute("rowspan", cell.RowSpan.ToString());
                    }

                    if (cell.ColumnSpan != 1)
                    {
                        this.writer.AddAttribute("colspan", cell.ColumnSpan.ToString());
                    }

                    this.ExportBlockContainer(cell);

                    this.writer.EndTag();
                }

                this.writer.EndTag();
            }

            this.writer.EndTag();

            if (table.FlowDirection == FlowDirection.RightToLeft)
            {
                this.writer.EndTag();
            }
        }

        /// <summary>
        /// Writes the table's class or style attribute as decided by GetExportStyleForTable.
        /// </summary>
        internal void AddStyleForTable(Table table)
        {
            ExportStyle exportStyle = this.GetExportStyleForTable(table);

            this.WriteExportStyle(exportStyle);
        }

        /// <summary>
        /// In Preserve mode this reads the class FillStyles registered for the table; the indexer
        /// throws if none was registered. A fixed-structure table with no other class falls back to
        /// its StyleName as class, and any class replaces an inline style.
        /// </summary>
        internal ExportStyle GetExportStyleForTable(Table table)
        {
            ExportStyle exportStyle = new ExportStyle();

            string classes = string.Empty;

            if (this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata)
            {
                classes = this.GetClassesForElement(table);
            }

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                classes += this.DocumentElementClasses[table];
            }
            else if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                TableProperties properties = table.Properties as TableProperties;
                if (properties != null)
                {
                    bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
                    string content = this.GetStyleForTable(properties, appendMetadata);

                    if (!string.IsNullOrEmpty(content))
                    {
                        exportStyle.StyleType = ExportStyleTypes.Style;
                        exportStyle.Content = content;
                    }
                }
            }

            if (string.IsNullOrEmpty(classes) && table.HasFixedStructure && !String.IsNullOrEmpty(table.StyleName))
            {
                classes += table.StyleName;
            }

            if (!string.IsNullOrEmpty(classes))
            {
                exportStyle.StyleType = ExportStyleTypes.Class;
                exportStyle.Content = classes;
            }

            return exportStyle;
        }

        /// <summary>
        /// Writes the row's class or style attribute as decided by GetExportStyleForTableRow.
        /// </summary>
        internal void AddStyleForTableRow(TableRow tableRow)
        {
            ExportStyle exportStyle = this.GetExportStyleForTableRow(tableRow);

            this.WriteExportStyle(exportStyle);
        }

        /// <summary>
        /// In Preserve mode rows use their tr_ class; in Inline mode they get only a height style
        /// when the height is positive.
        /// </summary>
        internal ExportStyle GetExportStyleForTableRow(TableRow tableRow)
        {
            ExportStyle exportStyle = new ExportStyle();

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                string classes = this.DocumentElementClasses[tableRow];

                if (!string.IsNullOrEmpty(classes))
                {
                    exportStyle.StyleType = ExportStyleTypes.Class;
                    exportStyle.Content = classes;
                }
            }
            else if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                string content = this.GetStyleForTableRow(tableRow);

                if (!string.IsNullOrEmpty(content))
                {
                    exportStyle.StyleType = ExportStyleTypes.Style;
                    exportStyle.Content = content;
                }
            }

            return exportStyle;
        }

        /// <summary>
        /// Writes the cell's class or style attribute as decided by GetExportStyleForTableCell.
        /// </summary>
        internal void AddStyleForTableCell(Table table, TableCell tableCell, bool isBottomCell)
        {
            ExportStyle exportStyle = this.GetExportStyleForTableCell(tableCell, table, isBottomCell);

            this.WriteExportStyle(exportStyle);
        }

        /// <summary>
        /// The StyleType is set in both modes even when the content is empty; WriteExportStyle then
        /// writes nothing.
        /// </summary>
        internal ExportStyle GetExportStyleForTableCell(TableCell tableCell, Table table, bool isBottomCell)
        {
            ExportStyle exportStyle = new ExportStyle();

            if (this.Settings.StylesExportMode == StylesExportMode.Preserve)
            {
                exportStyle.StyleType = ExportStyleTypes.Class;
                exportStyle.Content = this.DocumentElementClasses[tableCell];
            }
            else if (this.Settings.StylesExportMode == StylesExportMode.Inline)
            {
                exportStyle.StyleType = ExportStyleTypes.Style;
                exportStyle.Content = this.GetStyleForTableCell(table, tableCell, isBottomCell);
            }

            return exportStyle;
        }

        /// <summary>
        /// Table CSS: four borders, then either border-spacing (only for non-zero, exportable
        /// spacing) or border-collapse: collapse when the border-spacing property is not forbidden,
        /// then layout, width in % or px, background and left indent. Background and indent are
        /// checked without local-value filtering.
        /// </summary>
        private string GetStyleForTable(TableProperties tableProperties, bool checkLocalValueSource)
        {
            StringBuilder sb = new StringBuilder();

            string tagName = "table";

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.BordersProperty, tagName, "border-left"))
            {
                AppendStyleValue(sb, "border-left", HtmlHelper.BorderToCssString(tableProperties.Borders.Left));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.BordersProperty, tagName, "border-top"))
            {
                AppendStyleValue(sb, "border-top", HtmlHelper.BorderToCssString(tableProperties.Borders.Top));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.BordersProperty, tagName, "border-right"))
            {
                AppendStyleValue(sb, "border-right", HtmlHelper.BorderToCssString(tableProperties.Borders.Right));
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.BordersProperty, tagName, "border-bottom"))
            {
                AppendStyleValue(sb, "border-bottom", HtmlHelper.BorderToCssString(tableProperties.Borders.Bottom));
            }

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "border-spacing"))
            {
                if (tableProperties.CellSpacing != 0
                    && HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.CellSpacingProperty, tagName, "border-spacing"))
                {
                    AppendStyleValue(sb, "border-spacing", HtmlHelper.DipToPixelCssString(tableProperties.CellSpacing));
                }
                else
                {
                    AppendStyleValue(sb, "border-collapse", "collapse");
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.LayoutModeProperty, tagName, "table-layout"))
            {
                if (tableProperties.LayoutMode == TableLayoutMode.Fixed)
                {
                    AppendStyleValue(sb, "table-layout", "fixed");
                }
                else if (tableProperties.LayoutMode == TableLayoutMode.AutoFit)
                {
                    AppendStyleValue(sb, "table-layout", "auto");
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, checkLocalValueSource, Table.PreferredWidthProperty, tagName, "width"))
            {
                if (tableProperties.PreferredWidth != null && tableProperties.PreferredWidth.Type != TableWidthUnitType.Auto)
                {
                    if (tableProperties.PreferredWidth.Type == TableWidthUnitType.Percent)
                    {
                        AppendStyleValue(sb, "width", tableProperties.PreferredWidth.Value + "%");
                    }
                    else if (tableProperties.PreferredWidth.Type == TableWidthUnitType.Fixed)
                    {
                        AppendStyleValue(sb, "width", tableProperties.PreferredWidth.Value + "px");
                    }
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, false, Table.BackgroundProperty, tagName, "background-color"))
            {
				if (tableProperties.Background.A != 0)
				{
					AppendStyleValue(sb, "background-color", HtmlHelper.ColorToStringBlended(tableProperties.Background));
				}
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, tableProperties, false, Table.TableIndentProperty, tagName, "margin-left"))
            {
                if (tableProperties.TableIndent != 0)
                {
                    AppendStyleValue(sb, "margin-left", HtmlHelper.DipToPixelCssString(tableProperties.TableIndent));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Only a positive row height is exported, for example "height: 30px;".
        /// </summary>
        private string GetStyleForTableRow(TableRow tableRow)
        {
            StringBuilder sb = new StringBuilder();
            const string tagName = "tr";

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "height"))
            {
                double height = ((TableRowProperties)tableRow.Properties).Height;
                if (height > 0)
                {
                    AppendStyleValue(sb, "height", height.ToString(CultureInfo.InvariantCulture) + "px");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Cell CSS: the four resolved borders are always written unless forbidden, padding in top,
        /// right, bottom, left order when it differs from the default, the width across spanned
        /// columns, the background color and the vertical alignment.
        /// </summary>
        private string GetStyleForTableCell(Table table, TableCell tableCell, bool isBottomCell)
        {
            StringBuilder sb = new StringBuilder();

            DocumentElementPropertiesBase propertyStorage = tableCell.Properties;
            const string tagName = "td";
            TableCellBorders actualBorders = this.GetActualCellBorders(tableCell);

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "border-left"))
            {
                AppendStyleValue(sb, "border-left", HtmlHelper.BorderToCssString(actualBorders.Left));
            }

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "border-top"))
            {
                AppendStyleValue(sb, "border-top", HtmlHelper.BorderToCssString(actualBorders.Top));
            }

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "border-right"))
            {
                AppendStyleValue(sb, "border-right", HtmlHelper.BorderToCssString(actualBorders.Right));
            }

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "border-bottom"))
            {
                AppendStyleValue(sb, "border-bottom", HtmlHelper.BorderToCssString(actualBorders.Bottom));
            }

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "padding"))
            {
                if (HtmlDefaultValues.IsDefaultValue(tagName, "padding", tableCell.Padding.All) == false)
                {
                    AppendStyleValue(sb, "padding", HtmlHelper.DipToPixelCssString(tableCell.Padding.Top)
                        + " " + HtmlHelper.DipToPixelCssString(tableCell.Padding.Right)
                        + " " + HtmlHelper.DipToPixelCssString(tableCell.Padding.Bottom)
                        + " " + HtmlHelper.DipToPixelCssString(tableCell.Padding.Left));
                }
            }

            if (!HtmlHelper.IsPropertyForbiddenForExport(this.Settings, tagName, "width"))
            {
                TableWidthUnit totalTableCellWidth = this.GetTotalTableCellWidth(table, tableCell);
                if (totalTableCellWidth != null)
                {
                    if (totalTableCellWidth.Type == TableWidthUnitType.Percent)
                    {
                        // Percent widths are truncated to whole numbers, for example 33.3 gives
                        // "33%"; fixed widths keep their fraction in px.
                        AppendStyleValue(sb, "width", ((int)totalTableCellWidth.Value).ToString(CultureInfo.InvariantCulture) + "%");
                    }
                    else if (totalTableCellWidth.Type == TableWidthUnitType.Fixed)
                    {
                        AppendStyleValue(sb, "width", totalTableCellWidth.Value.ToString(CultureInfo.InvariantCulture) + "px");
                    }
                }
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, propertyStorage, false, TableCell.BackgroundProperty, tagName, "background-color"))
            {
				if (tableCell.Background.A != 0)
				{
					AppendStyleValue(sb, "background-color", HtmlHelper.ColorToStringBlended(tableCell.Background));
				}
            }

            if (HtmlHelper.ShouldExportProperty(this.Settings, propertyStorage, false, TableCell.BackgroundProperty, tagName, "vertical-align"))
            {
                AppendStyleValue(sb, "vertical-align", HtmlHelper.VerticalAlignmentToString(tableCell.VerticalAlignment));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Width lookup for the first column: the grid column's preferred width, then the cell's
        /// preferred width, then the column's actual width. Each further spanned column adds its
        /// preferred width or its actual width, keeping the first column's unit type; for example
        /// 30% spanning a 20% column gives 50%.
        /// </summary>
        private TableWidthUnit GetTotalTableCellWidth(Table table, TableCell tableCell)
        {
            TableWidthUnit cellWidth = table.Grid.Columns[tableCell.GridColumnIndex].PreferredWidth;
            if (cellWidth == null)
            {
                cellWidth = tableCell.PreferredWidth;
            }
            if (cellWidth == null)
            {
                cellWidth = new TableWidthUnit(table.Grid.Columns[tableCell.GridColumnIndex].Width);
            }

            if (tableCell.ColumnSpan > 1)
            {
                for (int i = tableCell.GridColumnIndex + 1; i < tableCell.ColumnSpan + tableCell.GridColumnIndex; i++)
                {
                    TableWidthUnit columnWidth = table.Grid.Columns[i].PreferredWidth;
                    if (columnWidth == null)
                    {
                        columnWidth = new TableWidthUnit(table.Grid.Columns[i].Width);
                    }

                    cellWidth = new TableWidthUnit(cellWidth.Type, cellWidth.Value + columnWidth.Value);
                }
            }

            return cellWidth;
        }

        /// <summary>
        /// Unlike paragraphs and spans, tables, rows and cells always get a class, even when their
        /// CSS is empty, because the Preserve-mode lookups index these entries directly.
        /// </summary>
        private void RegisterStyle(Table table)
        {
            TableProperties properties = table.Properties as TableProperties;
            if (properties == null)
            {
                return;
            }

            bool appendMetadata = this.Settings.StyleRepositoryExportMode == StyleRepositoryExportMode.WithMetadata;
            string styleMetadata = this.GetStyleMetadataForElement();
            string content = styleMetadata + this.GetStyleForTable(properties, appendMetadata);

            string cssClassName = "tbl_" + content.GetHashCode().ToString("X");
            cssClassName = this.GetOrRegisterElementClassName(cssClassName, content);
            this.DocumentElementClasses.Add(table, cssClassName);
        }

        private void RegisterStyle(TableRow tableRow)
        {
            string styleMetadata = this.GetStyleMetadataForElement();
            string content = styleMetadata + this.GetStyleForTableRow(tableRow);

            string cssClassName = "tr_" + content.GetHashCode().ToString("X");
            cssClassName = this.GetOrRegisterElementClassName(cssClassName, content);
            this.DocumentElementClasses.Add(tableRow, cssClassName);
        }

        /// <summary>
        /// Cells are registered with their computed CSS, so cells with identical borders, padding
        /// and width share one tc_ class.
        /// </summary>
        private void RegisterStyle(Table table, TableCell tableCell, bool isBottomCell)
        {
            string styleMetadata = this.GetStyleMetadataForElement();
            string content = styleMetadata + this.GetStyleForTableCell(table, tableCell, isBottomCell);

            string cssClassName = "tc_" + content.GetHashCode().ToString("X");
            cssClassName = this.GetOrRegisterElementClassName(cssClassName, content);
            this.DocumentElementClasses.Add(tableCell, cssClassName);
        }
    }
}
