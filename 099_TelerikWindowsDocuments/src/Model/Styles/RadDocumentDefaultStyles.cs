using System.Globalization;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The names of the document's built-in styles: Name is the key a style repository and the format providers use,
    /// DisplayName the name shown to the user (and read back from imported input, see ReplaceStyleNameHandler). Names
    /// that differ by an index (headings, TOC levels, table accents) are built by the Get...ByIndex methods.
    /// </summary>
    public static class RadDocumentDefaultStyles
    {
        public const string DefaultDocumentStyleName = "DocumentDefaultStyle";
        public const string DefaultDocumentStyleDisplayName = "Document Default Style";

        public const string NormalStyleName = "Normal";
        public const string NormalStyleDisplayName = "Normal";

        public const string NormalWebStyleName = "NormalWeb";
        public const string NormalWebStyleDisplayName = "Normal (Web)";

        public const string HyperlinkStyleName = "Hyperlink";
        public const string HyperlinkStyleDisplayName = "Hyperlink";

        public const string CaptionStyleName = "Caption";
        public const string CaptionStyleDisplayName = "caption";

        public const string DefaultNormalTableStyleName = "TableNormal";
        public const string DefaultNormalTableStyleDisplayName = "Normal Table";

        public const string DefaultTableGridStyleName = "TableGrid";
        public const string DefaultTableGridStyleDisplayName = "Table Grid";

        public const string TableGridLightStyleName = "TableGridLight";
        public const string TableGridLightStyleDisplayName = "Table Grid Light";

        public const string FootnoteReferenceStyleName = "FootnoteReference";
        public const string FootnoteReferenceStyleDisplayName = "footnote reference";

        public const string FootnoteTextStyleName = "FootnoteText";
        public const string FootnoteTextStyleDisplayName = "footnote text";

        public const string FootnoteTextCharStyleName = "FootnoteTextChar";
        public const string FootnoteTextCharStyleDisplayName = "Footnote Text Char";

        public const string EndnoteReferenceStyleName = "EndnoteReference";
        public const string EndnoteReferenceStyleDisplayName = "endnote reference";

        public const string EndnoteTextStyleName = "EndnoteText";
        public const string EndnoteTextStyleDisplayName = "endnote text";

        public const string EndnoteTextCharStyleName = "EndnoteTextChar";
        public const string EndnoteTextCharStyleDisplayName = "Endnote Text Char";

        public const string CodeBlockStyleName = "CodeBlock";
        public const string CodeBlockStyleDisplayName = "Code Block";

        public const string CodeBlockLineStyleName = "CodeBlockLine";
        public const string CodeBlockLineStyleDisplayName = "Code Block Line";

        public const string CodeBlockLineAltStyleName = "CodeBlockLineAlt";
        public const string CodeBlockLineAltStyleDisplayName = "Code Block Line Alt";

        public const string PlainTable1StyleName = "PlainTable1";
        public const string PlainTable1StyleDisplayName = "Plain Table 1";

        public const string PlainTable2StyleName = "PlainTable2";
        public const string PlainTable2StyleDisplayName = "Plain Table 2";

        public const string PlainTable3StyleName = "PlainTable3";
        public const string PlainTable3StyleDisplayName = "Plain Table 3";

        public const string PlainTable4StyleName = "PlainTable4";
        public const string PlainTable4StyleDisplayName = "Plain Table 4";

        public const string PlainTable5StyleName = "PlainTable5";
        public const string PlainTable5StyleDisplayName = "Plain Table 5";

        public const string TofStyleName = "TableofFigures";
        public const string TofDisplayStyleName = "table of figures";

        public const string GridTable1LightStyleName = "GridTable1Light";
        public const string GridTable1LightStyleDisplayName = "Grid Table 1 Light";

        public const string GridTable2StyleName = "GridTable2";
        public const string GridTable2StyleDisplayName = "Grid Table 2";

        public const string GridTable3StyleName = "GridTable3";
        public const string GridTable3StyleDisplayName = "Grid Table 3";

        public const string GridTable4StyleName = "GridTable4";
        public const string GridTable4StyleDisplayName = "Grid Table 4";

        public const string GridTable5DarkStyleName = "GridTable5Dark";
        public const string GridTable5DarkStyleDisplayName = "Grid Table 5 Dark";

        public const string GridTable6ColorfulStyleName = "GridTable6Colorful";
        public const string GridTable6ColorfulStyleDisplayName = "Grid Table 6 Colorful";

        public const string GridTable7ColorfulStyleName = "GridTable7Colorful";
        public const string GridTable7ColorfulStyleDisplayName = "Grid Table 7 Colorful";

        public const string ListTable1LightStyleName = "ListTable1Light";
        public const string ListTable1LightStyleDisplayName = "List Table 1 Light";

        public const string ListTable2StyleName = "ListTable2";
        public const string ListTable2StyleDisplayName = "List Table 2";

        public const string ListTable3StyleName = "ListTable3";
        public const string ListTable3StyleDisplayName = "List Table 3";

        public const string ListTable4StyleName = "ListTable4";
        public const string ListTable4StyleDisplayName = "List Table 4";

        public const string ListTable5DarkStyleName = "ListTable5Dark";
        public const string ListTable5DarkStyleDisplayName = "List Table 5 Dark";

        public const string ListTable6ColorfulStyleName = "ListTable6Colorful";
        public const string ListTable6ColorfulStyleDisplayName = "List Table 6 Colorful";

        public const string ListTable7ColorfulStyleName = "ListTable7Colorful";
        public const string ListTable7ColorfulStyleDisplayName = "List Table 7 Colorful";

        public const string LightShadingStyleName = "LightShading";
        public const string LightShadingStyleDisplayName = "Light Shading";

        public const string LightListStyleName = "LightList";
        public const string LightListStyleDisplayName = "Light List";

        public const string LightGridStyleName = "LightGrid";
        public const string LightGridStyleDisplayName = "Light Grid";

        public const string MediumShading1StyleName = "MediumShading1";
        public const string MediumShading1StyleDisplayName = "Medium Shading 1";

        public const string MediumShading2StyleName = "MediumShading2";
        public const string MediumShading2StyleDisplayName = "Medium Shading 2";

        public const string MediumList1StyleName = "MediumList1";
        public const string MediumList1StyleDisplayName = "Medium List 1";

        public const string MediumList2StyleName = "MediumList2";
        public const string MediumList2StyleDisplayName = "Medium List 2";

        public const string MediumGrid1StyleName = "MediumGrid1";
        public const string MediumGrid1StyleDisplayName = "Medium Grid 1";

        public const string MediumGrid2StyleName = "MediumGrid2";
        public const string MediumGrid2StyleDisplayName = "Medium Grid 2";

        public const string MediumGrid3StyleName = "MediumGrid3";
        public const string MediumGrid3StyleDisplayName = "Medium Grid 3";

        public const string DarkListStyleName = "DarkList";
        public const string DarkListStyleDisplayName = "Dark List";

        public const string ColorfulShadingStyleName = "ColorfulShading";
        public const string ColorfulShadingStyleDisplayName = "Colorful Shading";

        public const string ColorfulListStyleName = "ColorfulList";
        public const string ColorfulListStyleDisplayName = "Colorful List";

        public const string ColorfulGridStyleName = "ColorfulGrid";
        public const string ColorfulGridStyleDisplayName = "Colorful Grid";

        public static string GetHeadingStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Heading{0}", index);
        }

        public static string GetHeadingDisplayStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "heading {0}", index);
        }

        public static string GetHeadingCharStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Heading{0}Char", index);
        }

        public static string GetHeadingCharDisplayStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Heading {0} Char", index);
        }

        public static string GetTocStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "TOC{0}", index);
        }

        public static string GetTocDisplayStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "toc {0}", index);
        }

        public static string GetGridTable1LightAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable1Light-Accent{0}", index);
        }

        public static string GetGridTable1LightAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 1 Light Accent {0}", index);
        }

        public static string GetGridTable2AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable2-Accent{0}", index);
        }

        public static string GetGridTable3AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable3-Accent{0}", index);
        }

        public static string GetGridTable4AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable4-Accent{0}", index);
        }

        public static string GetGridTable5DarkAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable5Dark-Accent{0}", index);
        }

        public static string GetGridTable6ColorfulAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable6Colorful-Accent{0}", index);
        }

        public static string GetGridTable7ColorfulAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "GridTable7Colorful-Accent{0}", index);
        }

        public static string GetListTable1LightAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable1Light-Accent{0}", index);
        }

        public static string GetListTable2AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable2-Accent{0}", index);
        }

        public static string GetListTable3AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable3-Accent{0}", index);
        }

        public static string GetListTable4AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable4-Accent{0}", index);
        }

        public static string GetListTable5DarkAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable5Dark-Accent{0}", index);
        }

        public static string GetListTable6ColorfulAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable6Colorful-Accent{0}", index);
        }

        public static string GetListTable7ColorfulAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ListTable7Colorful-Accent{0}", index);
        }

        public static string GetLightShadingAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "LightShading-Accent{0}", index);
        }

        public static string GetLightListAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "LightList-Accent{0}", index);
        }

        public static string GetLightGridAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "LightGrid-Accent{0}", index);
        }

        public static string GetMediumShading1AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumShading1-Accent{0}", index);
        }

        public static string GetMediumShading2AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumShading2-Accent{0}", index);
        }

        public static string GetMediumList1AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumList1-Accent{0}", index);
        }

        public static string GetMediumList2AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumList2-Accent{0}", index);
        }

        public static string GetMediumGrid1AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumGrid1-Accent{0}", index);
        }

        public static string GetMediumGrid2AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumGrid2-Accent{0}", index);
        }

        public static string GetMediumGrid3AccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "MediumGrid3-Accent{0}", index);
        }

        public static string GetDarkListAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "DarkList-Accent{0}", index);
        }

        public static string GetColorfulShadingAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ColorfulShading-Accent{0}", index);
        }

        public static string GetColorfulListAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ColorfulList-Accent{0}", index);
        }

        public static string GetColorfulGridAccentStyleNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "ColorfulGrid-Accent{0}", index);
        }

        public static string GetColorfulGridAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Colorful Grid Accent {0}", index);
        }

        public static string GetColorfulListAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Colorful List Accent {0}", index);
        }

        public static string GetColorfulShadingAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Colorful Shading Accent {0}", index);
        }

        public static string GetDarkListAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Dark List Accent {0}", index);
        }

        public static string GetGridTable2AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 2 Accent {0}", index);
        }

        public static string GetGridTable3AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 3 Accent {0}", index);
        }

        public static string GetGridTable4AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 4 Accent {0}", index);
        }

        public static string GetGridTable5DarkAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 5 Dark Accent {0}", index);
        }

        public static string GetGridTable6ColorfulAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 6 Colorful Accent {0}", index);
        }

        public static string GetGridTable7ColorfulAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Grid Table 7 Colorful Accent {0}", index);
        }

        public static string GetLightGridAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Light Grid Accent {0}", index);
        }

        public static string GetLightListAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Light List Accent {0}", index);
        }

        public static string GetLightShadingAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Light Shading Accent {0}", index);
        }

        public static string GetListTable1LightAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 1 Light Accent {0}", index);
        }

        public static string GetListTable2AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 2 Accent {0}", index);
        }

        public static string GetListTable3AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 3 Accent {0}", index);
        }

        public static string GetListTable4AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 4 Accent {0}", index);
        }

        public static string GetListTable5DarkAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 5 Dark Accent {0}", index);
        }

        public static string GetListTable6ColorfulAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 6 Colorful Accent {0}", index);
        }

        public static string GetListTable7ColorfulAccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "List Table 7 Colorful Accent {0}", index);
        }

        public static string GetMediumGrid1AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium Grid 1 Accent {0}", index);
        }

        public static string GetMediumGrid2AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium Grid 2 Accent {0}", index);
        }

        public static string GetMediumGrid3AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium Grid 3 Accent {0}", index);
        }

        public static string GetMediumList1AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium List 1 Accent {0}", index);
        }

        public static string GetMediumList2AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium List 2 Accent {0}", index);
        }

        public static string GetMediumShading1AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium Shading 1 Accent {0}", index);
        }

        public static string GetMediumShading2AccentStyleDisplayNameByIndex(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, "Medium Shading 2 Accent {0}", index);
        }
    }
}
