/*
 * Document-level settings for a RadDocument: defaults for new sections' page size, margin and
 * orientation, the default tab width, and footnote and endnote numbering. Each setting is a
 * nullable StyleProperty paired with a RadDocument property definition in InitProperties and
 * exposed through a non-nullable wrapper. The class accepts only Default-type styles and forwards
 * each style property change to every Paragraph under the owner.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using System.Xml.Serialization;
using System.Windows.Controls;
using Telerik.Windows.Documents.Utils;
using System.Windows;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Supports both owner kinds through its two constructors, but CreateInstance and
    /// OnStylePropertyChangedOverride assume an element owner.
    /// </summary>
    public class DocumentProperties : DocumentElementPropertiesBase
    {
        /// <summary>
        /// The default page size for new <see cref="Section"/>s in <see cref="RadDocument"/>.
        /// </summary>
        internal StyleProperty<Size?,DocumentProperties> sectionDefaultPageSizeProperty;
        /// <summary>
        /// The getter unwraps GetValueOrDefault().Value, which throws InvalidOperationException if
        /// both the value and the default are null, so a non-null default is needed. The setter
        /// wraps the value into the nullable and sets it through SetValue. Every wrapper below
        /// follows this pattern.
        /// </summary>
        internal Size SectionDefaultPageSize
        {
            get
            {
                return this.sectionDefaultPageSizeProperty.GetValueOrDefault().Value;
            }
            set
            {
                this.sectionDefaultPageSizeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The default page margin for new <see cref="Section"/>s in <see cref="RadDocument"/>.
        /// </summary>
        internal StyleProperty<Padding?,DocumentProperties> sectionDefaultPageMarginProperty;
        internal Padding SectionDefaultPageMargin
        {
            get
            {
                return this.sectionDefaultPageMarginProperty.GetValueOrDefault().Value;
            }
            set
            {
                this.sectionDefaultPageMarginProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The default page orientation for new <see cref="Section"/>s in <see cref="RadDocument"/>.
        /// </summary>
        internal StyleProperty<PageOrientation?,DocumentProperties> sectionDefaultPageOrientationProperty;
        internal PageOrientation SectionDefaultPageOrientation
        {
            get
            {
                return this.sectionDefaultPageOrientationProperty.GetValueOrDefault().Value;
            }
            set
            {
                this.sectionDefaultPageOrientationProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the Tab width used in the <see cref="Paragraph"/>.
        /// </summary>
        internal StyleProperty<double?,DocumentProperties> defaultTabWidthProperty;
        /// <summary>
        /// Tab width for paragraphs, stored as a nullable double and unwrapped the same way as the
        /// section defaults.
        /// </summary>
        public double DefaultTabWidth
        {
            get
            {
                return this.defaultTabWidthProperty.GetValueOrDefault().Value;
            }
            set
            {
                this.defaultTabWidthProperty.SetValue(value);
            }
        }
        
        /// <summary>
        /// Footnote settings: the number format, first number, restart rule and position. The four
        /// endnote settings further down mirror them.
        /// </summary>
        internal StyleProperty<ListNumberingFormat?,DocumentProperties> footnotesNumberingFormatProperty;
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
        /// The first footnote number is stored as given, with no range check here.
        /// </summary>
        internal StyleProperty<int?,DocumentProperties> footnotesFirstNumberProperty;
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

        internal StyleProperty<NumberingRestartType?,DocumentProperties> footnotesNumberingRestartTypeProperty;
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

        internal StyleProperty<FootnotesPosition?,DocumentProperties> footnotesPositionProperty;
        public FootnotesPosition FootnotesPosition
        {
            get
            {
                return this.footnotesPositionProperty.GetValueOrDefault().Value;
            }
            set
            {
                this.footnotesPositionProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Endnote settings kept separate from the footnote ones, so the two can number
        /// independently.
        /// </summary>
        internal StyleProperty<ListNumberingFormat?,DocumentProperties> endnotesNumberingFormatProperty;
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

        internal StyleProperty<int?,DocumentProperties> endnotesFirstNumberProperty;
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

        internal StyleProperty<NumberingRestartType?,DocumentProperties> endnotesNumberingRestartTypeProperty;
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

        internal StyleProperty<EndnotesPosition?,DocumentProperties> endnotesPositionProperty;
        public EndnotesPosition EndnotesPosition
        {
            get
            {
                return this.endnotesPositionProperty.GetValueOrDefault().Value;
            }
            set
            {
                this.endnotesPositionProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentProperties"/> class.
        /// </summary>
        /// <param name="owner">
        /// The <see cref="StyleDefinition"/> to which the properties belongs.
        /// </param>
        public DocumentProperties(StyleDefinition owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentProperties"/> class.
        /// </summary>
        /// <param name="owner">
        /// The <see cref="DocumentElement"/> to which the properties belongs.
        /// </param>
        public DocumentProperties(DocumentElement owner)
            : base(owner)
        {
        }
        /// <summary>
        /// Runs from the base constructor, so all fields are assigned before any DocumentProperties
        /// constructor body runs. Each field is paired with its RadDocument property definition,
        /// grouped as tab width, section defaults, footnotes and endnotes.
        /// </summary>
        protected override void InitProperties()
        {
            this.defaultTabWidthProperty = new StyleProperty<double?,DocumentProperties>(this, RadDocument.DefaultTabWidthProperty);

            this.sectionDefaultPageSizeProperty = new StyleProperty<Size?,DocumentProperties>(this, RadDocument.SectionDefaultPageSizeProperty);
            this.sectionDefaultPageMarginProperty = new StyleProperty<Padding?,DocumentProperties>(this, RadDocument.SectionDefaultPageMarginProperty);
            this.sectionDefaultPageOrientationProperty = new StyleProperty<PageOrientation?,DocumentProperties>(this, RadDocument.SectionDefaultPageOrientationProperty);

            this.footnotesNumberingFormatProperty = new StyleProperty<ListNumberingFormat?,DocumentProperties>(this, RadDocument.FootnotesNumberingFormatProperty);
            this.footnotesFirstNumberProperty = new StyleProperty<int?,DocumentProperties>(this, RadDocument.FootnotesFirstNumberProperty);
            this.footnotesNumberingRestartTypeProperty = new StyleProperty<NumberingRestartType?,DocumentProperties>(this, RadDocument.FootnotesNumberingRestartTypeProperty);
            this.footnotesPositionProperty = new StyleProperty<FootnotesPosition?,DocumentProperties>(this, RadDocument.FootnotesPositionProperty);

            this.endnotesNumberingFormatProperty = new StyleProperty<ListNumberingFormat?,DocumentProperties>(this, RadDocument.EndnotesNumberingFormatProperty);
            this.endnotesFirstNumberProperty = new StyleProperty<int?,DocumentProperties>(this, RadDocument.EndnotesFirstNumberProperty);
            this.endnotesNumberingRestartTypeProperty = new StyleProperty<NumberingRestartType?,DocumentProperties>(this, RadDocument.EndnotesNumberingRestartTypeProperty);
            this.endnotesPositionProperty = new StyleProperty<EndnotesPosition?,DocumentProperties>(this, RadDocument.EndnotesPositionProperty);
        }

        protected override void ValidateStyleType(StyleDefinition value)
        {
            // Null throws through Guard. Any style whose Type is not Default throws, with the type
            // in the message, so a RadDocument can only take a Default-type style.
            Guard.ThrowExceptionIfNull(value, "Style");
            if (value.Type != StyleType.Default)
            {
                throw new InvalidOperationException("Unsupported Style type for RadDocument: " + value.Type.ToString());
            }
        }

        protected override void OnStylePropertyChangedOverride(StylePropertyChangeEventArgs args)
        {
            // Snapshot properties skip this. For live properties each change is pushed into every
            // Paragraph under the owner through its IElementWithStyle.StylePropertyChanged, so
            // paragraphs run their own callbacks. This also runs for each difference when the
            // document style is swapped.
            if (!this.IsOriginalProperties)
            {
                foreach (Paragraph paragraph in this.OwnerDocumentElement.EnumerateChildrenOfType<Paragraph>())
                {
                    ((IElementWithStyle)paragraph.Properties).StylePropertyChanged(paragraph, args);
                }
            }
        }

        protected override DocumentElementPropertiesBase CreateInstance()
        {
            // The copy is tied to the same owner element and has no values of its own until copied
            // into. A style-owned instance has no owner element, so the constructor's Guard would
            // throw.
            return new DocumentProperties(this.OwnerDocumentElement);
        }
    }
}
