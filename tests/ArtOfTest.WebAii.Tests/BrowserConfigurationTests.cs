using System;
using System.IO;
using ArtOfTest.WebAii.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    // The Chrome profile (Local application data) and the folder of the saved settings (Application
    // data) point into a temp folder through XDG_DATA_HOME and XDG_CONFIG_HOME, which Mono reads
    // them from; the environment is process-wide, so these run with the other Manager tests.
    [Collection("Manager")]
    public class BrowserConfigurationTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "webaii-config-" + Guid.NewGuid().ToString("N"));
        private readonly string _dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string _configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _userData;

        public BrowserConfigurationTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_root, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            _userData = Path.Combine(_root, "data", "Google", "Chrome", "User Data");
            Directory.CreateDirectory(Path.Combine(_userData, "Default"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            Directory.Delete(_root, true);
        }

        // Job: before a test run the Manager configures Chrome's profile for automation and keeps
        // the user's values for undo.
        [Fact]
        public void Configuring_chrome_rewrites_its_profile_and_saves_the_old_values()
        {
            string preferences = Path.Combine(_userData, "Default", "Preferences");
            File.WriteAllText(preferences, "{\"download\":{\"prompt_for_download\":false},\"profile\":{\"default_content_setting_values\":{\"popups\":2}},\"partition\":{\"default_zoom_level\":{\"x\":1.5}}}");
            File.WriteAllText(Path.Combine(_userData, "Local State"), "{\"background_mode\":{\"enabled\":true}}");
            Manager manager = new Manager(false);

            string error;
            Assert.True(manager.ConfigureBrowser(BrowserType.Chrome, out error), error);

            JObject prefs = JObject.Parse(File.ReadAllText(preferences));
            Assert.True((bool)prefs["download"]["prompt_for_download"]);
            Assert.Equal(1, (int)prefs["profile"]["default_content_setting_values"]["popups"]);
            Assert.Equal(1, (int)prefs["profile"]["default_content_setting_values"]["javascript"]);
            Assert.False((bool)prefs["webkit"]["webprefs"]["web_security_enabled"]);
            Assert.Null(prefs["partition"]["default_zoom_level"]);
            Assert.False((bool)JObject.Parse(File.ReadAllText(Path.Combine(_userData, "Local State")))["background_mode"]["enabled"]);

            JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(_root, "config", "ArtOfTest", "chrome_user_settings.json")));
            Assert.False((bool)saved["Chrome"]["prompt_for_download"]);
            Assert.Equal(2, (int)saved["Chrome"]["popups"]);
            Assert.True((bool)saved["Chrome"]["background_mode"]["enabled"]);
        }

        [Fact]
        public void A_browser_without_a_profile_or_of_no_configurable_type_is_refused()
        {
            Manager manager = new Manager(false);

            string error;
            Assert.False(manager.ConfigureBrowser(BrowserType.Chrome, out error));
            Assert.Contains("Could not find Chrome Preferences file", error);
            BrowserConfigurationException thrown = Assert.Throws<BrowserConfigurationException>(() => manager.ConfigureBrowser(BrowserType.Chrome, true));
            Assert.Equal(error, thrown.Message);
            Assert.False(manager.ConfigureBrowser(BrowserType.Chrome, false));

            Assert.Throws<BrowserConfigurationException>(() => manager.ConfigureBrowser(BrowserType.NotSet, out error));
            Assert.True(manager.ConfigureBrowser(BrowserType.ChromeHeadless, true));
        }
    }
}
