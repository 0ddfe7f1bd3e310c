using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Tests.Shared;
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
    /// files, in a temporary folder), the translators (the Loader loads the translators folder), a project
    /// whose test files and test list are written and read back through the test model, and only then the
    /// browser (one headless Chromium). The page server of its ChromiumHost (tests/Shared/ChromiumHost.cs) on
    /// 127.0.0.1 serves the project's page.
    /// </summary>
    public sealed class TranslatorsFixture : ChromiumHost
    {
        public TranslatorsFixture()
            : base("translators-tests")
        {
            ProjectFolder = Directory.CreateDirectory(Path.Combine(Root, "Project")).FullName;
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "bin"));

            PageUrl = AddPage("socialshare.html", SocialShareTranslatorTests.Page);

            Groups = TranslatorsFolder.Load(Path.Combine(Root, "Translators"));
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(ProjectFolder, UserSettings.SETTINGS_FILENAME), new UserSettings());
            SocialShareTests = new Dictionary<int, Test>();
            TestList list = new TestList("SocialShare") { Settings = RunSettings() };
            foreach (int count in new[] { 3, 5 })
            {
                string file = WriteSocialShareTest(count);
                SocialShareTests[count] = Project.LoadTest(Path.Combine(ProjectFolder, file));
                list.Tests.Add(new TestInfo(SocialShareTests[count].UniqueId.ToString(), file, PathType.File));
            }
            ListPath = Path.Combine(Directory.CreateDirectory(Path.Combine(ProjectFolder, "TestLists")).FullName, "SocialShare.aiilist");
            new FileHandler<TestList>().SaveToDisk(ListPath, list);

            Chromium = new ChromiumFixture();
        }

        public Dictionary<TechnologyType, List<ArtOfTest.Common.Design.Extensibility.TranslatorGroup>> Groups { get; }

        public string ProjectFolder { get; }

        /// <summary>
        /// The project's page: a social share control whose client object $find answers with three main buttons.
        /// </summary>
        public string PageUrl { get; }

        /// <summary>
        /// By expected count, a test read back from its file: it navigates to the page and verifies the social
        /// share's main buttons count there (the test expecting 3 passes, the one expecting 5 fails).
        /// </summary>
        public Dictionary<int, Test> SocialShareTests { get; }

        /// <summary>
        /// The project's test list of both tests, with the run's settings (headless Chromium).
        /// </summary>
        public string ListPath { get; }

        public ChromiumFixture Chromium { get; }

        /// <summary>
        /// The settings of a run here: headless Chromium, no log file, no dialogs to watch (there is no desktop).
        /// </summary>
        public static Settings RunSettings()
        {
            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            settings.DisableDialogMonitoring = true;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;
            return settings;
        }

        private string WriteSocialShareTest(int expectedCount)
        {
            var verification = new SocialShareMainButtonsCountDescriptor { SocialShareMainButtonsCount = expectedCount, CompareType = NumberCompareType.Equals };
            verification.SetRole(VerificationDescriptorRole.Verification);
            HtmlElements.AddElement(verification, new PageUri(new Uri(PageUrl), "Social share"), "RadSocialShare1", "SocialShare", typeof(RadSocialShare));

            string file = "SocialShare" + expectedCount + ".tstest";
            Test test = new Test("SocialShare" + expectedCount, file);
            // the project keeps the elements that the steps use
            test.Project = new Project(ProjectFolder) { UserSettings = new UserSettings() };
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor(PageUrl), "Navigate", test));
            test.Steps.Add(new AutomationStep(verification, "Verify", test));
            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, Path.Combine(ProjectFolder, file), false));
            return file;
        }

        public override void Dispose()
        {
            Chromium.Dispose();
            // the runner's processes, started from this fixture's folder, are ended if they are still there
            base.Dispose();
        }
    }
}
