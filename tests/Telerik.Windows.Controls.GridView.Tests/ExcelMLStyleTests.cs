using System.Xml.Linq;
using Xunit;

namespace Telerik.Windows.Controls.GridView.Tests
{
    public class ExcelMLStyleTests
    {
        private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        // The ExcelML writer writes each style of InitializingExcelMLStyles through ParseStyle
        // into the workbook's Styles element.
        [Fact]
        public void StyleIsWrittenAsSpreadsheetStyleElement()
        {
            var style = new ExcelMLStyle("price") { FontBold = true, InteriorColor = "#FFFF00", NumberFormat = "0.00", HorizontalAlignment = "Right" };

            XElement element = ExcelMLStyle.ParseStyle(style);

            Assert.Equal(Ss + "Style", element.Name);
            Assert.Equal("price", (string)element.Attribute(Ss + "ID"));
            Assert.Equal("Right", (string)element.Element(Ss + "Alignment").Attribute(Ss + "Horizontal"));
            Assert.Equal("1", (string)element.Element(Ss + "Font").Attribute(Ss + "Bold"));
            Assert.Equal("Solid", (string)element.Element(Ss + "Interior").Attribute(Ss + "Pattern"));
            Assert.Equal("0.00", (string)element.Element(Ss + "NumberFormat").Attribute(Ss + "Format"));
            Assert.Contains("ss:ID=\"price\"", element.ToString());
        }

        [Fact]
        public void StyleWithoutIdIsLeftOut()
        {
            Assert.Null(ExcelMLStyle.ParseStyle(new ExcelMLStyle(null) { FontBold = true }));
        }
    }
}
