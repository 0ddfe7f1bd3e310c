using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// How the elements of the document find their styles, written from the callers (the element properties' StyleName
    /// and Style setters, RaiseDocumentElementAdded, the main document change): a style name is looked up in the
    /// repository (built-in styles are added on first use), a name the repository lacks waits for its style, and a
    /// style keeps the list of the elements that use it.
    /// </summary>
    public partial class RadDocument
    {
        internal static void OnElementStyleChanged(RadDocument document, IElementWithStyle element, StyleDefinition oldStyle)
        {
            if (oldStyle != null)
            {
                oldStyle.ReferencedElements.Remove(element);
            }

            StyleDefinition newStyle = element.Style;
            if (newStyle != null)
            {
                if (!newStyle.ReferencedElements.Contains(element))
                {
                    newStyle.ReferencedElements.Add(element);
                }

                if (document != null && !string.IsNullOrEmpty(newStyle.Name))
                {
                    document.StyleRepository.EnsureStyleRegistered(newStyle);
                }
            }
        }

        internal void OnDocumentElementStyleNameChanging(IElementWithStyle element)
        {
            this.StyleRepository.UnregisterElementWaitingForStyle(element);
        }

        internal void OnDocumentElementStyleNameChanged(IElementWithStyle element)
        {
            if (string.IsNullOrEmpty(element.StyleName))
            {
                element.Style = null;
                return;
            }

            this.UpdateStyleOfElement(element);
        }

        /// <summary>
        /// An element that holds a style keeps it (registered here); one that only names a style gets it from the
        /// repository, or waits for it.
        /// </summary>
        internal void UpdateStyleOfElement(IElementWithStyle element)
        {
            if (element.Style != null && element.Style.Name == element.StyleName)
            {
                this.EnsureElementStyleInDocument(element);
                return;
            }

            if (string.IsNullOrEmpty(element.StyleName))
            {
                return;
            }

            StyleDefinition style = this.StyleRepository.GetValueOrNull(element.StyleName, true);
            if (style == null)
            {
                this.StyleRepository.RegisterElementWaitingForStyle(element);
            }
            else
            {
                element.Style = style;
            }
        }

        /// <summary>
        /// An element that names no style takes the default style of its kind: Normal for paragraphs, the normal table
        /// style for tables; spans keep none.
        /// </summary>
        internal void UpdateElementDefaultStyle(DocumentElement documentElement)
        {
            if (documentElement.Properties == null)
            {
                return;
            }

            StyleType? type = StyleDefinition.GetStyleTypeForElement(documentElement.Properties);
            string styleName = null;
            if (type == StyleType.Paragraph)
            {
                styleName = RadDocumentDefaultStyles.NormalStyleName;
            }
            else if (type == StyleType.Table)
            {
                styleName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            }

            if (styleName != null)
            {
                documentElement.Style = this.StyleRepository.GetValueOrNull(styleName, true);
            }
        }

        private void StyleRepository_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.StylesUpdateSuspended)
            {
                return;
            }

            foreach (Section section in this.Sections)
            {
                section.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// After loading, the styles read into <see cref="Styles"/> join the repository (a loaded style replaces the
        /// built-in one of its name), and every element that names a style is bound to it.
        /// </summary>
        private void RebuildStyleRepository(RadDocument document)
        {
            if (document.Styles != null)
            {
                foreach (StyleDefinition style in document.Styles)
                {
                    if (style != null && !string.IsNullOrEmpty(style.Name))
                    {
                        document.StyleRepository.Add(style);
                    }
                }

                document.Styles.Clear();
            }

            foreach (DocumentElement child in document.EnumerateChildrenOfType<DocumentElement>())
            {
                document.CheckForNotRegisteredStyles(child);
            }
        }

        /// <summary>
        /// The document style gives paragraphs a spacing of 12 after them (as the default document style does); the
        /// other properties fall back to the defaults of their definitions.
        /// </summary>
        internal void EnsureDocumentDefaultValues()
        {
            if (this.Style != null)
            {
                this.Style.ParagraphProperties.SpacingAfter = 12;
            }
        }

        /// <summary>
        /// The bibliographic styles the document knows start with the one style this assembly has (ISO 690, first
        /// element and date), which is also the selected one until another is chosen.
        /// </summary>
        private void EnsureBibliographicReferenceStyles()
        {
            if (this.bibliographicStyles == null)
            {
                this.bibliographicStyles = new Dictionary<string, BibliographicReferenceStyleBase>();
                BibliographicReferenceStyleBase style = new ISO690_FirstElementAndDateStyle();
                this.bibliographicStyles.Add(style.Key, style);
            }

            if (this.selectedBibliographicStyle == null)
            {
                foreach (BibliographicReferenceStyleBase style in this.bibliographicStyles.Values)
                {
                    this.selectedBibliographicStyle = style;
                    this.selectedBibliographicStyleName = style.Key;
                    break;
                }
            }
        }

        internal void CallOnDocumentCollectionChanged()
        {
            this.cache.Invalidate();
            this.InvalidateRevisionsCache();
            this.CallOnDocumentContentChanged();
        }

        /// <summary>
        /// Gives the text from <paramref name="startIndex"/> in the first box to <paramref name="endIndex"/> in the last
        /// box spans of its own (the boxes are split at the two offsets, and boxes that shared a span with the text
        /// outside get a new one) and applies <paramref name="updateSpan"/> to each of them once.
        /// </summary>
        private void CreateNewSpan(UpdateDocumentElementDelegate<Span> updateSpan, InlineLayoutBox firstBox, int startIndex, InlineLayoutBox lastBox, int endIndex)
        {
            SpanLayoutBox lastSpanBox = lastBox as SpanLayoutBox;
            if (lastSpanBox != null && endIndex > 0 && endIndex < lastSpanBox.Text.Length)
            {
                lastSpanBox.SplitSpanByIndex(endIndex, false);
            }
            else if (lastBox != firstBox && endIndex == 0)
            {
                lastBox = (InlineLayoutBox)lastBox.GetPreviousSibling();
                lastSpanBox = lastBox as SpanLayoutBox;
            }

            SpanLayoutBox firstSpanBox = firstBox as SpanLayoutBox;
            if (firstSpanBox != null && startIndex > 0 && startIndex < firstSpanBox.Text.Length)
            {
                firstSpanBox.SplitSpanByIndex(startIndex, true);
            }
            else if (firstSpanBox != null && firstBox != lastBox && startIndex > 0 && startIndex == firstSpanBox.Text.Length)
            {
                firstBox = (InlineLayoutBox)firstBox.GetNextSibling();
                firstSpanBox = firstBox as SpanLayoutBox;
            }

            if (firstSpanBox != null && firstSpanBox.GetPreviousSibling() is SpanLayoutBox
                && ((SpanLayoutBox)firstSpanBox.GetPreviousSibling()).AssociatedSpan == firstSpanBox.AssociatedSpan)
            {
                this.LinkSpanLayoutBoxesWithSameAssociatedSpan(firstSpanBox);
            }

            if (lastSpanBox != null && lastSpanBox.GetNextSibling() is SpanLayoutBox
                && ((SpanLayoutBox)lastSpanBox.GetNextSibling()).AssociatedSpan == lastSpanBox.AssociatedSpan)
            {
                this.LinkSpanLayoutBoxesWithSameAssociatedSpan((SpanLayoutBox)lastSpanBox.GetNextSibling());
            }

            HashSet<Span> updated = new HashSet<Span>();
            LayoutBox box = firstBox;
            while (box != null)
            {
                SpanLayoutBox spanBox = box as SpanLayoutBox;
                if (spanBox != null && spanBox.AssociatedSpan != null && updated.Add(spanBox.AssociatedSpan))
                {
                    updateSpan(spanBox.AssociatedSpan);
                    spanBox.InvalidateMeasureUpToTheRoot();
                }

                if (box == lastBox)
                {
                    break;
                }

                box = box.GetNextSibling();
            }
        }
    }
}
