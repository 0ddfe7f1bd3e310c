using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The tests of this assembly that need the settings, the translators or a browser, run one after
    /// the other with one fixture.
    /// </summary>
    [CollectionDefinition("Chromium")]
    public class ChromiumCollection : ICollectionFixture<TranslatorsFixture>
    {
    }

    /// <summary>
    /// Sets things up in the command-line runner's order: the settings (the registry, which Mono keeps in
    /// files, in a temporary folder), the translators (the Loader loads the translators folder), the test files
    /// (written and read back through the test model), and only then the browser (one headless Chromium with a
    /// page server on 127.0.0.1).
    /// </summary>
    public sealed class TranslatorsFixture : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "translators-tests-" + Guid.NewGuid().ToString("N"));

        public TranslatorsFixture()
        {
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_root, "registry"));
            ProjectFolder = Directory.CreateDirectory(Path.Combine(_root, "Project")).FullName;
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "bin"));

            Groups = TranslatorsFolder.Load(Path.Combine(_root, "Translators"));
            SocialShareTests = new Dictionary<int, Test>();
            foreach (int count in new[] { 3, 5 })
            {
                SocialShareTests[count] = WriteAndReadSocialShareTest(count);
            }

            Chromium = new ChromiumFixture();
        }

        public Dictionary<TechnologyType, List<ArtOfTest.Common.Design.Extensibility.TranslatorGroup>> Groups { get; }

        public string ProjectFolder { get; }

        /// <summary>
        /// By expected count, a test read back from its file: it navigates to /socialshare.html (under the
        /// settings' base URL) and verifies the social share's main buttons count there.
        /// </summary>
        public Dictionary<int, Test> SocialShareTests { get; }

        public ChromiumFixture Chromium { get; }

        private Test WriteAndReadSocialShareTest(int expectedCount)
        {
            var verification = new SocialShareMainButtonsCountDescriptor { SocialShareMainButtonsCount = expectedCount, CompareType = NumberCompareType.Equals };
            verification.SetRole(VerificationDescriptorRole.Verification);
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=RadSocialShare1")) };
            var find = new FindExpressionElement(expressions, "SocialShare", TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            verification.ElementDescriptors.Add(verification.PrimaryTargetKey,
                new ElementDescriptor(verification.PrimaryTargetKey, new PageUri(new Uri("http://127.0.0.1/socialshare.html"), "Social share"), null, null, find, typeof(RadSocialShare), string.Empty));

            string name = "SocialShare" + expectedCount;
            Test test = new Test(name, name + ".tstest");
            // the project keeps the elements that the steps use
            test.Project = new Project(ProjectFolder) { UserSettings = new UserSettings() };
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor("/socialshare.html"), "Navigate", test));
            test.Steps.Add(new AutomationStep(verification, "Verify", test));
            string path = Path.Combine(ProjectFolder, name + ".tstest");
            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, path, false));
            return Project.LoadTest(path);
        }

        public void Dispose()
        {
            Chromium.Dispose();
            try
            {
                Directory.Delete(_root, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
