/*
 * Builds the built-in "Plain Table 5" table style and holds small helpers that other parts of this
 * partial class use to set up code block, note and linked styles. PlainTable5Style fills in the
 * base table style first, then creates one conditional style per table region and registers each
 * one in the base style's ConditionalTableStylesCollection. The header, footer and edge-column
 * entries share font settings and a white background, and differ only in which of the six border
 * slots is visible. The helpers change or link the styles passed to them and return nothing,
 * except CreateNoteStyle, which returns a new style.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model.Styles
{
    internal static partial class BuiltInStylesGenerator
    {
        /// <summary>
        /// Returns a new style of the given type named from RadDocumentDefaultStyles, based on the
        /// default normal table style and marked as neither default, primary nor custom. It adds
        /// eight conditional entries for first and last row, first and last column, odd row and
        /// column banding, and the four corners. Each call builds fresh objects, so callers never
        /// share instances between documents.
        /// </summary>
        public static StyleDefinition PlainTable5Style(StyleType type)
        {
            StyleDefinition plainTable5Style = new StyleDefinition(type);
            plainTable5Style.Name = RadDocumentDefaultStyles.PlainTable5StyleName;
            plainTable5Style.DisplayName = RadDocumentDefaultStyles.PlainTable5StyleDisplayName;
            plainTable5Style.IsDefault = false;
            plainTable5Style.IsPrimary = false;
            plainTable5Style.IsCustom = false;
            // Properties not set here are taken from the default normal table style, so this
            // method sets only what differs from it.
            plainTable5Style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            plainTable5Style.ParagraphProperties.SpacingAfter = 0.0;
            plainTable5Style.ParagraphProperties.LineSpacing = 1.0;
            plainTable5Style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            // Cells get equal padding on two opposite sides and none on the other two, and the
            // table itself is not indented.
            plainTable5Style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            plainTable5Style.TableProperties.TableIndent = 0;
            // Both band sizes are set to 1 before any banding entry is added below. The
            // collection's add path only raises a band size that is still 0, so these values are
            // kept as they are.
            plainTable5Style.TableProperties.RowBandSize = 1;
            plainTable5Style.TableProperties.ColumnBandSize = 1;
            // The four edge entries all set both a concrete "Cambria" family and a major theme
            // font reference, italic, at the same size. A change to one of them usually has to be
            // repeated in the other three.
            StyleDefinition firstRowStyle = new StyleDefinition(StyleType.Table);
            firstRowStyle.SpanProperties.FontFamily = new FontFamily("Cambria");
            firstRowStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            firstRowStyle.SpanProperties.FontStyle = FontStyles.Italic;
            firstRowStyle.SpanProperties.FontSize = 17.3333339691162;
            // Only the fourth of the six border slots is a visible single line (width 0.6666667,
            // RGB 127,127,127, theme text1). The other five have zero width and Inherit style. The
            // last row, first column and last column entries use the second, third and first slot
            // for their line.
            firstRowStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 127, 127, 127), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            // Each edge entry pairs an explicit white background with the background1 theme
            // colour.
            firstRowStyle.TableCellProperties.Background = Color.FromArgb(255, 255, 255, 255);
            firstRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            // Add registers the entry under its condition type. A second Add for the same type
            // would replace the stored style rather than adding another.
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowStyle);

            // Mirrors the first-row entry except that its visible border is in the second slot
            // instead of the fourth.
            StyleDefinition lastRowStyle = new StyleDefinition(StyleType.Table);
            lastRowStyle.SpanProperties.FontFamily = new FontFamily("Cambria");
            lastRowStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            lastRowStyle.SpanProperties.FontStyle = FontStyles.Italic;
            lastRowStyle.SpanProperties.FontSize = 17.3333339691162;
            lastRowStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 127, 127, 127), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            lastRowStyle.TableCellProperties.Background = Color.FromArgb(255, 255, 255, 255);
            lastRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowStyle);

            // Same font and background as the row entries, with its visible border in the third
            // slot.
            StyleDefinition firstColStyle = new StyleDefinition(StyleType.Table);
            firstColStyle.SpanProperties.FontFamily = new FontFamily("Cambria");
            firstColStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            firstColStyle.SpanProperties.FontStyle = FontStyles.Italic;
            firstColStyle.SpanProperties.FontSize = 17.3333339691162;
            // The first column is the only entry in this style that changes paragraph alignment,
            // right-aligning its text.
            firstColStyle.ParagraphProperties.TextAlignment = RadTextAlignment.Right;
            firstColStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 127, 127, 127), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            firstColStyle.TableCellProperties.Background = Color.FromArgb(255, 255, 255, 255);
            firstColStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColStyle);

            // Same font and background as the other edge entries, with its visible border in the
            // first slot.
            StyleDefinition lastColStyle = new StyleDefinition(StyleType.Table);
            lastColStyle.SpanProperties.FontFamily = new FontFamily("Cambria");
            lastColStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            lastColStyle.SpanProperties.FontStyle = FontStyles.Italic;
            lastColStyle.SpanProperties.FontSize = 17.3333339691162;
            lastColStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0.6666667f, BorderStyle.Single, Color.FromArgb(255, 127, 127, 127), ThemeColorsEnum.text1, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            lastColStyle.TableCellProperties.Background = Color.FromArgb(255, 255, 255, 255);
            lastColStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColStyle);

            // The banding entries set only a cell background: explicit RGB 242,242,242 together
            // with the background1 theme colour and a ThemeFillShade value.
            StyleDefinition oddColStyle = new StyleDefinition(StyleType.Table);
            oddColStyle.TableCellProperties.Background = Color.FromArgb(255, 242, 242, 242);
            oddColStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            oddColStyle.TableCellProperties.ThemeFillShade = "F2";
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddColumnBanding, oddColStyle);

            // ConditionalTableStylesCollection.OddRowBanding with Background RGB 242,242,242
            StyleDefinition oddRowStyle = new StyleDefinition(StyleType.Table);
            oddRowStyle.TableCellProperties.Background = Color.FromArgb(255, 242, 242, 242);
            oddRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            oddRowStyle.TableCellProperties.ThemeFillShade = "F2";
            // Only odd row and odd column banding entries are created. No entry is added for the
            // even banding types.
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddRowBanding, oddRowStyle);

            // The corner entries set only borders. Each one sets a single slot to
            // BorderStyle.None, which is an explicit value rather than Inherit, and leaves the
            // others on Inherit.
            StyleDefinition topRightStyle = new StyleDefinition(StyleType.Table);
            // The top-right and bottom-right corners clear the first slot. This is the slot the
            // last-column entry draws its line in.
            topRightStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.None, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.TopRightCell, topRightStyle);

            StyleDefinition topLeftStyle = new StyleDefinition(StyleType.Table);
            // The top-left and bottom-left corners clear the third slot. This is the slot the
            // first-column entry draws its line in.
            topLeftStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.None, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.TopLeftCell, topLeftStyle);

            StyleDefinition bottomRightStyle = new StyleDefinition(StyleType.Table);
            bottomRightStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.None, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.BottomRightCell, bottomRightStyle);

            StyleDefinition bottomLeftStyle = new StyleDefinition(StyleType.Table);
            bottomLeftStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.None, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty),
                new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty));
            plainTable5Style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.BottomLeftCell, bottomLeftStyle);

            // The finished style is only returned. This method does not add it to any document or
            // style repository.
            return plainTable5Style;
        }

        /// <summary>
        /// Changes the given style in place to use fixed-pitch "Courier New" with no spacing before
        /// or after and no left indent. Name, DisplayName and IsDefault are left for the caller to
        /// set.
        /// </summary>
        private static void InitCodeBlockStyle(StyleDefinition codeBlockLine)
        {
            codeBlockLine.ParagraphProperties.SpacingBefore = 0;
            codeBlockLine.ParagraphProperties.SpacingAfter = 0;
            codeBlockLine.ParagraphProperties.LineSpacing = 1;
            // Unlike the table style, which uses Auto, line spacing here is AtLeast with a value
            // of 1.
            codeBlockLine.ParagraphProperties.LineSpacingType = LineSpacingType.AtLeast;
            codeBlockLine.ParagraphProperties.LeftIndent = 0;
            // Only a concrete font family is set, with no theme font reference, so a theme font
            // change does not affect this style.
            codeBlockLine.SpanProperties.FontFamily = new FontFamily("Courier New");
            codeBlockLine.SpanProperties.FontSize = 13.333333333333334;
            codeBlockLine.IsPrimary = false;
            codeBlockLine.IsCustom = false;
        }

        /// <summary>
        /// Returns a new style with the given name, display name and type, flagged as neither
        /// custom nor primary. IsDefault and all formatting are left at the constructor's values.
        /// </summary>
        private static StyleDefinition CreateNoteStyle(string name, string dispalyName, StyleType type)
        {
            StyleDefinition newStyle = new StyleDefinition(name, type);
            newStyle.DisplayName = dispalyName;
            newStyle.IsCustom = false;
            newStyle.IsPrimary = false;
            return newStyle;
        }

        /// <summary>
        /// Makes the two styles reference each other through LinkedStyle, so each can be reached
        /// from the other. Any style that was linked to either argument before keeps its own
        /// LinkedStyle value.
        /// </summary>
        private static void LinkStyles(StyleDefinition paragraphStyle, StyleDefinition charStyle)
        {
            paragraphStyle.LinkedStyle = charStyle;
            charStyle.LinkedStyle = paragraphStyle;
        }
    }
}
