/*
 * NUnit fixture that launches a sample WPF executable and clicks its button named "Button". Each
 * test runs between the base Initialize and CleanUp, and the shared WPF test environment is shut
 * down once after all tests. The Applications wrapper is built lazily from Manager.Current.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Wpf;
using NUnit.Framework;


namespace TestStudioProject5
{
    
    [TestFixture]
    public class WpfTest1UnitTest : BaseWpfTest
    {
					#region [ Project's Applications ]
				
				private Applications _apps;
				public Applications Applications
				{
					get
					{
						// Built on first read and reused afterwards, so Manager.Current is
						// captured only at that first read.
						if(_apps == null) _apps = new Applications(Manager.Current);
						return _apps;
					}
				}
			
					#endregion

					#region [ Setups And Teardowns ]
				
					#region [ TestInitialize ]

					[SetUp]
					public void MyTestInitialize()
					{
						// Must run before the test touches Manager; passes Console.Out.WriteLine
						// as the log writer.
						base.Initialize(Console.Out.WriteLine);
					}
			
					#endregion

					#region [ TestCleanup ]

					[TearDown]
					public void MyTestCleanUp()
					{
						base.CleanUp();
					}
			
					#endregion

					#region [ Windows Fixture Cleanup ]

                [OneTimeTearDown]
                public void fixturecleanup()
                {
                    // Runs once after every test in the fixture, following each per-test CleanUp.
                    BaseWpfTest.ShutDown();
                }

					#endregion
				
					#endregion

					#region [ Tests ]
				
                    #region [ WpfTest1 ]
    
                    [Test]
                    public void WpfTest1()
                    {
                        // Absolute path, so the executable must exist at that location on the
                        // machine running the test.
                        WpfApplication w1 = Manager.LaunchNewApplication(@"D:\Samples\WPF\multipleWindowsSample\WpfSampleApp\bin\Debug\WpfSampleApp.exe");
                        // Looks the button up by name on the launched window directly, not through
                        // the Applications wrapper's XAML path.
                        Button b = w1.MainWindow.Find.ByName<Button>("Button");
                        b.User.Click();
                    }
    
                    #endregion
    
			
					#endregion
    
    }
}
