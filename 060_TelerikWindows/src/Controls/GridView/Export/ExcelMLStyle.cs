namespace Telerik.Windows.Controls.GridView
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// A custom style of the ExcelML export: cells whose StyleId names it take its number
    /// format, font, fill and alignment.
    /// </summary>
    public partial class ExcelMLStyle
    {
        private static readonly XNamespace SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        public ExcelMLStyle(string id)
        {
            this.Id = id;
        }

        public string Id { get; set; }

        /// <summary>
        /// An Excel number format, such as "0.00" or "Short Date".
        /// </summary>
        public string NumberFormat { get; set; }

        public bool FontBold { get; set; }

        public bool FontItalic { get; set; }

        /// <summary>
        /// A colour as #RRGGBB.
        /// </summary>
        public string FontColor { get; set; }

        /// <summary>
        /// The fill colour as #RRGGBB; the fill is solid.
        /// </summary>
        public string InteriorColor { get; set; }

        /// <summary>
        /// Left, Center or Right.
        /// </summary>
        public string HorizontalAlignment { get; set; }

        /// <summary>
        /// The ss:Style element of the style; none for a style without an id, which no cell
        /// could name.
        /// </summary>
        public static XElement ParseStyle(ExcelMLStyle style)
        {
            if (style == null || string.IsNullOrEmpty(style.Id))
            {
                return null;
            }

            XNamespace ss = SpreadsheetNamespace;
            var parts = new List<XElement>();
            if (!string.IsNullOrEmpty(style.HorizontalAlignment))
            {
                parts.Add(new XElement(ss + "Alignment", new XAttribute(ss + "Horizontal", style.HorizontalAlignment)));
            }

            if (style.FontBold || style.FontItalic || !string.IsNullOrEmpty(style.FontColor))
            {
                var font = new XElement(ss + "Font");
                if (style.FontBold)
                {
                    font.Add(new XAttribute(ss + "Bold", "1"));
                }

                if (style.FontItalic)
                {
                    font.Add(new XAttribute(ss + "Italic", "1"));
                }

                if (!string.IsNullOrEmpty(style.FontColor))
                {
                    font.Add(new XAttribute(ss + "Color", style.FontColor));
                }

                parts.Add(font);
            }

            if (!string.IsNullOrEmpty(style.InteriorColor))
            {
                parts.Add(new XElement(ss + "Interior", new XAttribute(ss + "Color", style.InteriorColor), new XAttribute(ss + "Pattern", "Solid")));
            }

            if (!string.IsNullOrEmpty(style.NumberFormat))
            {
                parts.Add(new XElement(ss + "NumberFormat", new XAttribute(ss + "Format", style.NumberFormat)));
            }

            return new XElement(ss + "Style", new XAttribute(XNamespace.Xmlns + "ss", SpreadsheetNamespace), new XAttribute(ss + "ID", style.Id), parts);
        }
    }
}
