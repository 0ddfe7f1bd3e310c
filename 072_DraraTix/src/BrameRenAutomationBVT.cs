/*
 * An NUnit test creates a WebAii Manager, starts it and launches a new browser from it, with no
 * assertions after the launch.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using NUnit.Framework;

namespace DraraTix
{
    [TestFixture]
    class BrameRenAutomationBVT
    {
        [Test]
        [Category("Account Managment")]
        public void AccountInfoBVT()
        {
            Manager myManager = new Manager(false);

            myManager.Start();

            // Open a new Browser
            Browser myBrowser = myManager.LaunchNewBrowser();

        }
    }
}
