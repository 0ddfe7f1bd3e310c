/*
 * Holds formatting values that an export can apply to grid cells;
 * DataGridVisualExportParameters.Style and ExportingTransferData.Style each carry an instance. It
 * is a plain settable bag: each property reads and writes one private field, and each setter
 * writes only when the new value differs, with no event or other side effect, so any order of
 * assignments gives the same result.
 */
namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    using Telerik.Documents.Common.Model;
    using Telerik.Windows.Documents.Spreadsheet.Model;

    /// <summary>
    /// A style class that provides styling information to the exported data grid cell.
    /// </summary>
    /// <seealso cref="DataGridVisualExportParameters.Style"/>
    public class CellSelectionStyle
    {
        /// <summary>
        /// Reference-typed fields start as null and enum fields start at their zero value until
        /// assigned, since the class declares no constructor.
        /// </summary>
        private CellBorders cellBorders;
        private IFill fill;
        private ThemableFontFamily fontFamily;
        /// <summary>
        /// Nullable so that an unassigned size stays null rather than 0; the same holds for the
        /// indent and the four flag fields below.
        /// </summary>
        private double? fontSize;
        private ThemableColor foreColor;
        private CellValueFormat format;
        /// <summary>
        /// Unlike the nullable fields, the two alignment enums and the underline type cannot be
        /// null, so an unset style holds each enum's zero value.
        /// </summary>
        private RadHorizontalAlignment horizontalAlignment;
        private int? indent;
        private bool? isBold;
        private bool? isLocked;
        private bool? isItalic;
        private bool? isWrapped;
        private string styleName;
        private RadVerticalAlignment verticalAlignment;
        private UnderlineType underline;

        public CellBorders CellBorders
        {
            get
            {
                return this.cellBorders;
            }

            set
            {
                // The inequality check only skips writing an equal value; whether two border
                // objects count as equal depends on the != operator of CellBorders.
                if (this.cellBorders != value)
                {
                    this.cellBorders = value;
                }
            }
        }

        public IFill Fill
        {
            get
            {
                return this.fill;
            }

            set
            {
                if (this.fill != value)
                {
                    this.fill = value;
                }
            }
        }

        public ThemableFontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                if (this.fontFamily != value)
                {
                    this.fontFamily = value;
                }
            }
        }

        public double? FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                // Lifted comparison: null versus 12.0 is unequal, so it writes; null versus null
                // is equal, so it skips. NaN never equals itself, so assigning NaN always writes.
                if (this.fontSize != value)
                {
                    this.fontSize = value;
                }
            }
        }

        public ThemableColor ForeColor
        {
            get
            {
                return this.foreColor;
            }

            set
            {
                if (this.foreColor != value)
                {
                    this.foreColor = value;
                }
            }
        }

        public CellValueFormat Format
        {
            get
            {
                return this.format;
            }

            set
            {
                if (this.format != value)
                {
                    this.format = value;
                }
            }
        }

        public RadHorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }

            set
            {
                if (this.horizontalAlignment != value)
                {
                    this.horizontalAlignment = value;
                }
            }
        }

        /// <summary>
        /// Null means no indent was given; any int, including a negative one, is stored as is
        /// because the setter does no range check.
        /// </summary>
        public int? Indent
        {
            get
            {
                return this.indent;
            }

            set
            {
                if (this.indent != value)
                {
                    this.indent = value;
                }
            }
        }

        /// <summary>
        /// Three states: true, false, or null when never set; the same applies to IsLocked,
        /// IsItalic and IsWrapped.
        /// </summary>
        public bool? IsBold
        {
            get
            {
                return this.isBold;
            }

            set
            {
                if (this.isBold != value)
                {
                    this.isBold = value;
                }
            }
        }

        public bool? IsLocked
        {
            get
            {
                return this.isLocked;
            }

            set
            {
                if (this.isLocked != value)
                {
                    this.isLocked = value;
                }
            }
        }

        public bool? IsItalic
        {
            get
            {
                return this.isItalic;
            }

            set
            {
                if (this.isItalic != value)
                {
                    this.isItalic = value;
                }
            }
        }

        public bool? IsWrapped
        {
            get
            {
                return this.isWrapped;
            }

            set
            {
                if (this.isWrapped != value)
                {
                    this.isWrapped = value;
                }
            }
        }

        public string StyleName
        {
            get
            {
                return this.styleName;
            }

            set
            {
                // String != compares by content, so an equal string from another instance is
                // skipped and the existing reference is kept.
                if (this.styleName != value)
                {
                    this.styleName = value;
                }
            }
        }

        public RadVerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }

            set
            {
                if (this.verticalAlignment != value)
                {
                    this.verticalAlignment = value;
                }
            }
        }

        /// <summary>
        /// The comparison is by underlying value, so any cast integer, even one outside the named
        /// members, is accepted and stored.
        /// </summary>
        public UnderlineType Underline
        {
            get
            {
                return this.underline;
            }

            set
            {
                if (this.underline != value)
                {
                    this.underline = value;
                }
            }
        }
    }
}
