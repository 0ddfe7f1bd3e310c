/*
 * Drives a Silverlight sample page in a browser and checks that clicking its test button leaves
 * the navigator tree with exactly one root node. The fixture setup initializes the WebAii test
 * base and turns on Silverlight support before the test runs, and the teardowns release the base
 * and shut the browsers down afterwards.
 */
using System;
using System.Xml.XPath;
using NUnit.Framework;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Controls.Xaml;

///<summary>
///UI test for sample project
///</summary>
namespace TreeViewUITest
{
    public class TreeViewUITest : BaseTest
    {
        #region Class Initialize / Cleanup

        ///<summary>
        ///Test initialization
        ///</summary>
        [TestFixtureSetUp()]
        public void MyTestInitialize()
        {
            // Silverlight is enabled after the base is initialized so the test can reach the
            // page's Silverlight content.
            base.Initialize(false, new TestContextWriteLine(NUnit.Core.TestContext.Out.WriteLine));
            Manager.Current.Settings.Web.EnableSilverlight = true;      
        }

        ///<summary>
        ///Test cleanup
        ///</summary>
        [TestFixtureTearDown()]
        public void MyTestCleanUp()
        {
            base.CleanUp();
        }

        ///<summary>
        ///Shutdown all browsers
        ///</summary>
        [TestFixtureTearDown()]
        public void FixtureCleanup()
        {
            //shutdown the browsers after all tests
            ShutDown();
        }
        #endregion

       

        #region Generated Tests

        
        [Test]
        public void SampleWebAiiTest()
        {
            Manager.LaunchNewBrowser(); 
            // Cookies are cleared so that state from an earlier session does not change what the
            // page shows.
            ActiveBrowser.ClearCache(BrowserCacheType.Cookies);
            ActiveBrowser.NavigateTo(@"http://localhost/uitest/SampleAppTestPage.html");
            // The first Silverlight application found on the page is the one the test works with.
            SilverlightApp slApp = SilverlightAppFinder.SilverlightApps(ActiveBrowser)[0];

            // Find button and click it
            Button btnTestsCreate = slApp.FindName<Button>("TestButton");
            btnTestsCreate.User.Click();

            //wait until the text block's visibility is changed
            TextBlock tbTestIndicator = slApp.FindName<TextBlock>("TestBlock");
            // The test waits up to 5000 ms for the indicator to become visible after the click,
            // then waits for it to stop moving before reading the tree.
            Manager.Wait.For<TextBlock>(block => block.Visibility == Visibility.Visible, tbTestIndicator, 5000);
            tbTestIndicator.Wait.ForNoMotion(500);

            Telerik.WebAii.Controls.Xaml.RadTreeView tree = slApp.FindName<Telerik.WebAii.Controls.Xaml.RadTreeView>("MainNavigatorTree");

            // The tree is refreshed so that its root nodes reflect the UI after the click rather
            // than an earlier read.
            tree.Refresh();
            Assert.AreEqual(1, tree.RootNodes.Count);
           
        }
        #endregion
    }
}
