using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A section of a document: blocks laid out on pages of one size, margin and orientation,
    /// with its own headers and footers (or those of the section before it) and its own note
    /// numbering.
    /// </summary>
    [ContentProperty("Blocks")]
    public class Section : BlockContainerBase
    {
        public static readonly StylePropertyDefinition<Size?, SectionProperties> PageSizeProperty = new StylePropertyDefinition<Size?, SectionProperties>(
            "PageSize",
            StylePropertyOptions.AffectsLayout,
            p => p.pageSizeProperty,
            DocumentDefaultSettings.DEFAULT_PAGE_SIZE);

        public static readonly StylePropertyDefinition<Padding?, SectionProperties> PageMarginProperty = new StylePropertyDefinition<Padding?, SectionProperties>(
            "PageMargin",
            StylePropertyOptions.AffectsLayout,
            p => p.pageMarginProperty,
            DocumentDefaultSettings.DEFAULT_PAGE_MARGIN);

        public static readonly StylePropertyDefinition<PageOrientation?, SectionProperties> PageOrientationProperty = new StylePropertyDefinition<PageOrientation?, SectionProperties>(
            "PageOrientation",
            StylePropertyOptions.AffectsLayout,
            p => p.pageOrientationProperty,
            PageOrientation.Portrait);

        public static readonly StylePropertyDefinition<SectionBreakType?, SectionProperties> PreviousSectionBreakTypeProperty = new StylePropertyDefinition<SectionBreakType?, SectionProperties>(
            "PreviousSectionBreakType",
            StylePropertyOptions.AffectsLayout,
            p => p.previousSectionBreakTypeProperty,
            SectionBreakType.NextPage);

        public static readonly StylePropertyDefinition<ListNumberingFormat?, SectionProperties> FootnotesNumberingFormatProperty = new StylePropertyDefinition<ListNumberingFormat?, SectionProperties>(
            "FootnotesNumberingFormat",
            StylePropertyOptions.AffectsLayout,
            p => p.footnotesNumberingFormatProperty,
            ListNumberingFormat.Decimal);

        public static readonly StylePropertyDefinition<int?, SectionProperties> FootnotesFirstNumberProperty = new StylePropertyDefinition<int?, SectionProperties>(
            "FootnotesFirstNumber",
            StylePropertyOptions.AffectsLayout,
            p => p.footnotesFirstNumberProperty,
            1);

        public static readonly StylePropertyDefinition<NumberingRestartType?, SectionProperties> FootnotesNumberingRestartTypeProperty = new StylePropertyDefinition<NumberingRestartType?, SectionProperties>(
            "FootnotesNumberingRestartType",
            StylePropertyOptions.AffectsLayout,
            p => p.footnotesNumberingRestartTypeProperty,
            NumberingRestartType.Continuous);

        public static readonly StylePropertyDefinition<ListNumberingFormat?, SectionProperties> EndnotesNumberingFormatProperty = new StylePropertyDefinition<ListNumberingFormat?, SectionProperties>(
            "EndnotesNumberingFormat",
            StylePropertyOptions.AffectsLayout,
            p => p.endnotesNumberingFormatProperty,
            ListNumberingFormat.LowerRoman);

        public static readonly StylePropertyDefinition<int?, SectionProperties> EndnotesFirstNumberProperty = new StylePropertyDefinition<int?, SectionProperties>(
            "EndnotesFirstNumber",
            StylePropertyOptions.AffectsLayout,
            p => p.endnotesFirstNumberProperty,
            1);

        public static readonly StylePropertyDefinition<NumberingRestartType?, SectionProperties> EndnotesNumberingRestartTypeProperty = new StylePropertyDefinition<NumberingRestartType?, SectionProperties>(
            "EndnotesNumberingRestartType",
            StylePropertyOptions.AffectsLayout,
            p => p.endnotesNumberingRestartTypeProperty,
            NumberingRestartType.Continuous);

        public static readonly StylePropertyDefinition<int?, SectionProperties> HeaderTopMarginProperty = new StylePropertyDefinition<int?, SectionProperties>(
            "HeaderTopMargin",
            StylePropertyOptions.AffectsLayout,
            p => p.headerTopMarginProperty,
            48);

        public static readonly StylePropertyDefinition<int?, SectionProperties> FooterBottomMarginProperty = new StylePropertyDefinition<int?, SectionProperties>(
            "FooterBottomMargin",
            StylePropertyOptions.AffectsLayout,
            p => p.footerBottomMarginProperty,
            48);

        public static readonly StylePropertyDefinition<bool?, SectionProperties> HasDifferentFirstPageHeaderFooterProperty = new StylePropertyDefinition<bool?, SectionProperties>(
            "HasDifferentFirstPageHeaderFooter",
            StylePropertyOptions.AffectsLayout,
            p => p.hasDifferentFirstPageHeaderFooterProperty,
            false);

        public static readonly StylePropertyDefinition<SectionColumnCollection, SectionProperties> ColumnsProperty = new StylePropertyDefinition<SectionColumnCollection, SectionProperties>(
            "Columns",
            StylePropertyOptions.AffectsLayout,
            p => p.columnsProperty,
            new SectionColumnCollection());

        private readonly SectionProperties properties;
        private readonly Headers headers = new Headers();
        private readonly Footers footers = new Footers();
        private int? firstPageNumber;

        public Section()
        {
            this.properties = new SectionProperties(this);
        }

        /// <summary>
        /// Occurs when a header or footer of the section, or the way they are chosen, changes.
        /// </summary>
        public event EventHandler HeadersFootersChanged;

        [XamlSerializable]
        public Size PageSize
        {
            get
            {
                return this.properties.PageSize;
            }

            set
            {
                this.properties.PageSize = value;
            }
        }

        [XamlSerializable]
        public Padding PageMargin
        {
            get
            {
                return this.properties.PageMargin;
            }

            set
            {
                this.properties.PageMargin = value;
            }
        }

        [XamlSerializable]
        public PageOrientation PageOrientation
        {
            get
            {
                return this.properties.PageOrientation;
            }

            set
            {
                this.properties.PageOrientation = value;
            }
        }

        [XamlSerializable]
        public SectionBreakType PreviousSectionBreakType
        {
            get
            {
                return this.properties.PreviousSectionBreakType;
            }

            set
            {
                this.properties.PreviousSectionBreakType = value;
            }
        }

        [XamlSerializable]
        public ListNumberingFormat FootnotesNumberingFormat
        {
            get
            {
                return this.properties.FootnotesNumberingFormat;
            }

            set
            {
                this.properties.FootnotesNumberingFormat = value;
            }
        }

        [XamlSerializable]
        public int FootnotesFirstNumber
        {
            get
            {
                return this.properties.FootnotesFirstNumber;
            }

            set
            {
                this.properties.FootnotesFirstNumber = value;
            }
        }

        [XamlSerializable]
        public NumberingRestartType FootnotesNumberingRestartType
        {
            get
            {
                return this.properties.FootnotesNumberingRestartType;
            }

            set
            {
                this.properties.FootnotesNumberingRestartType = value;
            }
        }

        [XamlSerializable]
        public ListNumberingFormat EndnotesNumberingFormat
        {
            get
            {
                return this.properties.EndnotesNumberingFormat;
            }

            set
            {
                this.properties.EndnotesNumberingFormat = value;
            }
        }

        [XamlSerializable]
        public int EndnotesFirstNumber
        {
            get
            {
                return this.properties.EndnotesFirstNumber;
            }

            set
            {
                this.properties.EndnotesFirstNumber = value;
            }
        }

        [XamlSerializable]
        public NumberingRestartType EndnotesNumberingRestartType
        {
            get
            {
                return this.properties.EndnotesNumberingRestartType;
            }

            set
            {
                this.properties.EndnotesNumberingRestartType = value;
            }
        }

        [XamlSerializable]
        public int HeaderTopMargin
        {
            get
            {
                return this.properties.HeaderTopMargin;
            }

            set
            {
                this.properties.HeaderTopMargin = value;
            }
        }

        [XamlSerializable]
        public int FooterBottomMargin
        {
            get
            {
                return this.properties.FooterBottomMargin;
            }

            set
            {
                this.properties.FooterBottomMargin = value;
            }
        }

        [XamlSerializable]
        public bool HasDifferentFirstPageHeaderFooter
        {
            get
            {
                return this.properties.HasDifferentFirstPageHeaderFooter;
            }

            set
            {
                this.properties.HasDifferentFirstPageHeaderFooter = value;
            }
        }

        [XamlSerializable]
        public SectionColumnCollection Columns
        {
            get
            {
                return this.properties.Columns;
            }

            set
            {
                this.properties.Columns = value;
            }
        }

        /// <summary>
        /// Gets or sets the page margin as laid out with the page orientation.
        /// </summary>
        public Padding ActualPageMargin
        {
            get
            {
                return this.properties.ActualPageMargin;
            }

            set
            {
                this.properties.ActualPageMargin = value;
            }
        }

        /// <summary>
        /// Gets the page size as laid out with the page orientation.
        /// </summary>
        public SizeF ActualPageSize
        {
            get
            {
                return this.properties.ActualPageSize;
            }
        }

        /// <summary>
        /// Gets or sets the number of the first page of the section; null continues the numbering
        /// of the section before it.
        /// </summary>
        [XamlSerializable]
        public int? FirstPageNumber
        {
            get
            {
                return this.firstPageNumber;
            }

            set
            {
                if (this.firstPageNumber != value)
                {
                    this.firstPageNumber = value;
                    this.InvalidateAssociatedBoxesLayout();
                }
            }
        }

        /// <summary>
        /// Gets the number of the section in the document, from 1.
        /// </summary>
        public int Number
        {
            get
            {
                return this.ChildIndex + 1;
            }
        }

        /// <summary>
        /// Gets whether the section holds nothing: no blocks, or one empty paragraph.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (this.Blocks.Count == 0)
                {
                    return true;
                }

                Paragraph paragraph = this.Blocks.First as Paragraph;
                return this.Blocks.Count == 1 && paragraph != null && paragraph.IsEmpty;
            }
        }

        public Headers Headers
        {
            get
            {
                return this.headers;
            }
        }

        public Footers Footers
        {
            get
            {
                return this.footers;
            }
        }

        internal override DocumentElementPropertiesBase Properties
        {
            get
            {
                return this.properties;
            }
        }

        public bool IsHeaderLinkedToPrevious(HeaderFooterType type)
        {
            return this.headers.IsLinkedToPrevious(type);
        }

        public bool IsFooterLinkedToPrevious(HeaderFooterType type)
        {
            return this.footers.IsLinkedToPrevious(type);
        }

        internal void SetHeaderLinkedToPrevious(HeaderFooterType type, bool value)
        {
            this.headers.SetLinkedToPrevious(type, value);
            this.DoOnHeadersFootersChanged();
        }

        internal void SetFooterLinkedToPrevious(HeaderFooterType type, bool value)
        {
            this.footers.SetLinkedToPrevious(type, value);
            this.DoOnHeadersFootersChanged();
        }

        /// <summary>
        /// Links every header and footer to those of the section before.
        /// </summary>
        internal void LinkAllHeadersFootersToPrevious()
        {
            this.headers.LinkAllToPrevious();
            this.footers.LinkAllToPrevious();
            this.DoOnHeadersFootersChanged();
        }

        /// <summary>
        /// Gets the section whose header of <paramref name="type"/> this one shows: the nearest
        /// section at or before this one that is not linked to the one before it.
        /// </summary>
        internal Section GetHeaderSourceSection(HeaderFooterType type)
        {
            Section section = this;
            Section previous;
            while (section.IsHeaderLinkedToPrevious(type) && (previous = section.PreviousSibling as Section) != null)
            {
                section = previous;
            }

            return section;
        }

        internal Section GetFooterSourceSection(HeaderFooterType type)
        {
            Section section = this;
            Section previous;
            while (section.IsFooterLinkedToPrevious(type) && (previous = section.PreviousSibling as Section) != null)
            {
                section = previous;
            }

            return section;
        }

        /// <summary>
        /// Gets which header or footer a page of the section shows: the first-page one on the
        /// section's first page when the section has one, the even one on even pages when the
        /// document has them, the default one otherwise.
        /// </summary>
        public HeaderFooterType GetHeaderFooterTypeByPageNumber(int pageNumber)
        {
            SectionLayoutBox firstBox = this.FirstLayoutBoxActual as SectionLayoutBox;
            if (this.HasDifferentFirstPageHeaderFooter && firstBox != null && firstBox.PageNumber == pageNumber)
            {
                return HeaderFooterType.First;
            }

            RadDocument document = this.GetRootDocument();
            if (document != null && document.HasDifferentEvenAndOddHeadersFooters && pageNumber % 2 == 0)
            {
                return HeaderFooterType.Even;
            }

            return HeaderFooterType.Default;
        }

        public Header GetHeaderByPageNumber(int pageNumber)
        {
            HeaderFooterType type = this.GetHeaderFooterTypeByPageNumber(pageNumber);
            return this.GetHeaderSourceSection(type).Headers[type];
        }

        public Footer GetFooterByPageNumber(int pageNumber)
        {
            HeaderFooterType type = this.GetHeaderFooterTypeByPageNumber(pageNumber);
            return this.GetFooterSourceSection(type).Footers[type];
        }

        /// <summary>
        /// Sets the header a page shows, in the section it is taken from.
        /// </summary>
        public void SetHeaderByPageNumber(int pageNumber, Header header)
        {
            HeaderFooterType type = this.GetHeaderFooterTypeByPageNumber(pageNumber);
            this.GetHeaderSourceSection(type).Headers[type] = header;
            this.DoOnHeadersFootersChanged();
        }

        public void SetFooterByPageNumber(int pageNumber, Footer footer)
        {
            HeaderFooterType type = this.GetHeaderFooterTypeByPageNumber(pageNumber);
            this.GetFooterSourceSection(type).Footers[type] = footer;
            this.DoOnHeadersFootersChanged();
        }

        /// <summary>
        /// Gets the height the header of a page takes, from its laid-out content.
        /// </summary>
        public float GetHeaderHeight(int pageNumber)
        {
            Header header = this.GetHeaderByPageNumber(pageNumber);
            return header != null && header.Body != null ? header.Body.DocumentLayoutBox.DesiredSize.Height : 0;
        }

        public float GetFooterHeight(int pageNumber)
        {
            Footer footer = this.GetFooterByPageNumber(pageNumber);
            return footer != null && footer.Body != null ? footer.Body.DocumentLayoutBox.DesiredSize.Height : 0;
        }

        /// <summary>
        /// Gets the documents of the section's own headers and footers.
        /// </summary>
        internal IEnumerable<RadDocument> GetAllHeaderFooterDocuments()
        {
            foreach (Header header in this.headers.All)
            {
                if (header != null && header.Body != null)
                {
                    yield return header.Body;
                }
            }

            foreach (Footer footer in this.footers.All)
            {
                if (footer != null && footer.Body != null)
                {
                    yield return footer.Body;
                }
            }
        }

        internal void DoOnHeadersFootersChanged()
        {
            this.InvalidateAssociatedBoxesLayout();
            if (this.HeadersFootersChanged != null)
            {
                this.HeadersFootersChanged(this, EventArgs.Empty);
            }
        }

        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new SectionLayoutBox(this, documentCollection, false);
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new Section();
        }

        /// <summary>
        /// Copies the section properties, the first page number, and the headers and footers with
        /// their links.
        /// </summary>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            Section section = (Section)fromElement;
            this.Properties.CopyPropertiesFrom(section.Properties);
            this.FirstPageNumber = section.FirstPageNumber;
            foreach (HeaderFooterType type in new[] { HeaderFooterType.Default, HeaderFooterType.First, HeaderFooterType.Even })
            {
                this.headers[type] = section.headers[type];
                this.footers[type] = section.footers[type];
                this.headers.SetLinkedToPrevious(type, section.headers.IsLinkedToPrevious(type));
                this.footers.SetLinkedToPrevious(type, section.footers.IsLinkedToPrevious(type));
            }
        }
    }
}
