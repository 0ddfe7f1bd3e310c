using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestAttributes;
using ArtOfTest.WebAii.TestTemplates;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    // The Manager is process-wide (Manager.Current), so these tests do not run in parallel with
    // the others that start one.
    [Collection("Manager")]
    public class ManagerTests : IDisposable
    {
        private readonly string _logFolder = Path.Combine(Path.GetTempPath(), "webaii-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Manager.Current != null)
            {
                Manager.Current.Dispose();
            }
            if (Directory.Exists(_logFolder))
            {
                Directory.Delete(_logFolder, true);
            }
        }

        // Job: a Manager starts with the settings of the configuration file's WebAii.Settings section.
        [Fact]
        public void Manager_starts_with_the_settings_of_the_config_section()
        {
            using (Manager manager = new Manager(true))
            {
                manager.Start();

                Assert.Same(manager, Manager.Current);
                Assert.Equal(4321, manager.Settings.ClientReadyTimeout);
                Assert.Equal(25, manager.Settings.WaitCheckInterval);
                Assert.Equal(2345, manager.Settings.ElementWaitTimeout);
                Assert.Equal(AnnotationMode.Flash, manager.Settings.AnnotationMode);
                Assert.Equal(UnexpectedDialogAction.DoNotHandle, manager.Settings.UnexpectedDialogAction);
                Assert.False(manager.Settings.CreateLogFile);
                Assert.Same(manager.Settings, Settings.Current);
            }

            Assert.Null(Manager.Current);
        }

        // Job: a test starts the Manager with settings made in code, and its log goes to the folder they name.
        [Fact]
        public void A_test_starts_the_manager_with_settings_from_code_and_logs_to_their_folder()
        {
            Settings settings = new Settings();
            settings.Reset();
            settings.LogLocation = _logFolder;
            settings.ClientReadyTimeout = 1000;
            List<string> written = new List<string>();

            LogTest test = new LogTest();
            test.Initialize(settings, (format, args) => written.Add(string.Format(format, args)));
            test.Log.WriteLine("first step");
            string logFile = Path.Combine(_logFolder, test.Log.FileName);
            test.CleanUp();

            Assert.Null(Manager.Current);
            Assert.Contains("first step", written);
            Assert.Contains("[Trace] : first step", File.ReadAllText(logFile));
        }

        [Fact]
        public void Default_settings_are_used_without_the_config_file_and_an_error_entry_throws_after_it_is_logged()
        {
            using (Manager manager = new Manager(false))
            {
                manager.Settings.CreateLogFile = false;
                manager.Start();

                Assert.Equal(60000, manager.Settings.ClientReadyTimeout);
                Assert.Throws<LogErrorException>(() => manager.Log.WriteLine(LogType.Error, "broken"));
                Assert.Contains("[Error] : broken", manager.Log.Text);
            }
        }

        [Fact]
        public void Invalid_settings_are_refused()
        {
            Settings settings = new Settings();
            settings.Reset();
            settings.Web.DefaultBrowser = BrowserType.NotSet;

            Assert.Throws<ArgumentException>(() => new Manager(settings));
        }

        [Fact]
        public void Launched_browsers_connect_and_become_active_and_a_removed_one_hands_over_to_the_last()
        {
            using (Manager manager = StartedManager())
            {
                PageBrowserProcessor processor = new PageBrowserProcessor();
                manager.CommandProcessor = processor;
                List<string> added = new List<string>();
                List<string> removed = new List<string>();
                manager.BrowserAdded += (s, e) => added.Add(e.Value.ClientId);
                manager.BrowserRemoved += (s, e) => removed.Add(e.Value.ClientId);

                manager.LaunchNewBrowser();
                manager.LaunchNewBrowser(BrowserType.Chrome, true);

                Assert.Equal(new[] { "client1", "client2" }, manager.Browsers.Select(b => b.ClientId));
                Assert.Equal("client2", manager.ActiveBrowser.ClientId);
                Assert.Equal(2, manager.ActiveBrowser.WindowId);
                Assert.Equal(new[] { "client1", "client2" }, added);

                manager.SetActiveBrowser(manager.Browsers[0]);
                manager.Browsers[0].Close();

                Assert.Equal(new[] { "client1" }, removed);
                Assert.Equal("client2", manager.ActiveBrowser.ClientId);
                Assert.Contains(processor.Started[0].Sent, c => c.ActionType == BrowserActionType.CloseWindow);
            }
        }

        [Fact]
        public void Launching_needs_a_started_manager_and_a_command_processor()
        {
            using (Manager manager = new Manager(false))
            {
                Assert.Throws<InvalidOperationException>(() => manager.LaunchNewBrowser());
                manager.Settings.CreateLogFile = false;
                manager.Start();
                Assert.Throws<NotSupportedException>(() => manager.LaunchNewBrowser());
            }
        }

        [Fact]
        public void A_new_browser_is_awaited_by_its_url_and_a_wait_for_one_that_never_comes_times_out()
        {
            using (Manager manager = StartedManager())
            {
                PageBrowserProcessor processor = new PageBrowserProcessor();
                processor.Setup = b => { b.AddPage("http://127.0.0.1/popup.html", "<html><body/></html>"); b.Show("http://127.0.0.1/popup.html"); };
                manager.CommandProcessor = processor;
                manager.LaunchNewBrowser();

                manager.SetNewBrowserTracking(true);
                manager.LaunchNewBrowser(BrowserType.Chrome, false);
                manager.SetActiveBrowser(manager.Browsers[0]);
                manager.WaitForNewBrowserConnect("popup", true, 2000);

                Assert.Equal("client2", manager.ActiveBrowser.ClientId);

                manager.SetNewBrowserTracking(true);
                Assert.Throws<TimeoutException>(() => manager.WaitForNewBrowserConnect("http://127.0.0.1/other.html", false, 100));
            }
        }

        // The engine runs a Silverlight application in the embedded client (a WebKit browser); the designer's run modes
        // have no browser of their own, so setting one leaves the browser as it was.
        [Theory]
        [InlineData(BrowserExecutionType.EmbeddedClient, BrowserType.WebKit, BrowserExecutionType.EmbeddedClient)]
        [InlineData(BrowserExecutionType.Manual, BrowserType.Chrome, BrowserExecutionType.Chrome)]
        public void The_browser_setting_maps_the_embedded_client_to_webkit(BrowserExecutionType set, BrowserType defaultBrowser, BrowserExecutionType read)
        {
            Settings settings = new Settings();
            settings.Reset();
            settings.Web.DefaultBrowser = BrowserType.Chrome;

            settings.Web.Browser = set;

            Assert.Equal(defaultBrowser, settings.Web.DefaultBrowser);
            Assert.Equal(read, settings.Web.Browser);
        }

        // Job: the execution engine launches a Silverlight application's page with the window style it wants.
        [Fact]
        public void A_browser_launched_with_a_path_opens_it()
        {
            using (Manager manager = StartedManager())
            {
                PageBrowserProcessor processor = new PageBrowserProcessor();
                processor.Setup = b => b.AddPage("http://127.0.0.1/app.html", "<html><body/></html>");
                manager.CommandProcessor = processor;

                manager.LaunchNewBrowser(System.Diagnostics.ProcessWindowStyle.Normal, "http://127.0.0.1/app.html");

                Assert.Contains(processor.Started[0].Sent, c => c.ActionType == BrowserActionType.NavigateTo && c.Data == "http://127.0.0.1/app.html");
                Assert.Equal("http://127.0.0.1/app.html", manager.ActiveBrowser.Url);
            }
        }

        // The engine attaches to a browser and waits until the browser count grows past the count before.
        [Fact]
        public void A_browser_attached_to_is_awaited_by_the_browser_count_and_the_wait_times_out_when_none_comes()
        {
            using (Manager manager = StartedManager())
            {
                manager.CommandProcessor = new PageBrowserProcessor();
                int before = manager.Browsers.Count;
                manager.LaunchNewBrowser(BrowserType.Chrome, false);

                manager.WaitForBrowserToConnect(before);

                manager.Settings.ClientReadyTimeout = 100;
                Assert.Throws<TimeoutException>(() => manager.WaitForBrowserToConnect(manager.Browsers.Count));
            }
        }

        [Fact]
        public void Disposing_the_manager_closes_its_browsers()
        {
            PageBrowserProcessor processor = new PageBrowserProcessor();
            Manager manager = StartedManager();
            manager.CommandProcessor = processor;
            manager.LaunchNewBrowser();

            manager.Dispose();

            Assert.Empty(manager.Browsers);
            Assert.Null(Manager.Current);
            Assert.Contains(processor.Started[0].Sent, c => c.ActionType == BrowserActionType.CloseWindow);
        }

        // The [Find] attributes of the test method name the elements the test reads through Elements.
        [Fact]
        [Find("login", "tagname=input", "name=user")]
        [FindParam("help", FindType.Content, "p:Help")]
        public void Elements_are_found_by_the_keys_of_the_test_methods_find_attributes()
        {
            LogTest test = new LogTest();
            Settings settings = new Settings();
            settings.Reset();
            settings.CreateLogFile = false;
            test.Initialize(settings);
            PageBrowserProcessor processor = new PageBrowserProcessor();
            processor.Setup = b => { b.AddPage("http://127.0.0.1/", "<html><body><a href='h'>Get Help</a><input name='user'/></body></html>"); b.Show("http://127.0.0.1/"); };
            test.Manager.CommandProcessor = processor;
            test.Manager.LaunchNewBrowser();
            test.ActiveBrowser.RefreshDomTree();

            test.SetTestMethod(this, "Elements_are_found_by_the_keys_of_the_test_methods_find_attributes");

            Assert.Equal("input", test.Elements.GetHtml("login").TagName);
            Assert.Equal("a", test.Elements["help"].TagName);
            Assert.Throws<KeyNotFoundException>(() => test.Elements.GetHtml("missing"));
            test.CleanUp();
        }

        private static Manager StartedManager()
        {
            Settings settings = new Settings();
            settings.Reset();
            settings.CreateLogFile = false;
            settings.ClientReadyTimeout = 2000;
            settings.WaitCheckInterval = 10;
            Manager manager = new Manager(settings);
            manager.Start();
            return manager;
        }

        private class LogTest : BaseTest
        {
        }
    }
}
