#region Using directives


using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.TestTemplates;

using NUnit.Framework;

#endregion

namespace DraraTix
{
    public class WebAiiNUnitTest1 : BaseTest
    {          
        // Use TestInitialize to run code before running each test 
        [SetUp()]
        public void MyTestInitialize()
        {        
            // Initialize WebAii
            Initialize();                        
        }

        // Use TestCleanup to run code after each test has run
        [TearDown()]
        public void MyTestCleanUp()
        {
            // Shutdown WebAii
            CleanUp();
        }
           
        [TestFixtureTearDown()]
        public void FixtureCleanup()
        {
            //Only do this at the very end
            ShutDown();
        }

        /// <summary>
        /// This is a WebAii test   
        /// 
        /// Base Url: http://www.google.com
        /// Browser:
        /// [Ie]
        /// </summary>
        [Test]        
        public void SampleWebAiiTest()
        {
            // Launches Internet Explorer explicitly, whatever the default browser setting is.
            Manager.LaunchNewBrowser(BrowserType.InternetExplorer);

             ActiveBrowser.NavigateTo("http://www.google.com");
            
            // Finds the search box by its name attribute, so a renamed field makes the lookup
            // fail.
            Find.ByName<HtmlInputText>("q").Text = "Telerik";

            // Submits through the button named btnG rather than by pressing Enter.
            Find.ByName<HtmlInputSubmit>("btnG").Click();

           
            // Checks anywhere on the page, so the query text still in the search box could also
            // match.
            Assert.IsTrue(ActiveBrowser.ContainsText("Telerik"));
        }
    }
}
