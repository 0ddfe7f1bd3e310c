namespace DraraTix
{
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using NUnit.Framework;
using System.IO; // added by TestWeb, to handle file and path information


    [TestFixture]
    class BrameRenAutomationBVT: BaseTest
    {
        /// <summary>
        /// Smoke test with no assertions, so it passes unless one of the startup or navigation
        /// calls throws.
        /// </summary>
        [Test]
        public void AccountInfoBVT()
        {
            // Launches a browser and navigates to the start page
            Initialize(false);
            Manager manager = new Manager(false);
            // The manager has to be started before it can launch a browser.
            manager.Start();
           
            manager.LaunchNewBrowser();
            manager.ActiveBrowser.NavigateTo(@"http://www.google.com");
           

        }
    }
}
