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
    /// <summary>
    /// NUnit fixture for a browser smoke test; each test gets WebAii set up before it and cleaned
    /// up after it, with shutdown once after all tests.
    /// </summary>
    class BrameRenAutomationBVT : BaseTest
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
           
        /// <summary>
        /// Runs once after every test in the fixture, so shutdown comes after each per-test
        /// cleanup.
        /// </summary>
        [TestFixtureTearDown()]
        public void FixtureCleanup()
        {
            //Only do this at the very end
            ShutDown();
        }

        
        [Test]        
        public void AccountInfoBVT()
        {
             // No browser type is given here, so the configured default browser is launched.
             Manager.LaunchNewBrowser();
           
             // Only checks that the page loads; nothing is asserted.
             ActiveBrowser.NavigateTo("http://www.google.com");
            
        }
    }
}
