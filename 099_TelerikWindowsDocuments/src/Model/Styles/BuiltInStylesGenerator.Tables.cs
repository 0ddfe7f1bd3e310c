using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// The built-in table style families that BuiltInStyles registers and that no generator above writes out one by one
    /// (the Grid Table, List Table and Plain Table families of the newer set, the Light, Medium, Dark and Colorful
    /// families of the older set, each plain and in accents 1 to 6). Every family is built by one recipe from its accent
    /// colour: like the styles written out above, the borders, fills and texts use the accent's theme slot with the RGB
    /// value of the default theme, lighter (a tint) or darker (a shade) as the family asks. The plain style of a family
    /// uses the text colour (black) where the accent styles use their accent.
    /// </summary>
    internal static partial class BuiltInStylesGenerator
    {
        private enum TableLook
        {
            PlainTable2, PlainTable3, PlainTable4,
            GridTable1Light, GridTable2, GridTable3, GridTable4, GridTable5Dark, GridTable6Colorful, GridTable7Colorful,
            ListTable1Light, ListTable2, ListTable3, ListTable4, ListTable5Dark, ListTable6Colorful, ListTable7Colorful,
            LightShading, LightList, LightGrid, MediumShading1, MediumShading2, MediumList1, MediumList2,
            MediumGrid1, MediumGrid2, MediumGrid3, DarkList, ColorfulShading, ColorfulList, ColorfulGrid
        }

        // The accent colours of the default theme (accent1 to accent6), as the styles written out above use them.
        private static readonly Color[] DefaultThemeAccentColors = new Color[]
        {
            Color.FromArgb(255, 79, 129, 189),
            Color.FromArgb(255, 192, 80, 77),
            Color.FromArgb(255, 155, 187, 89),
            Color.FromArgb(255, 128, 100, 162),
            Color.FromArgb(255, 75, 172, 198),
            Color.FromArgb(255, 247, 150, 70)
        };

        private struct TableColor
        {
            public Color Color;
            public ThemeColorsEnum Slot;
            public string Tint;
            public string Shade;
        }

        private static StyleDefinition CreateTableStyle(TableLook look, int accent, string name, string displayName, StyleType type)
        {
            ThemeColorsEnum slot = accent == 0 ? ThemeColorsEnum.text1 : (ThemeColorsEnum)((int)ThemeColorsEnum.accent1 + accent - 1);
            Color baseColor = accent == 0 ? Color.FromArgb(255, 0, 0, 0) : DefaultThemeAccentColors[accent - 1];
            TableColor solid = new TableColor { Color = baseColor, Slot = slot, Tint = string.Empty, Shade = string.Empty };
            TableColor tint20 = Tint(solid, 0.2), tint25 = Tint(solid, 0.25), tint40 = Tint(solid, 0.4), tint50 = Tint(solid, 0.5);
            TableColor tint60 = Tint(solid, 0.6), tint75 = Tint(solid, 0.75), shade75 = Shade(solid, 0.75), shade50 = Shade(solid, 0.5);
            TableColor white = new TableColor { Color = Color.FromArgb(255, 255, 255, 255), Slot = ThemeColorsEnum.background1, Tint = string.Empty, Shade = string.Empty };
            TableColor black = new TableColor { Color = Color.FromArgb(255, 0, 0, 0), Slot = ThemeColorsEnum.text1, Tint = string.Empty, Shade = string.Empty };
            TableColor lightGray = Tint(black, 0.05);

            StyleDefinition style = new StyleDefinition(type);
            style.Name = name;
            style.DisplayName = displayName;
            style.IsDefault = false;
            style.IsPrimary = false;
            style.IsCustom = false;
            style.BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName;
            style.ParagraphProperties.SpacingAfter = 0;
            style.ParagraphProperties.LineSpacing = 1;
            style.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;
            style.TableProperties.CellPadding = new Padding(7, 0, 7, 0);
            style.TableProperties.TableIndent = 0;
            style.TableProperties.RowBandSize = 1;
            style.TableProperties.ColumnBandSize = 1;

            StyleDefinition firstRow = AddConditionalStyle(style, ConditionalTableStyleTypes.FirstRow, true);
            StyleDefinition lastRow = AddConditionalStyle(style, ConditionalTableStyleTypes.LastRow, true);
            StyleDefinition firstColumn = AddConditionalStyle(style, ConditionalTableStyleTypes.FirstColumn, true);
            StyleDefinition lastColumn = AddConditionalStyle(style, ConditionalTableStyleTypes.LastColumn, true);

            switch (look)
            {
                case TableLook.PlainTable2:
                    style.TableProperties.Borders = TableLines(null, Line(tint50), null, Line(tint50), null, null);
                    SetCellBorders(firstRow, null, null, null, Line(tint50));
                    SetCellBorders(lastRow, null, Line(tint50), null, null);
                    AddBandingLines(style, Line(tint50));
                    break;
                case TableLook.PlainTable3:
                    SetCellBorders(firstRow, null, null, null, Line(tint50));
                    SetCellBorders(firstColumn, null, null, Line(tint50), null);
                    AddBanding(style, lightGray);
                    break;
                case TableLook.PlainTable4:
                    AddBanding(style, lightGray);
                    break;
                case TableLook.GridTable1Light:
                    style.TableProperties.Borders = AllTableLines(Line(tint40));
                    SetCellBorders(firstRow, null, null, null, Line(tint60, 2));
                    SetCellBorders(lastRow, null, DoubleLine(tint60), null, null);
                    break;
                case TableLook.GridTable2:
                    style.TableProperties.Borders = TableLines(null, Line(tint60), null, Line(tint60), Line(tint60), Line(tint60));
                    SetCellBorders(firstRow, null, null, null, Line(tint60, 2));
                    SetCellBorders(lastRow, null, DoubleLine(tint60), null, null);
                    AddBanding(style, tint20);
                    break;
                case TableLook.GridTable3:
                    style.TableProperties.Borders = AllTableLines(Line(tint60));
                    AddBanding(style, tint20);
                    break;
                case TableLook.GridTable4:
                    style.TableProperties.Borders = AllTableLines(Line(tint60));
                    SetColors(white, solid, firstRow);
                    SetCellBorders(firstRow, Line(solid), Line(solid), Line(solid), Line(solid));
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBanding(style, tint20);
                    break;
                case TableLook.GridTable5Dark:
                    style.TableProperties.Borders = AllTableLines(Line(white));
                    SetFill(style, tint20);
                    SetColors(white, solid, firstRow, lastRow, firstColumn, lastColumn);
                    AddBanding(style, tint40);
                    break;
                case TableLook.GridTable6Colorful:
                case TableLook.GridTable7Colorful:
                    style.TableProperties.Borders = AllTableLines(Line(tint60));
                    SetFore(style, shade75);
                    SetCellBorders(firstRow, null, null, null, Line(tint60, 2));
                    SetCellBorders(lastRow, null, DoubleLine(tint60), null, null);
                    if (look == TableLook.GridTable7Colorful)
                    {
                        SetItalic(firstRow, firstColumn, lastColumn);
                    }

                    AddBanding(style, tint20);
                    break;
                case TableLook.ListTable1Light:
                    SetCellBorders(firstRow, null, null, null, Line(tint60));
                    SetCellBorders(lastRow, null, Line(tint60), null, null);
                    AddBanding(style, tint20);
                    break;
                case TableLook.ListTable2:
                    style.TableProperties.Borders = TableLines(null, Line(tint60), null, Line(tint60), Line(tint60), null);
                    AddBanding(style, tint20);
                    break;
                case TableLook.ListTable3:
                    style.TableProperties.Borders = TableLines(Line(solid), Line(solid), Line(solid), Line(solid), null, null);
                    SetColors(white, solid, firstRow);
                    SetCellBorders(lastRow, null, Line(solid), null, null);
                    AddBandingLines(style, Line(solid));
                    break;
                case TableLook.ListTable4:
                    style.TableProperties.Borders = TableLines(Line(tint60), Line(tint60), Line(tint60), Line(tint60), Line(tint60), null);
                    SetColors(white, solid, firstRow);
                    SetCellBorders(firstRow, Line(solid), Line(solid), Line(solid), Line(solid));
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBanding(style, tint20);
                    break;
                case TableLook.ListTable5Dark:
                    style.TableProperties.Borders = TableLines(Line(solid, 1.3333333f), Line(solid, 1.3333333f), Line(solid, 1.3333333f), Line(solid, 1.3333333f), null, null);
                    SetColors(white, solid, style);
                    SetCellBorders(firstRow, null, null, null, Line(white, 2));
                    SetCellBorders(lastRow, null, DoubleLine(white), null, null);
                    SetCellBorders(firstColumn, null, null, Line(white), null);
                    SetCellBorders(lastColumn, Line(white), null, null, null);
                    SetCellBorders(AddConditionalStyle(style, ConditionalTableStyleTypes.OddColumnBanding, false), Line(white), null, Line(white), null);
                    SetCellBorders(AddConditionalStyle(style, ConditionalTableStyleTypes.OddRowBanding, false), null, Line(white), null, Line(white));
                    break;
                case TableLook.ListTable6Colorful:
                case TableLook.ListTable7Colorful:
                    SetFore(style, shade75);
                    if (look == TableLook.ListTable6Colorful)
                    {
                        style.TableProperties.Borders = TableLines(null, Line(solid), null, Line(solid), null, null);
                        SetCellBorders(firstRow, null, null, null, Line(solid));
                        SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    }
                    else
                    {
                        SetCellBorders(firstRow, null, null, null, Line(solid));
                        SetCellBorders(lastRow, null, Line(solid), null, null);
                        SetItalic(firstRow, firstColumn, lastColumn);
                    }

                    AddBanding(style, tint20);
                    break;
                case TableLook.LightShading:
                    style.TableProperties.Borders = TableLines(null, Line(solid, 1.3333333f), null, Line(solid, 1.3333333f), null, null);
                    SetFore(style, shade75);
                    SetCellBorders(firstRow, null, Line(solid), null, Line(solid));
                    SetCellBorders(lastRow, null, Line(solid), null, Line(solid));
                    AddBanding(style, tint25);
                    break;
                case TableLook.LightList:
                    style.TableProperties.Borders = TableLines(Line(solid), Line(solid), Line(solid), Line(solid), null, null);
                    SetColors(white, solid, firstRow);
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBandingLines(style, Line(solid));
                    break;
                case TableLook.LightGrid:
                    style.TableProperties.Borders = AllTableLines(Line(solid));
                    SetCellBorders(firstRow, null, null, null, Line(solid, 3));
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBanding(style, tint25);
                    break;
                case TableLook.MediumShading1:
                    style.TableProperties.Borders = TableLines(Line(tint75), Line(tint75), Line(tint75), Line(tint75), Line(tint75), null);
                    SetColors(white, solid, firstRow);
                    SetCellBorders(lastRow, null, DoubleLine(tint75), null, null);
                    AddBanding(style, tint25);
                    break;
                case TableLook.MediumShading2:
                    style.TableProperties.Borders = TableLines(null, Line(solid, 3), null, Line(solid, 3), null, null);
                    SetColors(white, solid, firstRow, firstColumn);
                    SetFill(lastRow, white);
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBanding(style, Tint(black, 0.15));
                    break;
                case TableLook.MediumList1:
                    style.TableProperties.Borders = TableLines(null, Line(solid, 1.3333333f), null, Line(solid, 1.3333333f), null, null);
                    SetCellBorders(firstRow, null, null, null, Line(solid));
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBanding(style, tint25);
                    break;
                case TableLook.MediumList2:
                    style.TableProperties.Borders = TableLines(Line(solid), Line(solid), Line(solid), Line(solid), null, null);
                    SetCellBorders(firstRow, null, null, null, Line(solid, 3));
                    SetCellBorders(firstColumn, null, null, Line(solid), null);
                    SetCellBorders(lastRow, null, DoubleLine(solid), null, null);
                    AddBanding(style, tint25);
                    break;
                case TableLook.MediumGrid1:
                    style.TableProperties.Borders = AllTableLines(Line(tint75));
                    SetFill(style, tint25);
                    SetCellBorders(lastRow, null, Line(tint75, 2), null, null);
                    AddBanding(style, tint50);
                    break;
                case TableLook.MediumGrid2:
                    style.TableProperties.Borders = AllTableLines(Line(solid));
                    SetFill(style, tint25);
                    SetFill(firstRow, tint20);
                    SetFill(lastRow, tint20);
                    SetFill(firstColumn, tint20);
                    AddBanding(style, tint50);
                    break;
                case TableLook.MediumGrid3:
                    style.TableProperties.Borders = AllTableLines(Line(white));
                    SetFill(style, tint25);
                    SetColors(white, solid, firstRow, lastRow, firstColumn, lastColumn);
                    AddBanding(style, tint50);
                    break;
                case TableLook.DarkList:
                    SetColors(white, solid, style);
                    SetCellBorders(firstRow, null, null, null, Line(white, 4));
                    SetFill(lastRow, shade50);
                    SetCellBorders(lastRow, null, DoubleLine(white), null, null);
                    SetFill(firstColumn, shade75);
                    SetCellBorders(firstColumn, null, null, Line(white), null);
                    SetFill(lastColumn, shade75);
                    SetCellBorders(lastColumn, Line(white), null, null, null);
                    AddBanding(style, shade75);
                    break;
                case TableLook.ColorfulShading:
                    style.TableProperties.Borders = TableLines(null, Line(solid, 4), null, null, null, null);
                    SetFill(style, Tint(solid, 0.1));
                    SetColors(white, shade75, firstRow);
                    SetFore(lastRow, shade75);
                    SetColors(white, shade75, firstColumn, lastColumn);
                    AddBanding(style, tint25);
                    break;
                case TableLook.ColorfulList:
                    SetFill(style, Tint(solid, 0.1));
                    SetColors(white, shade75, firstRow);
                    SetFore(lastRow, shade75);
                    SetCellBorders(lastRow, null, Line(solid, 2), null, null);
                    AddBanding(style, tint25);
                    break;
                case TableLook.ColorfulGrid:
                    style.TableProperties.Borders = TableLines(null, null, null, null, Line(white), null);
                    SetFill(style, tint20);
                    SetFill(firstRow, tint40);
                    SetFill(lastRow, tint40);
                    SetColors(white, shade75, firstColumn, lastColumn);
                    AddBanding(style, tint50);
                    break;
            }

            return style;
        }

        private static TableColor Tint(TableColor color, double amount)
        {
            Color c = color.Color;
            return new TableColor
            {
                Color = Color.FromArgb(255, Mix(c.R, 255, amount), Mix(c.G, 255, amount), Mix(c.B, 255, amount)),
                Slot = color.Slot,
                Tint = ((int)Math.Round(amount * 255)).ToString("X2", CultureInfo.InvariantCulture),
                Shade = string.Empty
            };
        }

        private static TableColor Shade(TableColor color, double amount)
        {
            Color c = color.Color;
            return new TableColor
            {
                Color = Color.FromArgb(255, Mix(c.R, 0, amount), Mix(c.G, 0, amount), Mix(c.B, 0, amount)),
                Slot = color.Slot,
                Tint = string.Empty,
                Shade = ((int)Math.Round(amount * 255)).ToString("X2", CultureInfo.InvariantCulture)
            };
        }

        private static byte Mix(byte value, int towards, double amount)
        {
            return (byte)Math.Round(value * amount + towards * (1 - amount));
        }

        private static Border Line(TableColor color, float thickness = 0.6666667f)
        {
            return new Border(thickness, BorderStyle.Single, color.Color, color.Slot, color.Shade, color.Tint);
        }

        private static Border DoubleLine(TableColor color)
        {
            return new Border(0.3333333f, BorderStyle.Double, color.Color, color.Slot, color.Shade, color.Tint);
        }

        private static TableBorders AllTableLines(Border line)
        {
            return TableLines(line, line, line, line, line, line);
        }

        private static TableBorders TableLines(Border left, Border top, Border right, Border bottom, Border insideHorizontal, Border insideVertical)
        {
            return new TableBorders(left ?? NoLine(), top ?? NoLine(), right ?? NoLine(), bottom ?? NoLine(), insideHorizontal ?? NoLine(), insideVertical ?? NoLine());
        }

        private static Border NoLine()
        {
            return new Border(0, BorderStyle.None, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty);
        }

        private static Border InheritedLine()
        {
            return new Border(0, BorderStyle.Inherit, Color.FromArgb(255, 0, 0, 0), ThemeColorsEnum.none, string.Empty, string.Empty);
        }

        /// <summary>
        /// The cell borders of a conditional style; a side given as null keeps the border the table gives it.
        /// </summary>
        private static void SetCellBorders(StyleDefinition conditionalStyle, Border left, Border top, Border right, Border bottom)
        {
            conditionalStyle.TableCellProperties.Borders = new TableCellBorders(
                left ?? InheritedLine(), top ?? InheritedLine(), right ?? InheritedLine(), bottom ?? InheritedLine(), InheritedLine(), InheritedLine());
        }

        private static StyleDefinition AddConditionalStyle(StyleDefinition style, ConditionalTableStyleTypes kind, bool bold)
        {
            StyleDefinition conditionalStyle = new StyleDefinition(StyleType.Table);
            if (bold)
            {
                conditionalStyle.SpanProperties.FontWeight = FontWeights.Bold;
            }

            style.ConditionalTableStylesCollection.Add(kind, conditionalStyle);
            return conditionalStyle;
        }

        /// <summary>
        /// Odd rows and odd columns take the band fill.
        /// </summary>
        private static void AddBanding(StyleDefinition style, TableColor fill)
        {
            SetFill(AddConditionalStyle(style, ConditionalTableStyleTypes.OddRowBanding, false), fill);
            SetFill(AddConditionalStyle(style, ConditionalTableStyleTypes.OddColumnBanding, false), fill);
        }

        /// <summary>
        /// Odd rows get the line above and below, odd columns left and right.
        /// </summary>
        private static void AddBandingLines(StyleDefinition style, Border line)
        {
            SetCellBorders(AddConditionalStyle(style, ConditionalTableStyleTypes.OddRowBanding, false), null, line, null, line);
            SetCellBorders(AddConditionalStyle(style, ConditionalTableStyleTypes.OddColumnBanding, false), line, null, line, null);
        }

        private static void SetFill(StyleDefinition style, TableColor fill)
        {
            style.TableCellProperties.Background = fill.Color;
            style.TableCellProperties.ThemeBackground = fill.Slot;
            if (!string.IsNullOrEmpty(fill.Tint))
            {
                style.TableCellProperties.ThemeFillTint = fill.Tint;
            }

            if (!string.IsNullOrEmpty(fill.Shade))
            {
                style.TableCellProperties.ThemeFillShade = fill.Shade;
            }
        }

        private static void SetFore(StyleDefinition style, TableColor fore)
        {
            style.SpanProperties.ForeColor = fore.Color;
            style.SpanProperties.ThemeForeColor = fore.Slot;
        }

        private static void SetColors(TableColor fore, TableColor fill, params StyleDefinition[] styles)
        {
            foreach (StyleDefinition style in styles)
            {
                SetFore(style, fore);
                SetFill(style, fill);
            }
        }

        private static void SetItalic(params StyleDefinition[] styles)
        {
            foreach (StyleDefinition style in styles)
            {
                style.SpanProperties.FontStyle = FontStyles.Italic;
            }
        }

        public static StyleDefinition ColorfulGridAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulGrid, 1, RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetColorfulGridAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ColorfulGridAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulGrid, 2, RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetColorfulGridAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ColorfulGridAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulGrid, 3, RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetColorfulGridAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ColorfulGridStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulGrid, 0, RadDocumentDefaultStyles.ColorfulGridStyleName, RadDocumentDefaultStyles.ColorfulGridStyleDisplayName, type);
        }


        public static StyleDefinition ColorfulListAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 1, RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetColorfulListAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ColorfulListAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 2, RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetColorfulListAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ColorfulListAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 3, RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetColorfulListAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ColorfulListAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 4, RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetColorfulListAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ColorfulListAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 5, RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetColorfulListAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ColorfulListAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 6, RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetColorfulListAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ColorfulListStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulList, 0, RadDocumentDefaultStyles.ColorfulListStyleName, RadDocumentDefaultStyles.ColorfulListStyleDisplayName, type);
        }


        public static StyleDefinition ColorfulShadingAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 1, RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetColorfulShadingAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ColorfulShadingAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 2, RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetColorfulShadingAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ColorfulShadingAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 3, RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetColorfulShadingAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ColorfulShadingAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 4, RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetColorfulShadingAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ColorfulShadingAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 5, RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetColorfulShadingAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ColorfulShadingAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 6, RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetColorfulShadingAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ColorfulShadingStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ColorfulShading, 0, RadDocumentDefaultStyles.ColorfulShadingStyleName, RadDocumentDefaultStyles.ColorfulShadingStyleDisplayName, type);
        }


        public static StyleDefinition DarkListAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 1, RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetDarkListAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition DarkListAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 2, RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetDarkListAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition DarkListAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 3, RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetDarkListAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition DarkListAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 4, RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetDarkListAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition DarkListAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 5, RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetDarkListAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition DarkListAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 6, RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetDarkListAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition DarkListStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.DarkList, 0, RadDocumentDefaultStyles.DarkListStyleName, RadDocumentDefaultStyles.DarkListStyleDisplayName, type);
        }


        public static StyleDefinition GridTable1LightAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable1Light, 4, RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable1LightAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable1LightAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable1Light, 5, RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable1LightAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable1LightAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable1Light, 6, RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable1LightAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable2Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 1, RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetGridTable2AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition GridTable2Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 2, RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetGridTable2AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition GridTable2Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 3, RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetGridTable2AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition GridTable2Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 4, RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable2AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable2Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 5, RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable2AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable2Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 6, RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable2AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable2, 0, RadDocumentDefaultStyles.GridTable2StyleName, RadDocumentDefaultStyles.GridTable2StyleDisplayName, type);
        }


        public static StyleDefinition GridTable3Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 1, RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetGridTable3AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition GridTable3Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 2, RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetGridTable3AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition GridTable3Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 3, RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetGridTable3AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition GridTable3Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 4, RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable3AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable3Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 5, RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable3AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable3Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 6, RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable3AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable3, 0, RadDocumentDefaultStyles.GridTable3StyleName, RadDocumentDefaultStyles.GridTable3StyleDisplayName, type);
        }


        public static StyleDefinition GridTable4Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 1, RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetGridTable4AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition GridTable4Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 2, RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetGridTable4AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition GridTable4Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 3, RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetGridTable4AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition GridTable4Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 4, RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable4AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable4Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 5, RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable4AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable4Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 6, RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable4AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable4, 0, RadDocumentDefaultStyles.GridTable4StyleName, RadDocumentDefaultStyles.GridTable4StyleDisplayName, type);
        }


        public static StyleDefinition GridTable5DarkAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 1, RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition GridTable5DarkAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 2, RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition GridTable5DarkAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 3, RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition GridTable5DarkAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 4, RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable5DarkAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 5, RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable5DarkAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 6, RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable5DarkStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable5Dark, 0, RadDocumentDefaultStyles.GridTable5DarkStyleName, RadDocumentDefaultStyles.GridTable5DarkStyleDisplayName, type);
        }


        public static StyleDefinition GridTable6ColorfulAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 1, RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition GridTable6ColorfulAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 2, RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition GridTable6ColorfulAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 3, RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition GridTable6ColorfulAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 4, RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable6ColorfulAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 5, RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable6ColorfulAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 6, RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable6ColorfulStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable6Colorful, 0, RadDocumentDefaultStyles.GridTable6ColorfulStyleName, RadDocumentDefaultStyles.GridTable6ColorfulStyleDisplayName, type);
        }


        public static StyleDefinition GridTable7ColorfulAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 1, RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition GridTable7ColorfulAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 2, RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition GridTable7ColorfulAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 3, RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition GridTable7ColorfulAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 4, RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition GridTable7ColorfulAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 5, RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition GridTable7ColorfulAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 6, RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition GridTable7ColorfulStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.GridTable7Colorful, 0, RadDocumentDefaultStyles.GridTable7ColorfulStyleName, RadDocumentDefaultStyles.GridTable7ColorfulStyleDisplayName, type);
        }


        public static StyleDefinition LightGridAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 1, RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetLightGridAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition LightGridAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 2, RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetLightGridAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition LightGridAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 3, RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetLightGridAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition LightGridAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 4, RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetLightGridAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition LightGridAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 5, RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetLightGridAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition LightGridAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 6, RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetLightGridAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition LightGridStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.LightGrid, 0, RadDocumentDefaultStyles.LightGridStyleName, RadDocumentDefaultStyles.LightGridStyleDisplayName, type);
        }


        public static StyleDefinition LightListAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 1, RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetLightListAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition LightListAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 2, RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetLightListAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition LightListAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 3, RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetLightListAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition LightListAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 4, RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetLightListAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition LightListAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 5, RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetLightListAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition LightListAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 6, RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetLightListAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition LightListStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.LightList, 0, RadDocumentDefaultStyles.LightListStyleName, RadDocumentDefaultStyles.LightListStyleDisplayName, type);
        }


        public static StyleDefinition LightShadingAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 1, RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetLightShadingAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition LightShadingAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 2, RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetLightShadingAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition LightShadingAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 3, RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetLightShadingAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition LightShadingAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 4, RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetLightShadingAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition LightShadingAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 5, RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetLightShadingAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition LightShadingAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 6, RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetLightShadingAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition LightShadingStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.LightShading, 0, RadDocumentDefaultStyles.LightShadingStyleName, RadDocumentDefaultStyles.LightShadingStyleDisplayName, type);
        }


        public static StyleDefinition ListTable1LightAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 1, RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable1LightAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable1LightAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 2, RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable1LightAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable1LightAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 3, RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable1LightAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable1LightAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 4, RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable1LightAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable1LightAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 5, RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable1LightAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable1LightAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 6, RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable1LightAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable1LightStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable1Light, 0, RadDocumentDefaultStyles.ListTable1LightStyleName, RadDocumentDefaultStyles.ListTable1LightStyleDisplayName, type);
        }


        public static StyleDefinition ListTable2Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 1, RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable2AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable2Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 2, RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable2AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable2Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 3, RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable2AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable2Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 4, RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable2AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable2Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 5, RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable2AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable2Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 6, RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable2AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable2, 0, RadDocumentDefaultStyles.ListTable2StyleName, RadDocumentDefaultStyles.ListTable2StyleDisplayName, type);
        }


        public static StyleDefinition ListTable3Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 1, RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable3AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable3Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 2, RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable3AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable3Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 3, RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable3AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable3Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 4, RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable3AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable3Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 5, RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable3AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable3Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 6, RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable3AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable3, 0, RadDocumentDefaultStyles.ListTable3StyleName, RadDocumentDefaultStyles.ListTable3StyleDisplayName, type);
        }


        public static StyleDefinition ListTable4Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 1, RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable4AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable4Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 2, RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable4AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable4Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 3, RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable4AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable4Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 4, RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable4AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable4Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 5, RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable4AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable4Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 6, RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable4AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable4, 0, RadDocumentDefaultStyles.ListTable4StyleName, RadDocumentDefaultStyles.ListTable4StyleDisplayName, type);
        }


        public static StyleDefinition ListTable5DarkAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 1, RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable5DarkAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable5DarkAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 2, RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable5DarkAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable5DarkAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 3, RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable5DarkAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable5DarkAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 4, RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable5DarkAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable5DarkAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 5, RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable5DarkAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable5DarkAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 6, RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable5DarkAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable5DarkStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable5Dark, 0, RadDocumentDefaultStyles.ListTable5DarkStyleName, RadDocumentDefaultStyles.ListTable5DarkStyleDisplayName, type);
        }


        public static StyleDefinition ListTable6ColorfulAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 1, RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable6ColorfulAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 2, RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable6ColorfulAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 3, RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable6ColorfulAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 4, RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable6ColorfulAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 5, RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable6ColorfulAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 6, RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable6ColorfulStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable6Colorful, 0, RadDocumentDefaultStyles.ListTable6ColorfulStyleName, RadDocumentDefaultStyles.ListTable6ColorfulStyleDisplayName, type);
        }


        public static StyleDefinition ListTable7ColorfulAccent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 1, RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition ListTable7ColorfulAccent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 2, RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition ListTable7ColorfulAccent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 3, RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition ListTable7ColorfulAccent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 4, RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition ListTable7ColorfulAccent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 5, RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition ListTable7ColorfulAccent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 6, RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition ListTable7ColorfulStyle(StyleType type)
        {
            return CreateTableStyle(TableLook.ListTable7Colorful, 0, RadDocumentDefaultStyles.ListTable7ColorfulStyleName, RadDocumentDefaultStyles.ListTable7ColorfulStyleDisplayName, type);
        }


        public static StyleDefinition MediumGrid1Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 1, RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumGrid1AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumGrid1Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 2, RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumGrid1AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumGrid1Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 3, RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumGrid1AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumGrid1Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 4, RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumGrid1AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumGrid1Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 5, RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumGrid1AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumGrid1Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 6, RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumGrid1AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumGrid1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid1, 0, RadDocumentDefaultStyles.MediumGrid1StyleName, RadDocumentDefaultStyles.MediumGrid1StyleDisplayName, type);
        }


        public static StyleDefinition MediumGrid2Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 1, RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumGrid2AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumGrid2Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 2, RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumGrid2AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumGrid2Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 3, RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumGrid2AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumGrid2Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 4, RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumGrid2AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumGrid2Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 5, RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumGrid2AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumGrid2Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 6, RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumGrid2AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumGrid2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid2, 0, RadDocumentDefaultStyles.MediumGrid2StyleName, RadDocumentDefaultStyles.MediumGrid2StyleDisplayName, type);
        }


        public static StyleDefinition MediumGrid3Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 1, RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumGrid3AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumGrid3Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 2, RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumGrid3AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumGrid3Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 3, RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumGrid3AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumGrid3Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 4, RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumGrid3AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumGrid3Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 5, RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumGrid3AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumGrid3Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 6, RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumGrid3AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumGrid3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumGrid3, 0, RadDocumentDefaultStyles.MediumGrid3StyleName, RadDocumentDefaultStyles.MediumGrid3StyleDisplayName, type);
        }


        public static StyleDefinition MediumList1Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 1, RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumList1AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumList1Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 2, RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumList1AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumList1Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 3, RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumList1AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumList1Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 4, RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumList1AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumList1Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 5, RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumList1AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumList1Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 6, RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumList1AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumList1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList1, 0, RadDocumentDefaultStyles.MediumList1StyleName, RadDocumentDefaultStyles.MediumList1StyleDisplayName, type);
        }


        public static StyleDefinition MediumList2Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 1, RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumList2AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumList2Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 2, RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumList2AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumList2Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 3, RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumList2AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumList2Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 4, RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumList2AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumList2Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 5, RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumList2AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumList2Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 6, RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumList2AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumList2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumList2, 0, RadDocumentDefaultStyles.MediumList2StyleName, RadDocumentDefaultStyles.MediumList2StyleDisplayName, type);
        }


        public static StyleDefinition MediumShading1Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 1, RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumShading1AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumShading1Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 2, RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumShading1AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumShading1Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 3, RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumShading1AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumShading1Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 4, RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumShading1AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumShading1Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 5, RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumShading1AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumShading1Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 6, RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumShading1AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumShading1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading1, 0, RadDocumentDefaultStyles.MediumShading1StyleName, RadDocumentDefaultStyles.MediumShading1StyleDisplayName, type);
        }


        public static StyleDefinition MediumShading2Accent1Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 1, RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(1), RadDocumentDefaultStyles.GetMediumShading2AccentStyleDisplayNameByIndex(1), type);
        }


        public static StyleDefinition MediumShading2Accent2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 2, RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(2), RadDocumentDefaultStyles.GetMediumShading2AccentStyleDisplayNameByIndex(2), type);
        }


        public static StyleDefinition MediumShading2Accent3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 3, RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(3), RadDocumentDefaultStyles.GetMediumShading2AccentStyleDisplayNameByIndex(3), type);
        }


        public static StyleDefinition MediumShading2Accent4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 4, RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(4), RadDocumentDefaultStyles.GetMediumShading2AccentStyleDisplayNameByIndex(4), type);
        }


        public static StyleDefinition MediumShading2Accent5Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 5, RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(5), RadDocumentDefaultStyles.GetMediumShading2AccentStyleDisplayNameByIndex(5), type);
        }


        public static StyleDefinition MediumShading2Accent6Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 6, RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(6), RadDocumentDefaultStyles.GetMediumShading2AccentStyleDisplayNameByIndex(6), type);
        }


        public static StyleDefinition MediumShading2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.MediumShading2, 0, RadDocumentDefaultStyles.MediumShading2StyleName, RadDocumentDefaultStyles.MediumShading2StyleDisplayName, type);
        }


        public static StyleDefinition PlainTable2Style(StyleType type)
        {
            return CreateTableStyle(TableLook.PlainTable2, 0, RadDocumentDefaultStyles.PlainTable2StyleName, RadDocumentDefaultStyles.PlainTable2StyleDisplayName, type);
        }


        public static StyleDefinition PlainTable3Style(StyleType type)
        {
            return CreateTableStyle(TableLook.PlainTable3, 0, RadDocumentDefaultStyles.PlainTable3StyleName, RadDocumentDefaultStyles.PlainTable3StyleDisplayName, type);
        }


        public static StyleDefinition PlainTable4Style(StyleType type)
        {
            return CreateTableStyle(TableLook.PlainTable4, 0, RadDocumentDefaultStyles.PlainTable4StyleName, RadDocumentDefaultStyles.PlainTable4StyleDisplayName, type);
        }
    }
}
