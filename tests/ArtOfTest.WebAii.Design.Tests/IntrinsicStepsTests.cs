using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Tests.Shared;
using Xunit;
using static Tests.Shared.HtmlElements;
using static Tests.Shared.StepCode;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The intrinsic steps' own rules, without a browser: the code each generates, the compare of a content
    /// verification on a value, the navigate step's address, the set-text step's password and encryption; and the
    /// command-line runner's example project (examples/RunnerProject), read back through the model.
    /// </summary>
    public class IntrinsicStepsTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18019/form.html"), "Greeting form");

        [Fact]
        public void StepsOfTheExampleGenerateTheirCode()
        {
            var navigate = new NavigateToActionDescriptor("/form.html") { BaseUrl = "http://127.0.0.1:18019" };
            var setText = new SetTextActionDescriptor { Text = "Ada" };
            AddElement(setText, Page, "name", "NameText", typeof(HtmlInputText));
            var click = new ClickActionDescriptor();
            AddElement(click, Page, "greet", "GreetButton", typeof(HtmlButton));
            var verify = new ContentVerificationDescriptor { TagSegmentType = FindContentType.TextContent, CompareType = StringCompareType.Exact, ExpectedString = "Hello, Ada!" };
            verify.SetRole(VerificationDescriptorRole.Verification);
            AddElement(verify, Page, "greeting", "GreetingText", typeof(HtmlControl));

            // the generated navigation uses the bound address only, without the step's own base URL
            Assert.Contains("ActiveBrowser.NavigateTo(\"/form.html\", true);", Code(navigate));
            Assert.Contains("Actions.SetText(Pages.Greeting_form.NameText, \"Ada\");", Code(setText));
            Assert.Contains("Pages.Greeting_form.GreetButton.Click(false);", Code(click));
            Assert.Contains("Pages.Greeting_form.GreetingText.AssertContent().TextContent(ArtOfTest.Common.StringCompareType.Exact, \"Hello, Ada!\");", Code(verify));
        }

        [Theory]
        [InlineData(FindContentType.TextContent, StringCompareType.Exact, "Hello, Ada!", "Hello, Ada!", true)]
        [InlineData(FindContentType.TextContent, StringCompareType.Exact, "Hello, Bob!", "Hello, Ada!", false)]
        [InlineData(FindContentType.TextContent, StringCompareType.Contains, "ada", "Hello, Ada!", true)]
        // text segments compare against the decoded expected text; markup segments as written
        [InlineData(FindContentType.InnerText, StringCompareType.Exact, "a &amp; b", "a & b", true)]
        [InlineData(FindContentType.InnerMarkup, StringCompareType.Exact, "a &amp; b", "a & b", false)]
        public void ContentVerificationComparesTheValueAtRunTimeWithTheExpectedText(FindContentType segment, StringCompareType compare, string expected, string actual, bool passes)
        {
            var verify = new ContentVerificationDescriptor { TagSegmentType = segment, CompareType = compare, ExpectedString = expected };
            DescriptorValueStore values = new DescriptorValueStore();
            values.Add("ExpectedString", actual);

            VerificationResult result = verify.Verify(values);

            Assert.Equal(passes, result.Passed);
            Assert.Contains("Value at time of failure: '" + actual + "'", result.ErrorMessage);
        }

        [Theory]
        [InlineData(true, true, true)]
        [InlineData(false, true, false)]
        [InlineData(false, false, true)]
        public void VisibleVerificationComparesTheElementsVisibilityWithTheExpectedOne(bool expected, bool actual, bool passes)
        {
            var verify = new VisibleVerificationDescriptor { IsVisible = expected };
            verify.SetRole(VerificationDescriptorRole.Verification);
            AddElement(verify, Page, "greeting", "GreetingText", typeof(HtmlControl));
            DescriptorValueStore values = new DescriptorValueStore();
            values.Add("IsVisible", actual);

            Assert.Equal(passes, verify.Verify(values).Passed);
            Assert.Contains("Assert.AreEqual(" + expected.ToString().ToLower() + ", Pages.Greeting_form.GreetingText.IsVisible());", Code(verify));
        }

        [Theory]
        [InlineData("http://127.0.0.1:18019", "/form.html", "http://127.0.0.1:18019/form.html", true)]
        [InlineData("", "http://127.0.0.1:18019/form.html", "http://127.0.0.1:18019/form.html", true)]
        [InlineData("", "", "", false)]
        public void NavigateStepJoinsItsBaseUrlAndAddress(string baseUrl, string url, string expected, bool complete)
        {
            var navigate = new NavigateToActionDescriptor(url) { BaseUrl = baseUrl };

            Assert.Equal(expected, navigate.GetUrl());
            Assert.Equal(complete, navigate.HasRequiredValue("NavigateUrl"));
        }

        [Fact]
        public void PasswordTextIsMaskedAndEncryptedTextLeavesTheFile()
        {
            var setText = new SetTextActionDescriptor { Text = "secret", IsPassword = true };
            AddElement(setText, Page, "pwd", "Password", typeof(HtmlInputPassword));

            Assert.Equal("*****", setText.Text);
            Assert.Equal("secret", setText.RawText);
            // the code binds the real text; the step's comment shows the mask
            string code = Code(setText);
            Assert.Contains("\"secret\"", code);
            Assert.Contains("*****", code);

            setText.Encrypt = true;

            Assert.Equal(string.Empty, setText.RawText);
            Assert.False(setText.SupportsConvertToCode);
            Assert.True(setText.IsPassword);
        }

        [Theory]
        [InlineData(NumberCompareType.Equals, 3, 3, true)]
        [InlineData(NumberCompareType.Equals, 3, 4, false)]
        // the count read is compared with the expected one: "actual is greater than expected"
        [InlineData(NumberCompareType.GreaterThan, 3, 4, true)]
        [InlineData(NumberCompareType.GreaterThan, 4, 3, false)]
        public void TableVerificationComparesTheCountReadWithTheExpectedOne(NumberCompareType compare, int expected, int actual, bool passes)
        {
            var verify = new TableVerificationDescriptor { CompareType = compare, ExpectedCount = expected };
            DescriptorValueStore values = new DescriptorValueStore();
            values.Add("ExpectedCount", actual);

            VerificationResult result = verify.Verify(values);

            Assert.Equal(passes, result.Passed);
            Assert.Equal("Expected row count '" + expected + "' does not match actual count '" + actual + "'!", result.ErrorMessage);
        }

        [Fact]
        public void DownloadHandlerDeclaresTheDownloadsDialogsAndWaitsForThem()
        {
            var download = new DownloadDialogHandlerDescriptor { DownloadPath = "/tmp/report.pdf" };

            string code = Code(download);

            Assert.Contains("new ArtOfTest.WebAii.Win32.Dialogs.DownloadDialogsHandler(ActiveBrowser, ArtOfTest.WebAii.Win32.Dialogs.DialogButton.", code);
            Assert.Contains(", \"/tmp/report.pdf\", Manager.Desktop);", code);
            Assert.Contains("downloadDialog.WaitUntilHandled(" + download.HandleTimeout + ");", code);
            string error;
            Assert.True(download.ButtonAllowed(ArtOfTest.WebAii.Win32.Dialogs.DialogButton.SAVE, out error));
            Assert.False(download.ButtonAllowed(ArtOfTest.WebAii.Win32.Dialogs.DialogButton.OK, out error));
            // a saved file needs a path; one opened or run does not
            download.DownloadPath = string.Empty;
            Assert.False(download.HasRequiredValue("DownloadPath"));
            download.HandleButton = ArtOfTest.WebAii.Win32.Dialogs.DialogButton.OPEN;
            Assert.True(download.HasRequiredValue("DownloadPath"));
        }

        [Fact]
        public void LogonHandlerWritesTheCredentialsAsStringLiterals()
        {
            var logon = new LogonDialogHandlerDescriptor { UserName = @"CORP\ada", Password = "pa\"ss" };
            logon.CodeGenLang = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage.CSharp;
            logon.TestMethod = new CodeMemberMethod();

            logon.ToCodeInit(logon.TestMethod);

            Assert.Contains(@"new LogonDialog(ActiveBrowser, ""CORP\\ada"", ""pa\""ss"", DialogButton.OK);", Code(logon.TestMethod));
        }

        [Fact]
        public void CodedStepWritesItsCodeAsAStatementOfTheGeneratedTest()
        {
            var coded = new CodedStepDescriptor { Code = "Log.WriteLine(\"Checked\");" };

            string[] lines = Code(coded).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Contains("Log.WriteLine(\"Checked\");", lines);
        }

        private static string ExampleFolder()
        {
            // the types of the steps are known to the test files' reader once the loader has indexed them, as the
            // command-line runner does when it starts
            Loader.LoadTranslatorGroups(true);
            return ChromiumHost.ExampleFolder();
        }

        [Theory]
        [InlineData("Greeting.tstest", "Hello, Ada!")]
        [InlineData("WrongGreeting.tstest", "Hello, Bob!")]
        public void ExampleTestsLoadBackThroughTheProject(string file, string expected)
        {
            string folder = ExampleFolder();
            Project project = new Project(folder);
            project.LoadSettings();

            Test test = Project.LoadTest(Path.Combine(folder, file));

            AutomationDescriptor[] steps = test.Steps.Cast<AutomationStep>().Select(s => s.AutoStep).ToArray();
            Assert.Equal(new[] { typeof(NavigateToActionDescriptor), typeof(SetTextActionDescriptor), typeof(ClickActionDescriptor), typeof(ContentVerificationDescriptor) },
                steps.Select(s => s.GetType()));
            Assert.Equal(BrowserExecutionType.ChromeHeadless, test.BrowserType);
            NavigateToActionDescriptor navigate = (NavigateToActionDescriptor)steps[0];
            Assert.Equal("/form.html", navigate.NavigateUrl);
            Assert.Equal(project.UserSettings.RecorderBaseUrl, navigate.BaseUrl);
            Assert.Equal("Ada", ((SetTextActionDescriptor)steps[1]).Text);
            Assert.Equal(expected, ((ContentVerificationDescriptor)steps[3]).ExpectedString);
            Assert.Equal(new[] { "[id 'Exact' name]", "[id 'Exact' greet]", "[id 'Exact' greeting]" },
                steps.Skip(1).Select(s => s.ElementDescriptors[s.PrimaryTargetKey].FindExpressionInfo.FindExpressions.Single(e => e.Key == TechnologyType.Html).Value.ToString()));
        }

        [Fact]
        public void ExampleListLoadsBackWithBothTestsAndTheProjectsBaseUrl()
        {
            string folder = ExampleFolder();
            Project project = new Project(folder);
            project.LoadSettings();
            string path = Path.Combine(folder, "TestLists", "Both.aiilist");

            TestList list = TestList.LoadFromFile(path);

            Assert.Equal(new[] { "Greeting.tstest", "WrongGreeting.tstest" }, list.Tests.Select(t => t.Path));
            Assert.Equal(new[] { Project.LoadTest(Path.Combine(folder, "Greeting.tstest")).UniqueId.ToString(), Project.LoadTest(Path.Combine(folder, "WrongGreeting.tstest")).UniqueId.ToString() },
                list.Tests.Select(t => t.Id));
            Assert.Equal(project.UserSettings.RecorderBaseUrl, list.Settings.Web.BaseUrl);
            Assert.Equal(folder, TestList.GetProjectRootPath(path));
        }
    }
}
