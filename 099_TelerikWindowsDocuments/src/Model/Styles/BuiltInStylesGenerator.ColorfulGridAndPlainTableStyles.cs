/*
 * Builds built-in table style definitions in code. There are three colourful-grid styles that
 * differ only in theme accent (4, 5, 6) and their matching RGB values, a light grid style, and a
 * plain table style. Each public static method creates a fresh StyleDefinition of the caller's
 * StyleType, fills in its name, flags, base style, paragraph, table and cell properties, and
 * returns it. The methods share no state and can be called in any order. Four of them attach
 * first/last row and column and odd-band parts as separate StyleDefinitions of StyleType.Table,
 * keyed by ConditionalTableStyleTypes. Most colours are set as a pair: an explicit Color plus a
 * ThemeColorsEnum entry, often with a hex tint or shade string.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model.Styles
{
    internal static partial class BuiltInStylesGenerator
    {
        #region Table Styles

        /// <summary>
        /// Each call builds new StyleDefinition, Border and Color objects, so a caller can change
        /// the returned style without affecting the result of a later call. The type argument is
        /// used only for the outer definition; the six conditional parts are always created as
        /// StyleType.Table. ColorfulGridAccent5Style and ColorfulGridAccent6Style follow exactly
        /// the same steps, so any structural change here should be repeated in both.
        /// </summary>
        public static StyleDefinition ColorfulGridAccent4Style(StyleType type)
        {
            // The definition is created first and then filled property by property; nothing reads
            // these values back inside this method, so the order of the assignments below does not
            // matter.
            StyleDefinition style = new StyleDefinition(type);

            // Both the name and the display name are looked up with index 4, and that index must
            // stay in step with every accent4 theme reference below, or the style's name would not
            // match its colours.
            style.Name = RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(4);
            style.DisplayName = RadDocumentDefaultStyles.GetColorfulGridAccentStyleDisplayNameByIndex(4);
            // All three flags are false; every style built in this file uses this same
            // combination.
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            // The base is the default normal table style, the same base used by all five methods
            // in this file.
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;

            // Black text paired with theme text1. The last-row part repeats this exact pair, while
            // the first and last column parts replace it with white and background1.
            style.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0x0, G = 0x0, B = 0x0 };
            style.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            // Zero spacing after, line spacing 1.0, type Auto; every method in this file sets
            // these same three values.
            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1.0;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            // Six Border arguments in the TableBorders constructor's order. Only the fifth is
            // drawn: a single line of width 0.6666667 (two thirds) in white paired with
            // background1. The other five have width 0, BorderStyle.None, black and theme none.
            // Reordering these lines changes which position gets the visible line.
            style.TableProperties.Borders = new TableBorders(
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 255, G = 255, B = 255 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", "")
                        );
            // Padding values 7, 0, 7, 0 in the Padding constructor's order: two positions get 7
            // and two get 0. All five styles use these values.
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            // Band sizes of 1 for rows and columns go with the OddRowBanding and OddColumnBanding
            // parts added below. TableGridLightStyle sets neither size and adds no band parts.
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // Base cell fill is RGB (230, 224, 236) with accent4 and tint "33". The parts below
            // reuse accent4 and get darker explicit RGB in a fixed order. Rows use "66" at (204,
            // 193, 218), bands "7F" at (192, 178, 209), and columns shade "BF" at (96, 74, 123).
            // Red steps 230 → 204 → 192 → 96.
            style.TableCellProperties.Background = new Color() { A = 255, R = 230, G = 224, B = 236 };
            style.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;
            style.TableCellProperties.ThemeFillTint = "33";

            // First row: bold text on the "66" fill. It sets no fore colour of its own, unlike the
            // last row.
            StyleDefinition firstRowStyle = new StyleDefinition(StyleType.Table);
            firstRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            firstRowStyle.TableCellProperties.Background = new Color() { A = 255, R = 204, G = 193, B = 218 };
            firstRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;
            firstRowStyle.TableCellProperties.ThemeFillTint = "66";
            // Each ConditionalTableStyleTypes key is added once per method. The six keys are
            // FirstRow, LastRow, FirstColumn, LastColumn, OddColumnBanding and OddRowBanding; no
            // even-band keys are added.
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowStyle);

            // Last row copies the first row's bold weight and fill, (204, 193, 218) with accent4
            // and tint "66". It also sets the black/text1 fore colour pair the base style already
            // uses.
            StyleDefinition lastRowStyle = new StyleDefinition(StyleType.Table);
            lastRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            lastRowStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0x0, G = 0x0, B = 0x0 }; 
            lastRowStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;
            lastRowStyle.TableCellProperties.Background = new Color() { A = 255, R = 204, G = 193, B = 218 };
            lastRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;

            lastRowStyle.TableCellProperties.ThemeFillTint = "66";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowStyle);

            // First column: white text paired with background1 on the darkest fill. No bold weight
            // is set, so only the row parts make text bold.
            StyleDefinition firstColumnStyle = new StyleDefinition(StyleType.Table);

            firstColumnStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0xFF, G = 0xFF, B = 0xFF };
            firstColumnStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.background1;

            // This fill pairs the explicit RGB with accent4 and a shade string ("BF") instead of a
            // tint, the only shade in this method.
            firstColumnStyle.TableCellProperties.Background = new Color() { A = 255, R = 96, G = 74, B = 123 };
            firstColumnStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;

            firstColumnStyle.TableCellProperties.ThemeFillShade = "BF";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnStyle);

            // Last column is a separate object holding the same values as the first column, so
            // editing one part later does not change the other.
            StyleDefinition lastColumnStyle = new StyleDefinition(StyleType.Table);
            lastColumnStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0xFF, G = 0xFF, B = 0xFF };
            lastColumnStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.background1;

            lastColumnStyle.TableCellProperties.Background = new Color() {A = 255, R = 96, G = 74, B = 123};
            lastColumnStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;

            lastColumnStyle.TableCellProperties.ThemeFillShade = "BF";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnStyle);

            // Odd column bands use (192, 178, 209) with accent4 and tint "7F", between the row
            // fill and the column fill in darkness.
            StyleDefinition oddColumnBandingStyle = new StyleDefinition(StyleType.Table);

            oddColumnBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 192, G = 178, B = 209 };
            oddColumnBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;
            oddColumnBandingStyle.TableCellProperties.ThemeFillTint = "7F";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddColumnBanding, oddColumnBandingStyle);

            // Odd row bands use exactly the same fill as odd column bands, so a cell in both an
            // odd row and an odd column gets the same colour either way.
            StyleDefinition oddRowBandingStyle = new StyleDefinition(StyleType.Table);

            oddRowBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 192, G = 178, B = 209 };
            oddRowBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent4;
            oddRowBandingStyle.TableCellProperties.ThemeFillTint = "7F";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddRowBanding, oddRowBandingStyle);

            // Returns the populated style; this method only builds it and does not add it to any
            // collection.
            return style;
        }

        /// <summary>
        /// Same steps as ColorfulGridAccent4Style with index 5 and accent5 throughout. Only the
        /// explicit RGB fills differ, and the border, padding, spacing and text settings are
        /// identical.
        /// </summary>
        public static StyleDefinition ColorfulGridAccent5Style(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);

            // Index 5 here must match the accent5 theme references used for every fill below.
            style.Name = RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(5);
            style.DisplayName = RadDocumentDefaultStyles.GetColorfulGridAccentStyleDisplayNameByIndex(5);
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;

            style.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0x0, G = 0x0, B = 0x0 }; 
            style.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1.0;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            style.TableProperties.Borders = new TableBorders(
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 255, G = 255, B = 255 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", "")
                        );
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // Accent5 fills darken in the same order as accent 4. Base is (219, 238, 244) "33",
            // rows (183, 222, 232) "66", bands (165, 214, 227) "7F", and columns (49, 133, 155)
            // shade "BF".
            style.TableCellProperties.Background = new Color() { A = 255, R = 219, G = 238, B = 244 };
            style.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;
            style.TableCellProperties.ThemeFillTint = "33";

            StyleDefinition firstRowStyle = new StyleDefinition(StyleType.Table);
            firstRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold; 
            firstRowStyle.TableCellProperties.Background = new Color() { A = 255, R = 183, G = 222, B = 232 };
            firstRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;
            firstRowStyle.TableCellProperties.ThemeFillTint = "66";
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowStyle);

            // As in accent 4, the last row adds the black/text1 fore colour that the first row
            // leaves out.
            StyleDefinition lastRowStyle = new StyleDefinition(StyleType.Table);
            lastRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            lastRowStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0x0, G = 0x0, B = 0x0 }; 
            lastRowStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;
            lastRowStyle.TableCellProperties.Background = new Color() { A = 255, R = 183, G = 222, B = 232 };
            lastRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;

            lastRowStyle.TableCellProperties.ThemeFillTint = "66";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowStyle);

            // First and last column parts carry white background1 text and the shade "BF" fill.
            // Both are built separately below with identical values.
            StyleDefinition firstColumnStyle = new StyleDefinition(StyleType.Table);

            firstColumnStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0xFF, G = 0xFF, B = 0xFF }; 
            firstColumnStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.background1;

            firstColumnStyle.TableCellProperties.Background = new Color() { A = 255, R = 49, G = 133, B = 155 };
            firstColumnStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;

            firstColumnStyle.TableCellProperties.ThemeFillShade = "BF";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnStyle);

            StyleDefinition lastColumnStyle = new StyleDefinition(StyleType.Table);
            lastColumnStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0xFF, G = 0xFF, B = 0xFF }; 
            lastColumnStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.background1;

            lastColumnStyle.TableCellProperties.Background = new Color() {A = 255, R = 49, G = 133, B = 155};
            lastColumnStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;

            lastColumnStyle.TableCellProperties.ThemeFillShade = "BF";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnStyle);

            // Odd column and odd row bands share (165, 214, 227) with accent5 and tint "7F".
            StyleDefinition oddColumnBandingStyle = new StyleDefinition(StyleType.Table);

            oddColumnBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 165, G = 214, B = 227 };
            oddColumnBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;
            oddColumnBandingStyle.TableCellProperties.ThemeFillTint = "7F";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddColumnBanding, oddColumnBandingStyle);

            StyleDefinition oddRowBandingStyle = new StyleDefinition(StyleType.Table);

            oddRowBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 165, G = 214, B = 227 };
            oddRowBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent5;
            oddRowBandingStyle.TableCellProperties.ThemeFillTint = "7F";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddRowBanding, oddRowBandingStyle);

            return style;
        }

        /// <summary>
        /// Same steps as the accent 4 and accent 5 methods with index 6 and accent6, and only the
        /// explicit RGB fills differ.
        /// </summary>
        public static StyleDefinition ColorfulGridAccent6Style(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);

            // Index 6 must stay in step with the accent6 theme references below.
            style.Name = RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(6);
            style.DisplayName = RadDocumentDefaultStyles.GetColorfulGridAccentStyleDisplayNameByIndex(6);
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;

            style.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0x0, G = 0x0, B = 0x0 }; 
            style.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1.0;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            style.TableProperties.Borders = new TableBorders(
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 255, G = 255, B = 255 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0f, BorderStyle.None, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", "")
                        );
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // Accent6 fills follow the same order as before. Base is (253, 234, 218) "33", rows
            // (252, 213, 181) "66", bands (251, 203, 163) "7F", and columns (228, 108, 10) shade
            // "BF".
            style.TableCellProperties.Background = new Color() { A = 255, R = 253, G = 234, B = 218 };
            style.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;
            style.TableCellProperties.ThemeFillTint = "33";

            StyleDefinition firstRowStyle = new StyleDefinition(StyleType.Table);
            firstRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold; 
            firstRowStyle.TableCellProperties.Background = new Color() { A = 255, R = 252, G = 213, B = 181 };
            firstRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;
            firstRowStyle.TableCellProperties.ThemeFillTint = "66";
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowStyle);

            // Last row again sets bold plus the black/text1 pair on the "66" fill.
            StyleDefinition lastRowStyle = new StyleDefinition(StyleType.Table);
            lastRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            lastRowStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0x0, G = 0x0, B = 0x0 }; 
            lastRowStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;
            lastRowStyle.TableCellProperties.Background = new Color() { A = 255, R = 252, G = 213, B = 181 };
            lastRowStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;

            lastRowStyle.TableCellProperties.ThemeFillTint = "66";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowStyle);

            // First and last columns use white text on (228, 108, 10) with accent6 and shade "BF".
            StyleDefinition firstColumnStyle = new StyleDefinition(StyleType.Table);

            firstColumnStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0xFF, G = 0xFF, B = 0xFF }; 
            firstColumnStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.background1;

            firstColumnStyle.TableCellProperties.Background = new Color() { A = 255, R = 228, G = 108, B = 10 };
            firstColumnStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;

            firstColumnStyle.TableCellProperties.ThemeFillShade = "BF";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnStyle);

            StyleDefinition lastColumnStyle = new StyleDefinition(StyleType.Table);
            lastColumnStyle.SpanProperties.ForeColor = new System.Windows.Media.Color() { A = 255, R = 0xFF, G = 0xFF, B = 0xFF };
            lastColumnStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.background1;

            lastColumnStyle.TableCellProperties.Background = new Color() {A = 255, R = 228, G = 108, B = 10};
            lastColumnStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;

            lastColumnStyle.TableCellProperties.ThemeFillShade = "BF";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnStyle);

            // Both band parts use the same "7F" fill, so odd rows and odd columns look alike.
            StyleDefinition oddColumnBandingStyle = new StyleDefinition(StyleType.Table);

            oddColumnBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 251, G = 203, B = 163 };
            oddColumnBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;
            oddColumnBandingStyle.TableCellProperties.ThemeFillTint = "7F";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddColumnBanding, oddColumnBandingStyle);

            StyleDefinition oddRowBandingStyle = new StyleDefinition(StyleType.Table);

            oddRowBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 251, G = 203, B = 163 };
            oddRowBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.accent6;
            oddRowBandingStyle.TableCellProperties.ThemeFillTint = "7F";

            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddRowBanding, oddRowBandingStyle);

            return style;
        }

        /// <summary>
        /// Light grid style: one gray single border in all six positions and nothing else. It has
        /// no cell fill, no span colour, no band sizes and no conditional parts. Its border values
        /// equal PlainTable1Style's: Color.FromArgb(255, 191, 191, 191) sets the same A, R, G, B as
        /// the initializer form used there.
        /// </summary>
        public static StyleDefinition TableGridLightStyle(StyleType type)
        {
            // ParagraphProperties = { ... } and TableProperties = { ... } are nested object
            // initializers without new. They set members on the objects the new StyleDefinition
            // already exposes instead of assigning fresh ones, so those getters must return
            // non-null objects right after construction.
            StyleDefinition result = new StyleDefinition(type)
            {
                Name = RadDocumentDefaultStyles.TableGridLightStyleName,
                DisplayName = RadDocumentDefaultStyles.TableGridLightStyleDisplayName,
                IsDefault = false,
                IsPrimary = false,
                IsCustom = false,
                BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName,

                ParagraphProperties =
                {
                    SpacingAfter = 0,
                    LineSpacing = 1.0,
                    LineSpacingType = LineSpacingType.Auto
                },
                TableProperties =
                {
                    Borders = new TableBorders(
                        new Border(0.6666667f, BorderStyle.Single, System.Windows.Media.Color.FromArgb(255, 191, 191, 191), ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, System.Windows.Media.Color.FromArgb(255, 191, 191, 191), ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, System.Windows.Media.Color.FromArgb(255, 191, 191, 191), ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, System.Windows.Media.Color.FromArgb(255, 191, 191, 191), ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, System.Windows.Media.Color.FromArgb(255, 191, 191, 191), ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, System.Windows.Media.Color.FromArgb(255, 191, 191, 191), ThemeColorsEnum.background1, "","")),
                    CellPadding = new Padding(7, 0, 7, 0),
                    TableIndent = 0,
                }
            };

            // Returns the style; unlike the other methods it has no conditional parts to add.
            return result;
        }

        /// <summary>
        /// Plain table style: the same gray grid as TableGridLightStyle, plus bold text in the
        /// first and last row and column, a double line on the last row, and light gray odd bands.
        /// No base cell fill or span colour is set, so text colour is left to the base style.
        /// </summary>
        public static StyleDefinition PlainTable1Style(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.Name = RadDocumentDefaultStyles.PlainTable1StyleName;
            style.DisplayName = RadDocumentDefaultStyles.PlainTable1StyleDisplayName;
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;

            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1.0;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            // All six positions get the same single line, width 0.6666667, RGB 191 gray and theme
            // background1.
            style.TableProperties.Borders = new TableBorders(
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", ""),
                        new Border(0.6666667f, BorderStyle.Single, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", "")
                        );
            // Padding, indent and band sizes match the colourful grid styles.
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            // First row only makes text bold and changes no fill or border.
            StyleDefinition firstRowStyle = new StyleDefinition(StyleType.Table);
            firstRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstRow, firstRowStyle);

            StyleDefinition lastRowStyle = new StyleDefinition(StyleType.Table);
            lastRowStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            // Last-row cell borders go on TableCellProperties as TableCellBorders, not on the
            // table's TableBorders. Only the second argument is drawn: a double line in the grid's
            // gray and width. The other five are width 0 with BorderStyle.Inherit and theme none.
            lastRowStyle.TableCellProperties.Borders = new TableCellBorders(
                new Border(0f, BorderStyle.Inherit, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                new Border(0.6666667f, BorderStyle.Double, new Color() { A = 255, R = 191, G = 191, B = 191 }, ThemeColorsEnum.background1, "", ""),
                new Border(0f, BorderStyle.Inherit, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                new Border(0f, BorderStyle.Inherit, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                new Border(0f, BorderStyle.Inherit, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""),
                new Border(0f, BorderStyle.Inherit, new Color() { A = 255, R = 0, G = 0, B = 0 }, ThemeColorsEnum.none, "", ""));
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastRow, lastRowStyle);

            // First and last columns, like the first row, only set bold text.
            StyleDefinition firstColumnStyle = new StyleDefinition(StyleType.Table);
            firstColumnStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.FirstColumn, firstColumnStyle);

            StyleDefinition lastColumnStyle = new StyleDefinition(StyleType.Table);
            lastColumnStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.LastColumn, lastColumnStyle);

            // Odd column bands use (242, 242, 242) with background1 and shade "F2". They derive
            // from the background theme colour, not an accent, and use a shade rather than a tint.
            StyleDefinition oddColumnBandingStyle = new StyleDefinition(StyleType.Table);
            oddColumnBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 242, G = 242, B = 242 };
            oddColumnBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            oddColumnBandingStyle.TableCellProperties.ThemeFillShade = "F2";
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddColumnBanding, oddColumnBandingStyle);

            // Odd row bands repeat the column band fill exactly.
            StyleDefinition oddRowBandingStyle = new StyleDefinition(StyleType.Table);
            oddRowBandingStyle.TableCellProperties.Background = new Color() { A = 255, R = 242, G = 242, B = 242 };
            oddRowBandingStyle.TableCellProperties.ThemeBackground = ThemeColorsEnum.background1;
            oddRowBandingStyle.TableCellProperties.ThemeFillShade = "F2";
            style.ConditionalTableStylesCollection.Add(ConditionalTableStyleTypes.OddRowBanding, oddRowBandingStyle);

            // Returns the style with six conditional parts under the same keys as the colourful
            // grid styles.
            return style;
        }

        #endregion
    }
}
