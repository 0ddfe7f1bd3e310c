using ArtOfTest.WebAii.Core;
using Tests.Shared;

namespace ArtOfTest.WebAii.Chromium.Tests
{
    // One headless Chromium for the tests of a class, launched by the framework's own launch code, with the settings
    // and the page server of a ChromiumHost (tests/Shared/ChromiumHost.cs, linked into each project that uses it).
    public sealed class ChromiumFixture : ChromiumHost
    {
        public ChromiumFixture()
            : base("chromium-tests")
        {
            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;
            Manager = new Manager(settings);
            Manager.Start();
            Manager.LaunchNewBrowser();
            Browser = Manager.ActiveBrowser;
        }

        public Manager Manager { get; }

        public Browser Browser { get; }

        public override void Dispose()
        {
            Manager.Dispose();
            base.Dispose();
        }
    }
}
