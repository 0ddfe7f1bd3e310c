using System.IO;
using System.Linq;
using Microsoft.Build.Utilities;
using Xunit;

namespace Telerik.BuildTasks.Tests
{
    public class PreprocessXamlTests
    {
        internal const string Head = "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:c=\"http://schemas.telerik.com/2008/xaml/compile\">\n";
        internal const string V2 = "<?xaml-preprocessor version=\"2.0\"?>\n";

        private static bool Run(TempFolder folder, string source, BuildEngine engine, bool wpf = true)
        {
            var task = new PreprocessXaml
            {
                BuildEngine = engine,
                SourceFile = new TaskItem(folder.Write("Main.xaml", source)),
                DestinationFile = new TaskItem(Path.Combine(folder.Path, "Out.xaml")),
                RootDirectory = folder.Path + Path.DirectorySeparatorChar,
                WPF = wpf,
                Silverlight = !wpf
            };
            return task.Execute();
        }

        [Fact]
        public void Version2FileKeepsTheBranchesOfTheTargetAndInlinesTheInclude()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("Brushes.xaml", Head + "<SolidColorBrush x:Key=\"Border\" Color=\"Gray\"/></ResourceDictionary>");
                var engine = new BuildEngine();

                var ok = Run(folder, V2 + Head +
                    "<c:If Condition=\"WPF and !Silverlight\"><SolidColorBrush x:Key=\"Accent\" Color=\"Blue\"/></c:If>\n" +
                    "<c:If Condition=\"Silverlight\"><SolidColorBrush x:Key=\"Accent\" Color=\"Red\"/></c:If>\n" +
                    "<c:Include Source=\"Brushes.xaml\"/>\n</ResourceDictionary>", engine);

                Assert.True(ok, string.Join("\n", engine.Errors));
                var output = File.ReadAllText(Path.Combine(folder.Path, "Out.xaml"));
                Assert.Equal(
                    "<ResourceDictionary\r\n" +
                    "        xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"\r\n" +
                    "        xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"\r\n" +
                    "        xmlns:c=\"http://schemas.telerik.com/2008/xaml/compile\">\r\n" +
                    "    <SolidColorBrush x:Key=\"Accent\" Color=\"Blue\"/>\r\n" +
                    "    <SolidColorBrush x:Key=\"Border\" Color=\"Gray\"/>\r\n" +
                    "</ResourceDictionary>\r\n",
                    output);
            }
        }

        [Fact]
        public void Version1FileKeepsPlatformBlocksFillsThemeNameAndIncludesFiles()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("Part.xaml", "<Junk/><?BODY BEGIN?><Border x:Key=\"<?ThemeName?>Border\"/><?BODY END?><Junk/>");
                var engine = new BuildEngine();

                var ok = Run(folder, Head +
                    "<?WPF BEGIN?><Grid x:Key=\"Wpf\"/><?WPF END?>" +
                    "<?SILVERLIGHT BEGIN?><Grid x:Key=\"Sl\"/><?SILVERLIGHT END?>" +
                    "<?include(Part.xaml)?></ResourceDictionary>", engine);

                Assert.True(ok, string.Join("\n", engine.Errors));
                var output = File.ReadAllText(Path.Combine(folder.Path, "Out.xaml"));
                Assert.Contains("<Grid x:Key=\"Wpf\"/><Border x:Key=\"Office_BlackBorder\"/></ResourceDictionary>", output);
                Assert.DoesNotContain("Sl", output);
            }
        }

        [Fact]
        public void TextResourcesWrittenWithoutWhitespaceAreAllIncluded()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("strings.xml", "<resources><first>One</first><second>Two</second></resources>");
                var engine = new BuildEngine();
                var current = Directory.GetCurrentDirectory();
                // Text resource files are found from the current folder, as from the project's in a build.
                Directory.SetCurrentDirectory(folder.Path);
                try
                {
                    var ok = Run(folder, Head + "<Grid x:Key=\"<?include \"strings.xml\" first?>\"/><Grid x:Key=\"<?include \"strings.xml\" second?>\"/></ResourceDictionary>", engine);
                    Assert.True(ok, string.Join("\n", engine.Errors));
                }
                finally
                {
                    Directory.SetCurrentDirectory(current);
                }

                Assert.Contains("<Grid x:Key=\"One\"/><Grid x:Key=\"Two\"/>", File.ReadAllText(Path.Combine(folder.Path, "Out.xaml")));
            }
        }

        [Fact]
        public void Version1dot5FileGivenByARelativePathGetsItsVersion1Pass()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("Main.xaml", "<?xaml-preprocessor version=\"1.5\"?>\n" + Head +
                    "<?WPF BEGIN?><Grid x:Key=\"Wpf\"/><?WPF END?><?SILVERLIGHT BEGIN?><Grid x:Key=\"Sl\"/><?SILVERLIGHT END?></ResourceDictionary>");
                var engine = new BuildEngine();
                var current = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(folder.Path);
                try
                {
                    var task = new PreprocessXaml { BuildEngine = engine, SourceFile = new TaskItem("Main.xaml"), DestinationFile = new TaskItem("Out.xaml"), RootDirectory = folder.Path + Path.DirectorySeparatorChar, WPF = true };
                    Assert.True(task.Execute(), string.Join("\n", engine.Errors));
                }
                finally
                {
                    Directory.SetCurrentDirectory(current);
                }

                var output = File.ReadAllText(Path.Combine(folder.Path, "Out.xaml"));
                Assert.Contains("<Grid x:Key=\"Wpf\"/>", output);
                Assert.DoesNotContain("Sl", output);
            }
        }

        [Fact]
        public void UndefinedSymbolInAConditionFailsTheBuild()
        {
            using (var folder = new TempFolder())
            {
                var engine = new BuildEngine();

                // Silverlight is a known value that is only not set for this build; Unheard is nowhere defined.
                var ok = Run(folder, V2 + Head +
                    "<c:If Condition=\"Silverlight\"><Grid/></c:If><c:If Condition=\"Unheard\"><Grid/></c:If></ResourceDictionary>", engine);

                Assert.False(ok);
                Assert.Equal(new[] { "An undefined condition value is used: 'Unheard' in " + Path.Combine(folder.Path, "Main.xaml") + " file." }, engine.Errors);
            }
        }

        [Fact]
        public void UnbalancedIfElementIsReportedAtItsLine()
        {
            using (var folder = new TempFolder())
            {
                var engine = new BuildEngine();

                var ok = Run(folder, V2 + Head + "<c:If Condition=\"WPF\">\n<Grid/>\n</ResourceDictionary>", engine);

                Assert.False(ok);
                Assert.Contains(engine.Errors, e => e.StartsWith("Include of ") && e.Contains("XmlException"));
            }
        }

        [Fact]
        public void UnbalancedVersion1BlockLeavesItsMarkerAndFailsTheBuild()
        {
            using (var folder = new TempFolder())
            {
                var engine = new BuildEngine();

                var ok = Run(folder, Head + "<?WPF BEGIN?><Grid/></ResourceDictionary>", engine);

                Assert.False(ok);
                Assert.Contains(engine.Errors, e => e.EndsWith("contains unnecessary preprocessed literal <?WPF BEGIN?>"));
                Assert.True(File.Exists(Path.Combine(folder.Path, "Out.xaml")));
            }
        }

        [Fact]
        public void UnknownPreprocessorVersionIsAnError()
        {
            using (var folder = new TempFolder())
            {
                var engine = new BuildEngine();

                var ok = Run(folder, "<?xaml-preprocessor version=\"3.0\"?>" + Head + "</ResourceDictionary>", engine);

                Assert.False(ok);
                Assert.Equal("XamlPreprocessor version 3.0 not implemented.", engine.Errors.Single());
                Assert.False(File.Exists(Path.Combine(folder.Path, "Out.xaml")));
            }
        }
    }
}
