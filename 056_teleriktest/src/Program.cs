/*
 * Sets Firefox as the default browser, starts a browser automation manager, opens one browser,
 * loads a page, then disposes the manager.
 */
using A = ArtOfTest.WebAii;

namespace teleriktest
{
    class Program
    {
        static void Main(string[] args)
        {
            A.Core.Settings s = new A.Core.Settings();
            s.Web.DefaultBrowser = A.Core.BrowserType.FireFox;
            A.Core.Manager m = new A.Core.Manager(s);
            m.Start();
            // This call runs only after Start; the browser it opens becomes ActiveBrowser for
            // navigation.
            m.LaunchNewBrowser();
            m.ActiveBrowser.NavigateTo("http://www.google.com", true);
            m.Dispose();
        }
    }
}
