/*
 * Holds a section's page layout, header and footer settings, and footnote and endnote numbering
 * settings. Each public property forwards to a typed style-property field that InitProperties
 * creates. Of the fourteen fields, nine are SectionCustomStyleProperty instances, each paired with
 * a RadDocument property and a static selector that reads the document's value, and five are plain
 * StyleProperty instances. ActualPageMargin and ActualPageSize store nothing of their own: they
 * translate PageMargin and PageSize through the current PageOrientation, so what they return
 * depends on the orientation at the moment of the call. Changing HasDifferentFirstPageHeaderFooter
 * also notifies the owning Section.
 */
using System;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Represents collection of properties that describe the visual characteristics of a <see cref="Section"/>.
    /// </summary>
    public class SectionProperties : DocumentElementPropertiesBase
    {
        /// <summary>
        /// Every field here is declared as StyleProperty, but most are assigned a
        /// SectionCustomStyleProperty in InitProperties. All of them stay null until InitProperties
        /// runs, and every accessor below uses one of them without a null check.
        /// </summary>
        internal StyleProperty<Size?, SectionProperties> pageSizeProperty;

        internal StyleProperty<Padding?, SectionProperties> pageMarginProperty;

        internal StyleProperty<PageOrientation?, SectionProperties> pageOrientationProperty;

        internal StyleProperty<SectionBreakType?, SectionProperties> previousSectionBreakTypeProperty;

        internal StyleProperty<ListNumberingFormat?, SectionProperties> footnotesNumberingFormatProperty;

        internal StyleProperty<int?, SectionProperties> footnotesFirstNumberProperty;

        internal StyleProperty<NumberingRestartType?, SectionProperties> footnotesNumberingRestartTypeProperty;

        internal StyleProperty<ListNumberingFormat?, SectionProperties> endnotesNumberingFormatProperty;

        internal StyleProperty<int?, SectionProperties> endnotesFirstNumberProperty;

        internal StyleProperty<NumberingRestartType?, SectionProperties> endnotesNumberingRestartTypeProperty;

        internal StyleProperty<int?, SectionProperties> headerTopMarginProperty;

        internal StyleProperty<int?, SectionProperties> footerBottomMarginProperty;

        internal StyleProperty<bool?, SectionProperties> hasDifferentFirstPageHeaderFooterProperty;

        /// <summary>
        /// Unlike the other fields, this one holds a reference-type collection rather than a
        /// nullable struct, so the Columns getter returns it without unwrapping.
        /// </summary>
        internal StyleProperty<SectionColumnCollection, SectionProperties> columnsProperty;

        /// <summary>
        /// Gets or sets the page size.
        /// </summary>
        [XamlSerializable]
        public Size PageSize
        {
            get
            {
                // GetValueOrDefault yields a Size?, and .Value throws InvalidOperationException if
                // that resolves to null. Every getter in this class except Columns and the two
                // Actual properties unwraps its value this way.
                return this.pageSizeProperty.GetValueOrDefault().Value;
            }

            set
            {
                // The size is stored as given. It matches the displayed size only for Portrait and
                // ReversePortrait, because ActualPageSize swaps the axes for the landscape
                // orientations.
                this.pageSizeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the page margin.
        /// </summary>
        [XamlSerializable]
        public Padding PageMargin
        {
            get
            {
                return this.pageMarginProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.pageMarginProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the page orientation.
        /// </summary>
        [XamlSerializable]
        public PageOrientation PageOrientation
        {
            get
            {
                return this.pageOrientationProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.pageOrientationProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the previous section break type.
        /// </summary>
        [XamlSerializable]
        public SectionBreakType PreviousSectionBreakType
        {
            get
            {
                return this.previousSectionBreakTypeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.previousSectionBreakTypeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the format of autonumbered footnotes in this section.
        /// </summary>
        [XamlSerializable]
        public ListNumberingFormat FootnotesNumberingFormat
        {
            get
            {
                return this.footnotesNumberingFormatProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.footnotesNumberingFormatProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the starting number for the first counted autonumbered footnote in this section.
        /// </summary>
        [XamlSerializable]
        public int FootnotesFirstNumber
        {
            get
            {
                return this.footnotesFirstNumberProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.footnotesFirstNumberProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the type of autonumbering scheme used for footnote reference marks and corresponding footnotes in this section.
        /// </summary>
        [XamlSerializable]
        public NumberingRestartType FootnotesNumberingRestartType
        {
            get
            {
                return this.footnotesNumberingRestartTypeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.footnotesNumberingRestartTypeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the format of autonumbered endnotes in this section.
        /// </summary>
        [XamlSerializable]
        public ListNumberingFormat EndnotesNumberingFormat
        {
            get
            {
                return this.endnotesNumberingFormatProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.endnotesNumberingFormatProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the starting number for the first counted autonumbered endnote in this section.
        /// </summary>
        [XamlSerializable]
        public int EndnotesFirstNumber
        {
            get
            {
                return this.endnotesFirstNumberProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.endnotesFirstNumberProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the type of autonumbering scheme used for endnote reference marks and corresponding endnotes in this section.
        /// </summary>
        [XamlSerializable]
        public NumberingRestartType EndnotesNumberingRestartType
        {
            get
            {
                return this.endnotesNumberingRestartTypeProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.endnotesNumberingRestartTypeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the distance will be added to the header to better position it on the page.
        /// </summary>
        [XamlSerializable]
        public int HeaderTopMargin
        {
            get
            {
                return this.headerTopMarginProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.headerTopMarginProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the distance will be added to the footer to better position it on the page.
        /// </summary>
        /// <value>
        /// The footer bottom margin.
        /// </value>
        [XamlSerializable]
        public int FooterBottomMargin
        {
            get
            {
                return this.footerBottomMarginProperty.GetValueOrDefault().Value;
            }

            set
            {
                this.footerBottomMarginProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets a whether the section has different header and footer for the first page.
        /// </summary>
        [XamlSerializable]
        public bool HasDifferentFirstPageHeaderFooter
        {
            get
            {
                return this.hasDifferentFirstPageHeaderFooterProperty.GetValueOrDefault().Value;
            }
            set
            {
                // The old value is read before SetValue so that the change check below compares
                // against what the property resolved to before the write.
                bool oldValue = this.HasDifferentFirstPageHeaderFooter;
                this.hasDifferentFirstPageHeaderFooterProperty.SetValue(value);

                Section section = this.OwnerDocumentElement as Section;
                // The section is notified only when the flag actually changes, the owner is a
                // Section, and this is not the IsOriginalProperties instance. Writing the same
                // value twice triggers no notification.
                if (value != oldValue && section != null && !this.IsOriginalProperties)
                {
                    section.DoOnHeadersFootersChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection of <see cref="SectionColumn"/> specifying how this section is horizontally divided.
        /// </summary>
        [XamlCompositePropertySerializable]
        public SectionColumnCollection Columns
        {
            get
            {
                return this.columnsProperty.GetValueOrDefault();
            }

            set
            {
                this.columnsProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Exposes the margins as they apply in the current orientation by rotating the four sides
        /// of the stored PageMargin. The stored value does not change when only PageOrientation
        /// changes, so setting the orientation after writing ActualPageMargin changes the effective
        /// margins.
        /// </summary>
        public Padding ActualPageMargin
        {
            get
            {
                // Padding is built as (left, top, right, bottom), as the Portrait branch shows by
                // passing the stored sides straight through.
                Padding pageMargin = this.PageMargin;
                switch (this.PageOrientation)
                {
                    case PageOrientation.Portrait:
                        return new Padding(pageMargin.Left, pageMargin.Top, pageMargin.Right, pageMargin.Bottom);
                    // Landscape rotates the stored sides: the stored bottom becomes left, left
                    // becomes top, top becomes right, and right becomes bottom. For example,
                    // stored (10, 20, 30, 40) reads as (40, 10, 20, 30).
                    case PageOrientation.Landscape:
                        return new Padding(pageMargin.Bottom, pageMargin.Left, pageMargin.Top, pageMargin.Right);
                    // ReversePortrait swaps opposite sides, so stored (10, 20, 30, 40) reads as
                    // (30, 40, 10, 20).
                    case PageOrientation.ReversePortrait:
                        return new Padding(pageMargin.Right, pageMargin.Bottom, pageMargin.Left, pageMargin.Top);
                    // ReverseLandscape rotates the other way, so stored (10, 20, 30, 40) reads as
                    // (20, 30, 40, 10).
                    case PageOrientation.ReverseLandscape:
                        return new Padding(pageMargin.Top, pageMargin.Right, pageMargin.Bottom, pageMargin.Left);
                    // Any orientation value other than the four named members throws, both here
                    // and in the setter.
                    default:
                        throw new NotImplementedException();
                }
            }

            set
            {
                // Each branch applies the inverse of the matching getter branch, so writing
                // margins and reading them back under the same orientation returns the same
                // values.
                switch (this.PageOrientation)
                {
                    case PageOrientation.Portrait:
                        this.PageMargin = new Padding(value.Left, value.Top, value.Right, value.Bottom);
                        break;
                    // This is the inverse of the Landscape getter: writing actual (40, 10, 20, 30)
                    // stores (10, 20, 30, 40).
                    case PageOrientation.Landscape:
                        this.PageMargin = new Padding(value.Top, value.Right, value.Bottom, value.Left);
                        break;
                    // Swapping opposite sides is its own inverse, so this branch is identical to
                    // the getter branch.
                    case PageOrientation.ReversePortrait:
                        this.PageMargin = new Padding(value.Right, value.Bottom, value.Left, value.Top);
                        break;
                    // This is the inverse of the ReverseLandscape getter: writing actual (20, 30,
                    // 40, 10) stores (10, 20, 30, 40).
                    case PageOrientation.ReverseLandscape:
                        this.PageMargin = new Padding(value.Bottom, value.Left, value.Top, value.Right);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Returns the page size converted to SizeF, with width and height swapped for the two
        /// landscape orientations. Like ActualPageMargin, it is only a view over PageSize and
        /// PageOrientation.
        /// </summary>
        internal SizeF ActualPageSize
        {
            get
            {
                switch (this.PageOrientation)
                {
                    case PageOrientation.Portrait:
                    case PageOrientation.ReversePortrait:
                        return new Size(this.PageSize.Width, this.PageSize.Height).ToSizeF();
                    // For example, a stored 816 x 1056 page reads as 1056 x 816 in Landscape or
                    // ReverseLandscape.
                    case PageOrientation.Landscape:
                    case PageOrientation.ReverseLandscape:
                        return new Size(this.PageSize.Height, this.PageSize.Width).ToSizeF();
                    default:
                        throw new NotImplementedException();
                }
            }

            set
            {
                // For landscape orientations the setter swaps the axes back, so reading
                // ActualPageSize under the same orientation returns what was written.
                switch (this.PageOrientation)
                {
                    case PageOrientation.Portrait:
                    case PageOrientation.ReversePortrait:
                        this.PageSize = value.ToSize();
                        break;
                    case PageOrientation.Landscape:
                    case PageOrientation.ReverseLandscape:
                        // For example, writing 1056 x 816 in Landscape stores PageSize as 816 x
                        // 1056.
                        this.PageSize = new Size(value.Height, value.Width);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// These static selectors are handed to SectionCustomStyleProperty in InitProperties, and
        /// each reads one value from a RadDocument. The first three read the document's
        /// section-default properties directly.
        /// </summary>
        private static Selector<RadDocument, Size?> GetSectionDefaultPageSize = d => d.SectionDefaultPageSize;

        private static Selector<RadDocument, Padding?> GetSectionDefaultPageMargin = d => d.SectionDefaultPageMargin;

        private static Selector<RadDocument, PageOrientation?> GetSectionDefaultPageOrientation = d => d.SectionDefaultPageOrientation;

        /// <summary>
        /// The note-numbering selectors read only the document's locally set value through
        /// GetLocalPropertyValue. The 'as' cast yields null when no value of that type is stored.
        /// </summary>
        private static Selector<RadDocument, ListNumberingFormat?> GetFootnotesNumberingFormat = d => d.Properties.GetLocalPropertyValue(RadDocument.FootnotesNumberingFormatProperty) as ListNumberingFormat?;

        private static Selector<RadDocument, int?> GetFootnotesFirstNumber = d => d.Properties.GetLocalPropertyValue(RadDocument.FootnotesFirstNumberProperty) as int?;

        private static Selector<RadDocument, NumberingRestartType?> GetFootnotesNumberingRestartType = d => d.Properties.GetLocalPropertyValue(RadDocument.FootnotesNumberingRestartTypeProperty) as NumberingRestartType?;

        private static Selector<RadDocument, ListNumberingFormat?> GetEndnotesNumberingFormat = d => d.Properties.GetLocalPropertyValue(RadDocument.EndnotesNumberingFormatProperty) as ListNumberingFormat?;

        private static Selector<RadDocument, int?> GetEndnotesFirstNumber = d => d.Properties.GetLocalPropertyValue(RadDocument.EndnotesFirstNumberProperty) as int?;

        private static Selector<RadDocument, NumberingRestartType?> GetEndnotesNumberingRestartType = d => d.Properties.GetLocalPropertyValue(RadDocument.EndnotesNumberingRestartTypeProperty) as NumberingRestartType?;

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionProperties" /> class.
        /// </summary>
        public SectionProperties(StyleDefinition owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionProperties" /> class.
        /// </summary>
        public SectionProperties(DocumentElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionProperties" /> class.
        /// </summary>
        public SectionProperties()
        {
        }

        /// <summary>
        /// Called when this element is being [initialize properties].
        /// </summary>
        protected override void InitProperties()
        {
            // These five use plain StyleProperty and are bound only to the matching Section
            // property.
            this.previousSectionBreakTypeProperty = new StyleProperty<SectionBreakType?, SectionProperties>(this, Section.PreviousSectionBreakTypeProperty);
            this.headerTopMarginProperty = new StyleProperty<int?, SectionProperties>(this, Section.HeaderTopMarginProperty);
            this.footerBottomMarginProperty = new StyleProperty<int?, SectionProperties>(this, Section.FooterBottomMarginProperty);
            this.hasDifferentFirstPageHeaderFooterProperty = new StyleProperty<bool?, SectionProperties>(this, Section.HasDifferentFirstPageHeaderFooterProperty);

            // Columns is created the same plain way as the five settings above, without a
            // document-level default or selector.
            this.columnsProperty = new StyleProperty<SectionColumnCollection, SectionProperties>(this, Section.ColumnsProperty);

            // Page size, margin and orientation use SectionCustomStyleProperty. Besides the
            // Section property, it also receives the document's section-default property and the
            // selector that reads it.
            this.pageSizeProperty = new SectionCustomStyleProperty<Size?>(this, Section.PageSizeProperty, RadDocument.SectionDefaultPageSizeProperty, SectionProperties.GetSectionDefaultPageSize);
            this.pageMarginProperty = new SectionCustomStyleProperty<Padding?>(this, Section.PageMarginProperty, RadDocument.SectionDefaultPageMarginProperty, SectionProperties.GetSectionDefaultPageMargin);
            this.pageOrientationProperty = new SectionCustomStyleProperty<PageOrientation?>(this, Section.PageOrientationProperty, RadDocument.SectionDefaultPageOrientationProperty, SectionProperties.GetSectionDefaultPageOrientation);

            // The six footnote and endnote settings are wired the same way, each pairing a Section
            // property with the same-named RadDocument property and the matching local-value
            // selector.
            this.footnotesNumberingFormatProperty = new SectionCustomStyleProperty<ListNumberingFormat?>(this, Section.FootnotesNumberingFormatProperty, RadDocument.FootnotesNumberingFormatProperty, SectionProperties.GetFootnotesNumberingFormat);
            this.footnotesFirstNumberProperty = new SectionCustomStyleProperty<int?>(this, Section.FootnotesFirstNumberProperty, RadDocument.FootnotesFirstNumberProperty, SectionProperties.GetFootnotesFirstNumber);
            this.footnotesNumberingRestartTypeProperty = new SectionCustomStyleProperty<NumberingRestartType?>(this, Section.FootnotesNumberingRestartTypeProperty, RadDocument.FootnotesNumberingRestartTypeProperty, SectionProperties.GetFootnotesNumberingRestartType);
            this.endnotesNumberingFormatProperty = new SectionCustomStyleProperty<ListNumberingFormat?>(this, Section.EndnotesNumberingFormatProperty, RadDocument.EndnotesNumberingFormatProperty, SectionProperties.GetEndnotesNumberingFormat);
            this.endnotesFirstNumberProperty = new SectionCustomStyleProperty<int?>(this, Section.EndnotesFirstNumberProperty, RadDocument.EndnotesFirstNumberProperty, SectionProperties.GetEndnotesFirstNumber);
            this.endnotesNumberingRestartTypeProperty = new SectionCustomStyleProperty<NumberingRestartType?>(this, Section.EndnotesNumberingRestartTypeProperty, RadDocument.EndnotesNumberingRestartTypeProperty, SectionProperties.GetEndnotesNumberingRestartType);
        }

        protected override DocumentElementPropertiesBase CreateInstance()
        {
            // Returns a new instance bound to the same owner element. No property values are
            // transferred in this method.
            return new SectionProperties(this.OwnerDocumentElement);
        }
    }
}
