using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace Telerik.TestStudio.Tests
{
    /// <summary>
    /// Export to a Visual Studio project (the project view's command): VSProjectBuilder writes an MSBuild project file
    /// for the open test project into its folder.
    /// </summary>
    public class VSProjectBuilderTests : IDisposable
    {
        private static readonly XNamespace Ms = "http://schemas.microsoft.com/developer/msbuild/2003";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "VSExport_" + Guid.NewGuid().ToString("N"));
        private readonly Project _project;
        private readonly Test _login;

        public VSProjectBuilderTests()
        {
            Directory.CreateDirectory(_folder);
            string savePath;
            Test login = new Test("Login", "Login.tstest");
            Assert.True(TestFileHandler.SaveToDisk(login, out savePath, Path.Combine(_folder, "Login.tstest"), false));
            _login = login;
            _project = new Project(_folder);

            // The targets file the IDE's installation puts under MSBuild's extensions path, which the written project
            // imports (the MSBuild engine of Mono reads each import as it is added).
            string targets = Path.Combine(_folder, "ext", "Telerik", "WebUITestStudio");
            Directory.CreateDirectory(targets);
            File.WriteAllText(Path.Combine(targets, "Telerik.WebUITestStudio.targets"), "<Project xmlns=\"" + Ms.NamespaceName + "\" />");
            Environment.SetEnvironmentVariable("MSBuildExtensionsPath", Path.Combine(_folder, "ext"));
        }

        /// <summary>
        /// Opens the project with its settings file naming the project's language, as the IDE saved it.
        /// </summary>
        private void Open(CodeGenerationLanguage language)
        {
            File.WriteAllText(Path.Combine(_folder, "Settings.aiis"), "{ \"ProjectLanguage\": " + (int)language + " }");
            _project.LoadSettings();
            // The project's tree as the IDE's host builds it (with its data, test list and results folders).
            _project.RootNode = new ProjectNode(new StandaloneHost(), _folder, _project);
            _project.RootNode.Children.Add(new TestNode(_project.RootNode, Path.Combine(_folder, "Login.tstest"), _login));
            _project.UserSettings.Namespace = "Shop.Tests";
            _project.UserSettings.AssemblyName = "Shop.Tests";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MSBuildExtensionsPath", null);
            Directory.Delete(_folder, true);
        }

        [Theory]
        [InlineData(CodeGenerationLanguage.CSharp, VSVersions.VS2010, "Shop.csproj", "4.0", "Microsoft.CSharp.targets")]
        [InlineData(CodeGenerationLanguage.VisualBasic, VSVersions.VS2010, "Shop.vbproj", "4.0", "Microsoft.VisualBasic.targets")]
        public void WritesTheProjectFileOfTheProjectsLanguageWithItsTests(CodeGenerationLanguage language, VSVersions version, string file, string toolsVersion, string targets)
        {
            Open(language);

            string generated;
            Assert.True(VSProjectBuilder.BuildVSProject("Shop", _project, version, out generated));

            Assert.Equal(Path.Combine(_folder, file), generated);
            XDocument doc = XDocument.Load(generated);
            Assert.Equal(toolsVersion, (string)doc.Root.Attribute("ToolsVersion"));
            Assert.Equal("Shop.Tests", doc.Descendants(Ms + "RootNamespace").Single().Value);
            Assert.Equal("Library", doc.Descendants(Ms + "OutputType").Single().Value);
            Assert.Equal("v" + toolsVersion, doc.Descendants(Ms + "TargetFrameworkVersion").Single().Value);
            Assert.Contains(doc.Descendants(Ms + "None"), n => ((string)n.Attribute("Include")).EndsWith("Login.tstest"));
            Assert.Contains(doc.Descendants(Ms + "Import"), i => ((string)i.Attribute("Project")).EndsWith(targets));
            Assert.Equal(language.ToString(), _project.VsProjectLanguage);
        }
    }
}
