using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The values that a new document, section, table or cell starts from, and the fixed gaps that
    /// layout keeps. Sizes are in device-independent pixels (1/96 inch).
    /// </summary>
    internal static class DocumentDefaultSettings
    {
        /// <summary>
        /// A4 (210 x 297 mm), the paper that page layout settings start from.
        /// </summary>
        public static readonly Size DEFAULT_PAGE_SIZE = new Size(Unit.MmToDip(210), Unit.MmToDip(297));

        /// <summary>
        /// One inch on every side.
        /// </summary>
        public static readonly Padding DEFAULT_PAGE_MARGIN = new Padding(96);

        public static readonly Padding FLOW_MODE_PAGE_MARGIN = new Padding(20);

        public static readonly Padding DEFAULT_CELL_PADDING = new Padding(0);

        /// <summary>
        /// The cell padding of the built-in "normal" table style: 0.08 inch left and right.
        /// </summary>
        public static readonly Padding NORMAL_CELL_PADDING = new Padding(7, 0, 7, 0);

        public static readonly TableBorders DEFAULT_TABLE_BORDERS = new TableBorders();

        public static readonly TableCellBorders DEFAULT_TABLE_CELL_BORDERS = new TableCellBorders();

        public const int CELL_COLUMN_SPAN = 1;

        public const int CELL_ROW_SPAN = 1;

        /// <summary>
        /// The room a paragraph keeps beside its indents, so that a left indent never eats the whole line.
        /// </summary>
        public const double MIN_SEPARATORS_MARGIN = 24;

        /// <summary>
        /// The gap kept between text and a floating box.
        /// </summary>
        public const float MIN_RECTANGLE_GAP = 2;

        public const double MAX_MARGIN = 10000;

        public const double INCREMENT_FONT_SIZE_STEP = 1;

        public const int PROTECTION_HASH_SPIN_COUNT = 100000;

        public static readonly Color PERMISSION_RANGE_ENFORCED_COLOR = Color.FromArgb(0x40, 0xFF, 0xFF, 0x00);

        public static readonly Color CODE_BLOCK_ALTERNATING_BACKGROUND = Color.FromArgb(0xFF, 0xF4, 0xF4, 0xF4);

        public static readonly Thickness COMMENT_TEMPLATE_DEFAULT_CONTENT_MARGIN = new Thickness(4);
    }
}
