/*
 * Builds the built-in StyleDefinition objects for code blocks, the TOF style, nine
 * table-of-contents levels, and the "Grid Table 1 Light" table style with three accent variants.
 * Each public factory creates a new StyleDefinition for the StyleType the caller passes, takes its
 * name and display name from RadDocumentDefaultStyles, sets flags and properties, and returns it.
 * The factories share no state, so they can be called in any order and as often as needed. The TOC
 * levels all go through GetTocStyle, and the three code block styles all go through
 * InitCodeBlockStyle. Each grid table factory also attaches four conditional sub-styles, for the
 * first row, last row, first column and last column.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model.Styles
{
    internal static partial class BuiltInStylesGenerator
    {
        /// <summary>
        /// Builds the table-level code block style. Before the shared InitCodeBlockStyle step it
        /// sets a one-width single black table border, the normal cell padding, and marks the style
        /// as neither primary nor custom.
        /// </summary>
        public static StyleDefinition CodeBlockStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(RadDocumentDefaultStyles.CodeBlockStyleName, type);
            style.DisplayName = RadDocumentDefaultStyles.CodeBlockStyleDisplayName;
            // TableBorders is built here from a single Border value, unlike the grid table styles
            // below, which pass six explicit Border arguments.
            style.TableProperties.Borders = new TableBorders(new Border(1, BorderStyle.Single, Colors.Black));
            style.TableProperties.CellPadding = DocumentDefaultSettings.NORMAL_CELL_PADDING;
            style.IsPrimary = false;
            style.IsCustom = false;

            // All three code block factories call InitCodeBlockStyle after setting their name and
            // display name. A setting common to every code block style belongs there, not in each
            // factory.
            InitCodeBlockStyle(style);

            return style;
        }

        /// <summary>
        /// Line-level code block style. It sets only the name, the display name and the shared
        /// initialization. No table borders or padding are set, and the IsPrimary and IsCustom
        /// flags are left as the StyleDefinition constructor and InitCodeBlockStyle leave them.
        /// </summary>
        public static StyleDefinition CodeBlockLineStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(RadDocumentDefaultStyles.CodeBlockLineStyleName, type);
            style.DisplayName = RadDocumentDefaultStyles.CodeBlockLineStyleDisplayName;

            InitCodeBlockStyle(style);

            return style;
        }

        /// <summary>
        /// Alternating line style. In the code shown it differs from CodeBlockLineStyle only in its
        /// name and display name and in the paragraph background set after initialization.
        /// </summary>
        public static StyleDefinition CodeBlockLineAltStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(RadDocumentDefaultStyles.CodeBlockLineAltStyleName, type);
            style.DisplayName = RadDocumentDefaultStyles.CodeBlockLineAltStyleDisplayName;

            InitCodeBlockStyle(style);

            // Assigned after InitCodeBlockStyle, so this background is the value the style keeps
            // even if that call writes a paragraph background of its own.
            style.ParagraphProperties.Background = DocumentDefaultSettings.CODE_BLOCK_ALTERNATING_BACKGROUND;

            return style;
        }

        /// <summary>
        /// Builds the TOF paragraph style. It is based on Normal, names Normal as its next style,
        /// and is flagged as not custom, not default and not primary. Unlike the TOC levels, it
        /// gets no left indent.
        /// </summary>
        public static StyleDefinition TofStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            style.IsCustom = false;
            style.IsDefault = false;
            style.IsPrimary = false;
            style.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;
            style.Name = RadDocumentDefaultStyles.TofStyleName;
            style.DisplayName = RadDocumentDefaultStyles.TofDisplayStyleName;
            // Of these two writes to SpacingAfter, the later one stands. The style therefore ends
            // with zero spacing after, while every TOC level keeps 6.666666507720947.
            style.ParagraphProperties.SpacingAfter = 6.666666507720947;
            style.ParagraphProperties.SpacingAfter = 0;

            return style;
        }

        /// <summary>
        /// Level 1 wrapper. GetTocStyle indents only when index is above 1, so this level keeps the
        /// default left indent of a new StyleDefinition.
        /// </summary>
        public static StyleDefinition GetToc1Style(StyleType type)
        {
            const int index = 1;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 2: the left indent is 14.666666984558105 multiplied by (2 - 1), which is the base
        /// step itself.
        /// </summary>
        public static StyleDefinition GetToc2Style(StyleType type)
        {
            const int index = 2;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 3: the left indent is 14.666666984558105 × 2, about 29.33.
        /// </summary>
        public static StyleDefinition GetToc3Style(StyleType type)
        {
            const int index = 3;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 4: the left indent is 14.666666984558105 × 3, about 44.0.
        /// </summary>
        public static StyleDefinition GetToc4Style(StyleType type)
        {
            const int index = 4;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 5: the left indent is 14.666666984558105 × 4, about 58.67.
        /// </summary>
        public static StyleDefinition GetToc5Style(StyleType type)
        {
            const int index = 5;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 6: the left indent is 14.666666984558105 × 5, about 73.33.
        /// </summary>
        public static StyleDefinition GetToc6Style(StyleType type)
        {
            const int index = 6;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 7: the left indent is 14.666666984558105 × 6, about 88.0.
        /// </summary>
        public static StyleDefinition GetToc7Style(StyleType type)
        {

            const int index = 7;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 8: the left indent is 14.666666984558105 × 7, about 102.67.
        /// </summary>
        public static StyleDefinition GetToc8Style(StyleType type)
        {
            const int index = 8;
            return GetTocStyle(index, type);
        }

        /// <summary>
        /// Level 9, the deepest level built here. The left indent is 14.666666984558105 × 8, about
        /// 117.33. The result goes through a local variable but is otherwise the same as what
        /// GetTocStyle returns.
        /// </summary>
        public static StyleDefinition GetToc9Style(StyleType type)
        {
            const int index = 9;
            StyleDefinition style = GetTocStyle(index, type);

            return style;
        }

        /// <summary>
        /// Shared builder for every TOC level. It does no range check on index itself; the wrappers
        /// above pass only 1 through 9, and the same index chooses both the name and the display
        /// name, so the two stay paired. Unlike TofStyle, it does not set IsPrimary. SpacingAfter
        /// is the same at every level, and only the left indent grows with the level.
        /// </summary>
        public static StyleDefinition GetTocStyle(int index, StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            style.IsCustom = false;
            style.IsDefault = false;
            style.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;
            style.Name = string.Format(RadDocumentDefaultStyles.GetTocStyleNameByIndex(index));
            style.DisplayName = RadDocumentDefaultStyles.GetTocDisplayStyleNameByIndex(index);
            style.ParagraphProperties.SpacingAfter = 6.666666507720947;

            // The indent grows by one fixed step per level below the first. For example, index 4
            // gives 14.666666984558105 × 3, about 44.0, and index 1 skips the assignment entirely.
            if (index > 1)
            {
                style.ParagraphProperties.LeftIndent = 14.666666984558105 * (index - 1);
            }

            return style;
        }

        /// <summary>
        /// Builds the plain "Grid Table 1 Light" table style, based on the default normal table
        /// style. It has six identical thin gray table borders, horizontal-only cell padding and
        /// band sizes of 1. It then adds bold conditional styles for the first and last rows and
        /// columns, and only the two row styles also carry a cell border.
        /// </summary>
        public static StyleDefinition GridTable1LightStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.Name = RadDocumentDefaultStyles.GridTable1LightStyleName;
            style.DisplayName = RadDocumentDefaultStyles.GridTable1LightStyleDisplayName;
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            // These paragraph settings apply to text inside cells using this style: no spacing
            // after, and a line spacing of 1 with the Auto spacing type.
            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;
            // All six borders are the same: width 0.6666667, Single, opaque gray (153,153,153).
            // Each also records the text1 theme color beside the fixed ARGB value.
            style.TableProperties.Borders = new TableBorders(
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 153, 153, 153), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 153, 153, 153), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 153, 153, 153), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 153, 153, 153), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 153, 153, 153), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 153, 153, 153), ThemeColorsEnum.text1, string.Empty, string.Empty)
                );
            // The padding is 7 in the first and third components and 0 in the other two. The same
            // padding is repeated in every grid table factory below.
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            // Row and column band sizes are both 1. No band conditional style is added here; the
            // four conditional entries below are keyed only by first or last row and column.
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // FirstRow
            StyleDefinition firstRowCondStyle = new StyleDefinition(StyleType.Table);
            // The first row gets bold text and one cell border. Conditional styles are created
            // with StyleType.Table whatever type the outer style was given.
            firstRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // Only the fourth of the six cell borders is active: width 2, Single, darker gray
            // (102,102,102), tied to text1. The other five are width 0, Inherit, with no theme
            // color.
            firstRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(2, BorderStyle.Single, Color.FromArgb(255, 102, 102, 102), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Each conditional style is registered under its own ConditionalTableStyleTypes key,
            // once per generated style.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowCondStyle);

            // LastRow
            StyleDefinition lastRowCondStyle = new StyleDefinition(StyleType.Table);
            // The last row is bold too, but its cell border sits in a different position from the
            // first row's.
            lastRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // Only the second cell border is active here: a Double line of width 0.3333333 in the
            // same gray (102,102,102) as the first row's border. The other five are Inherit with
            // width 0.
            lastRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.3333333f, BorderStyle.Double, Color.FromArgb(255, 102, 102, 102), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowCondStyle);

            // FirstColumn
            StyleDefinition firstColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The first column carries only bold text and no border settings, so its borders come
            // from the table-level borders set above.
            firstColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnCondStyle);

            // LastColumn
            StyleDefinition lastColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The last column mirrors the first column: bold only, with no borders.
            lastColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnCondStyle);

            return style;
        }

        /// <summary>
        /// Accent 1 variant of the grid table style. Its structure is identical to
        /// GridTable1LightStyle. Only the name and display name, looked up with index 1, and the
        /// colors differ, and every active border is tied to the accent1 theme color instead of
        /// text1.
        /// </summary>
        public static StyleDefinition GridTable1LightAccent1Style(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.Name = RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(1);
            style.DisplayName = RadDocumentDefaultStyles.GetGridTable1LightAccentStyleDisplayNameByIndex(1);
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;
            // The table borders are six identical Single borders of width 0.6666667 in
            // (185,205,229). This is a lighter tone than the (149,179,215) used for the header and
            // total row borders below.
            style.TableProperties.Borders = new TableBorders(
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 185, 205, 229), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 185, 205, 229), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 185, 205, 229), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 185, 205, 229), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 185, 205, 229), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 185, 205, 229), ThemeColorsEnum.accent1, string.Empty, string.Empty)
                );
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // FirstRow
            StyleDefinition firstRowCondStyle = new StyleDefinition(StyleType.Table);
            firstRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // As in the plain style, only the fourth cell border is set: width 2, Single,
            // (149,179,215), accent1.
            firstRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(2, BorderStyle.Single, Color.FromArgb(255, 149, 179, 215), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Registers the bold first-row style for this variant, under the same key as in the
            // other grid table factories.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowCondStyle);

            // LastRow
            StyleDefinition lastRowCondStyle = new StyleDefinition(StyleType.Table);
            lastRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // The last row again gets a width-0.3333333 Double border in the second position,
            // using the same accent1 color as the first row.
            lastRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.3333333f, BorderStyle.Double, Color.FromArgb(255, 149, 179, 215), ThemeColorsEnum.accent1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Registers the last-row style for this variant.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowCondStyle);

            // FirstColumn
            StyleDefinition firstColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The first column is bold with no borders, exactly as in the plain grid table style.
            firstColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnCondStyle);

            // LastColumn
            StyleDefinition lastColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The last column is bold with no borders, matching the first column.
            lastColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnCondStyle);

            return style;
        }

        /// <summary>
        /// Accent 2 variant. It uses the same steps as the Accent 1 factory, with names looked up
        /// by index 2 and borders tied to accent2: (230,185,184) for the table and (217,150,148)
        /// for the row conditional borders.
        /// </summary>
        public static StyleDefinition GridTable1LightAccent2Style(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.Name = RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(2);
            style.DisplayName = RadDocumentDefaultStyles.GetGridTable1LightAccentStyleDisplayNameByIndex(2);
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;
            // All six table borders share width 0.6666667, Single and the lighter accent2 tone.
            style.TableProperties.Borders = new TableBorders(
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 230, 185, 184), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 230, 185, 184), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 230, 185, 184), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 230, 185, 184), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 230, 185, 184), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 230, 185, 184), ThemeColorsEnum.accent2, string.Empty, string.Empty)
                );
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // FirstRow
            StyleDefinition firstRowCondStyle = new StyleDefinition(StyleType.Table);
            firstRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // Only the fourth cell border is set: width 2, Single, in the darker accent2 tone
            // (217,150,148).
            firstRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(2, BorderStyle.Single, Color.FromArgb(255, 217, 150, 148), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Registers the bold first-row style for this variant.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowCondStyle);

            // LastRow
            StyleDefinition lastRowCondStyle = new StyleDefinition(StyleType.Table);
            lastRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // The second cell border is Double with width 0.3333333, in the same darker accent2
            // tone as the first row's border.
            lastRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.3333333f, BorderStyle.Double, Color.FromArgb(255, 217, 150, 148), ThemeColorsEnum.accent2, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Registers the last-row style for this variant.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowCondStyle);

            // FirstColumn
            StyleDefinition firstColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The first column is bold only; its borders come from the table borders above.
            firstColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnCondStyle);

            // LastColumn
            StyleDefinition lastColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The last column is bold only, like the first column.
            lastColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnCondStyle);

            return style;
        }


        /// <summary>
        /// Accent 3 variant. It uses the same steps again, with names looked up by index 3 and
        /// borders tied to accent3: (215,228,189) for the table and (195,214,155) for the row
        /// conditional borders.
        /// </summary>
        public static StyleDefinition GridTable1LightAccent3Style(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.Name = RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(3);
            style.DisplayName = RadDocumentDefaultStyles.GetGridTable1LightAccentStyleDisplayNameByIndex(3);
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;
            // The six table borders are identical: width 0.6666667, Single, in the lighter accent3
            // tone.
            style.TableProperties.Borders = new TableBorders(
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 215, 228, 189), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 215, 228, 189), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 215, 228, 189), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 215, 228, 189), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 215, 228, 189), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 215, 228, 189), ThemeColorsEnum.accent3, string.Empty, string.Empty)
                );
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // FirstRow
            StyleDefinition firstRowCondStyle = new StyleDefinition(StyleType.Table);
            firstRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // Only the fourth cell border is active: width 2, Single, (195,214,155), accent3. The
            // rest are Inherit with width 0.
            firstRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(2, BorderStyle.Single, Color.FromArgb(255, 195, 214, 155), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Registers the bold first-row style for this variant.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowCondStyle);

            // LastRow
            StyleDefinition lastRowCondStyle = new StyleDefinition(StyleType.Table);
            lastRowCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            // The last row's active border is the second one, a Double line of width 0.3333333 in
            // the darker accent3 tone.
            lastRowCondStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.3333333f, BorderStyle.Double, Color.FromArgb(255, 195, 214, 155), ThemeColorsEnum.accent3, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Registers the last-row style for this variant.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowCondStyle);

            // FirstColumn
            StyleDefinition firstColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The first column is bold only, with no cell border settings.
            firstColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnCondStyle);

            // LastColumn
            StyleDefinition lastColumnCondStyle = new StyleDefinition(StyleType.Table);
            // The last column is bold only. It is the final of the four conditional entries added
            // before the style is returned.
            lastColumnCondStyle.SpanProperties.FontWeight = FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnCondStyle);

            return style;
        }
    }
}
