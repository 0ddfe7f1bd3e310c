/*
 * Drives one browser scenario for the test framework: each test first calls the base Initialize
 * with a logger that writes to the test context, then launches a browser, types a search and
 * clicks through by absolute XPaths with fixed pauses, and saves a PNG of the content area.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Threading;
using ArtOfTest.WebAii.ObjectModel;

namespace BitMapProblem
{
    /// <summary>
    ///This is a test class for the UnitTest1 type
    ///</summary>
    [TestClass]
    public class UnitTest1 : Initialize
    {
        /// <summary>
        /// The test framework sets this before MyTestInitialize runs, so its WriteLine is available
        /// as the logger.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get { return testContextInstance; }
            set { testContextInstance = value; }
        }

        [TestInitialize()]
        public void MyTestInitialize()
        {
            Initialize(false, new ArtOfTest.WebAii.TestTemplates.TestContextWriteLine(this.TestContext.WriteLine));
        }

        [TestMethod]
        public void TestMethod1()
        {
            Manager.LaunchNewBrowser();

            ActiveBrowser.NavigateTo(@"http://google.com");

            // Fixed pauses give the page time to load; the XPaths are absolute, so any layout
            // change breaks the lookup.
            Thread.Sleep(2000);

            Element eSearch = Find.ByXPath(@"//html/body/div/center/span/center/form/table/tbody/tr/td[2]/div/div/input");
            
            Actions.SetText(eSearch, @"wikipedia");

            Thread.Sleep(2000);

            Element eSearchButton = Find.ByXPath(@"//html/body/div/center/span/center/form/table/tbody/tr/td[2]/span/span/input");

            Actions.Click(eSearchButton);

            Thread.Sleep(3000);

            Element eResult = Find.ByXPath(@"/html/body/div/div/div/div[2]/div[6]/div/div/span[2]/div/ol/li[2]/div/span/h3/a/em");

            Actions.Click(eResult);

            // Only the content window's rectangle is captured, not the browser frame.
            System.Drawing.Bitmap bmp = ActiveBrowser.Window.GetBitmap(ActiveBrowser.ContentWindow.Rectangle);

            bmp.Save(@"c:\BitMapProblem.png", System.Drawing.Imaging.ImageFormat.Png);
          
        }
    }
}
