using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Telerik.BuildTasks.Tests
{
    /// <summary>
    /// The rules of the version 2 preprocessor, run through its own entry point.
    /// </summary>
    public class XamlPreprocessorRulesTests
    {
        private sealed class Log : ILog
        {
            public readonly List<string> Warnings = new List<string>();
            public readonly List<string> Errors = new List<string>();

            public void LogWarning(string message, params object[] messageArgs) => Warnings.Add(string.Format(message, messageArgs));
            public void LogWarning(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs) => Warnings.Add(lineNumber + ": " + string.Format(message, messageArgs));
            public void LogError(string message, params object[] messageArgs) => Errors.Add(string.Format(message, messageArgs));
            public void LogError(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs) => Errors.Add(lineNumber + ": " + string.Format(message, messageArgs));
        }

        private static XElement Transform(string body, Log log, params string[] symbols)
        {
            using (var folder = new TempFolder())
            {
                var file = folder.Write("Main.xaml", PreprocessXamlTests.Head + body + "</ResourceDictionary>");
                var processor = new XamlPreprocessorLinq2
                {
                    Logger = log,
                    XmlResolver = new ProjectXmlResolver(),
                    RootUri = new Uri(folder.Path + Path.DirectorySeparatorChar),
                    DocumentUri = new Uri(file)
                };
                foreach (var symbol in symbols)
                {
                    processor.ConditionalSymbols.Add(symbol);
                }

                return processor.Transform().Root;
            }
        }

        private static string Keys(XElement root)
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            return string.Join(",", root.Elements().Select(e => (string)e.Attribute(x + "Key")));
        }

        [Fact]
        public void DefineAndUndefineChangeTheSymbolsForWhatFollows()
        {
            var log = new Log();
            var root = Transform(
                "<c:If Condition=\"Local\"><Grid x:Key=\"BeforeDefine\"/></c:If>" +
                "<c:Define Symbol=\"Local\"/>" +
                "<c:If Condition=\"Local\"><Grid x:Key=\"AfterDefine\"/></c:If>" +
                "<c:Undefine Symbol=\"WPF\"/>" +
                "<c:If Condition=\"WPF\"><Grid x:Key=\"AfterUndefine\"/></c:If>", log, "WPF");

            Assert.Equal("AfterDefine", Keys(root));
            Assert.Empty(log.Warnings);
        }

        [Theory]
        [InlineData("WPF", "Wpf")]
        [InlineData("Silverlight", "Sl")]
        [InlineData("Other", "Fallback")]
        public void SwitchTakesTheFirstMatchingCaseElseTheDefault(string symbol, string expected)
        {
            var root = Transform(
                "<c:Switch>" +
                "<c:Case Condition=\"WPF\"><Grid x:Key=\"Wpf\"/></c:Case>" +
                "<c:Case Condition=\"Silverlight or WPF\"><Grid x:Key=\"Sl\"/></c:Case>" +
                "<c:Default><Grid x:Key=\"Fallback\"/></c:Default>" +
                "</c:Switch>", new Log(), symbol);

            Assert.Equal(expected, Keys(root));
        }

        [Fact]
        public void InlineResourceReplacesItsStaticResourceUses()
        {
            var root = Transform(
                "<c:InlineResource Key=\"Gap\" Value=\"4,2\"/>" +
                "<Border x:Key=\"A\" Margin=\"{StaticResource Gap}\" Padding=\"{StaticResource Other}\"/>", new Log());

            var border = root.Elements().Single();
            Assert.Equal("4,2", (string)border.Attribute("Margin"));
            Assert.Equal("{StaticResource Other}", (string)border.Attribute("Padding"));
        }

        [Fact]
        public void NamespaceMappingMovesElementsToTheTargetNamespace()
        {
            var root = Transform(
                "<c:NamespaceMapping FromNamespace=\"urn:old\" ToNamespace=\"urn:new\"/>" +
                "<o:Thing xmlns:o=\"urn:old\" x:Key=\"T\"/>", new Log());

            Assert.Equal(XName.Get("Thing", "urn:new"), root.Elements().Single().Name);
        }

        [Fact]
        public void MissingConditionIsWarnedAtItsLineAndSkipsTheContent()
        {
            var log = new Log();
            var root = Transform("\n<c:If><Grid x:Key=\"G\"/></c:If>", log, "WPF");

            Assert.Empty(root.Elements());
            Assert.Equal(new[] { "3: Element If has missing or empty Condition attribute." }, log.Warnings);
        }

        [Fact]
        public void ConditionThatCannotBeParsedIsWarnedAndCountsAsTrue()
        {
            var log = new Log();
            var root = Transform("<c:If Condition=\"(WPF\"><Grid x:Key=\"G\"/></c:If>", log);

            Assert.Equal("G", Keys(root));
            Assert.Equal(new[] { "2: Element If has misformatted Condition. Evaluation error. Parentheses mismatched." }, log.Warnings);
        }

        [Fact]
        public void AttributeFilterWithAnUndeclaredPrefixIsWarnedAndSkipped()
        {
            var log = new Log();
            var root = Transform("<c:AttributeFilter Name=\"q:Tag\"/><Grid x:Key=\"G\"/>", log);

            Assert.Equal("G", Keys(root));
            Assert.Equal(new[] { "2: Element AttributeFilter has misformatted Name. Prefix 'q' is not declared in scope." }, log.Warnings);
        }

        [Fact]
        public void UndeclaredPrefixInAValueIsAnError()
        {
            var log = new Log();

            var error = Assert.Throws<LoggedException>(() => Transform("<Border x:Key=\"A\" Tag=\"{q:Static Foo}\"/>", log));

            Assert.StartsWith("Missing xmlns declaration for prefix 'q'. Line 2", error.Message);
            Assert.Single(log.Errors);
        }
    }
}
