/*
 * An NUnit fixture drives Firefox through the WebAii Manager, clicks a download image on a web
 * page and checks that a save-dialog handler wrote the file into a per-user folder. Setup builds
 * the settings, creates the folder, starts the manager, launches and navigates the browser, then
 * stores it for the test. Teardown disposes the manager and deletes the folder with its contents.
 */
using System;
using System.IO;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32.Dialogs;
using NUnit.Framework;

namespace TelerikDownloadsReproProject2
{
	[TestFixture]
	public class TestClass2
	{
		private const string TestURL = "http://www.thinkbroadband.com/download.html";
		/// <summary>
		/// Setup, the test and Teardown all share this folder under the roaming application data
		/// path.
		/// </summary>
		private readonly string DownloadFolder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "TempDownloads" );

		private Browser browser;

		[SetUp]
		public void Setup()
		{
			Settings webAiiSettings = new Settings(
				new Settings.WebSettings {
					BaseUrl = "about:blank",
					Browser = BrowserExecutionType.FireFox,
					DefaultBrowser = BrowserType.FireFox,
					KillBrowserProcessOnClose = true
				} )
			{
				// Any dialog not expected by a handler is dismissed, and the test fails.
				UnexpectedDialogAction = UnexpectedDialogAction.HandleAndFailTest,
				ClientReadyTimeout = 30 * 1000,
				CreateLogFile = false,
				ElementWaitTimeout = 30 * 1000,
				ExecuteCommandTimeout = 20 * 1000
			};

			if( !Directory.Exists( DownloadFolder ) )
				Directory.CreateDirectory( DownloadFolder );
			var manager = new Manager( webAiiSettings );
			manager.Start();
			manager.ConfigureBrowser( BrowserType.FireFox, true );
			manager.LaunchNewBrowser( BrowserType.FireFox );
			manager.ActiveBrowser.NavigateTo( TestURL, true );
			manager.ActiveBrowser.WaitUntilReady();

			browser = manager.ActiveBrowser;
		}

		[TearDown]
		public void Teardown()
		{
			// The manager is reached through the browser because Setup keeps no other reference to
			// it.
			browser.Manager.Dispose();
			if( Directory.Exists( DownloadFolder ) ) Directory.Delete( DownloadFolder, true );
			browser = null;
		}

		[Test]
		public void Test1()
		{
			// ARRANGE
			// download file: locate élément
			string fileName = Path.Combine( DownloadFolder, DateTime.Now.ToString( "yyyyMMddHHssfff" ) + ".zip" );
			// create handler

			var downloadDialogHandler = new DownloadDialogsHandler( browser,
				DialogButton.SAVE,
				fileName,
				browser.Desktop );

			// ACT
			// press link
			new HtmlImage( browser.WaitForElement( 10000, "tagname=img", "src=?iconDownload-5MB.png" ) ).Click();
			// The test waits up to 20000 ms for the handler to act before it checks for the file.
			downloadDialogHandler.WaitUntilHandled( 20000 );

			// ASSERT
			// file should exist
			Assert.IsTrue( File.Exists( fileName ) );
		}

	}
}
