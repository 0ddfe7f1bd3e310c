using System.IO;
using System.Xml.Linq;
using Telerik.BuildTasks.XamlPrinting;
using Xunit;

namespace Telerik.BuildTasks.Tests
{
    public class XamlPrettyPrintTests
    {
        [Fact]
        public void PrintsIndentedElementsCommentsTextAndLongAttributeLists()
        {
            var document = XDocument.Parse(
                "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:local=\"clr-namespace:Example.Controls\">" +
                "<!-- brushes --><SolidColorBrush x:Key=\"B\" Color=\"Red\"/>" +
                "<Style x:Key=\"LongStyleKeyForTheButtonTemplate\" TargetType=\"Button\" BasedOn=\"{StaticResource ButtonBaseStyleWithAVeryLongNameForEveryButtonInTheWholeTheme}\" " +
                "x:Shared=\"False\"><Setter Property=\"Template\">Text</Setter></Style></ResourceDictionary>");
            var printer = new XamlPrettyPrint { Writer = new StringWriter(), NewLineSymbol = "\n" };

            printer.Print(document);

            Assert.Equal(
                "<ResourceDictionary\n" +
                "        xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"\n" +
                "        xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"\n" +
                "        xmlns:local=\"clr-namespace:Example.Controls\">\n" +
                "\n" +
                "    <!-- brushes -->\n" +
                "    <SolidColorBrush x:Key=\"B\" Color=\"Red\"/>\n" +
                "    <Style x:Key=\"LongStyleKeyForTheButtonTemplate\"\n" +
                "            TargetType=\"Button\"\n" +
                "            BasedOn=\"{StaticResource ButtonBaseStyleWithAVeryLongNameForEveryButtonInTheWholeTheme}\"\n" +
                "            x:Shared=\"False\">\n" +
                "        <Setter Property=\"Template\">Text</Setter>\n" +
                "    </Style>\n" +
                "</ResourceDictionary>\n",
                printer.Writer.ToString());
        }
    }
}
