/*
 * Wraps the manager's active WPF application in typed accessors so tests can reach a main window
 * and its button by a fixed XAML path. Applications keeps the manager, and each read of
 * WpfSampleAppexe wraps whatever application is active at that moment. That wrapper's MainWindow
 * waits for the "MainWindow" window and wraps its finder, and the window container resolves the
 * button from the finder. Nothing is cached, so every property read repeats its lookup.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Wpf;

namespace TestStudioProject5
{   
	#region [ Project's Applications ]

	public class Applications
	{
        /// <summary>
        /// Set once by the constructor and read again on every WpfSampleAppexe access.
        /// </summary>
        ArtOfTest.WebAii.Core.Manager _manager;
        public Applications(ArtOfTest.WebAii.Core.Manager manager)
        {
                _manager = manager;
        }
        /// <summary>
        /// A new wrapper is built on every read around the application active at that time, so a
        /// change of active application changes what later reads return.
        /// </summary>
        public WpfSampleAppexeApplication WpfSampleAppexe { get { return new WpfSampleAppexeApplication(_manager.ActiveApplication);} }
		#region [ WpfSampleAppexeApplication ]

		public class WpfSampleAppexeApplication : ArtOfTest.WebAii.TestTemplates.XamlApplication
		{
			public WpfSampleAppexeApplication(ArtOfTest.WebAii.Wpf.WpfApplication application) : base(application)
			{
			}
            
            #region [ ARFs ]

                #region [ MainWindow ]
			
				/// <summary>
				/// Each read calls WaitForWindow for "MainWindow" again and wraps that window's
				/// Find.
				/// </summary>
				public MainWindowWindow MainWindow { get { return new MainWindowWindow(OwnerApplication.WaitForWindow("MainWindow").Find); } }
			
					#region [ MainWindowWindow ]

                    public class MainWindowWindow : ArtOfTest.WebAii.TestTemplates.XamlElementContainer
                    {
                        public MainWindowWindow(ArtOfTest.WebAii.Silverlight.VisualFind find) : base(find)
                        {
                        }

                        #region [ Expressions ]
                        /// <summary>
                        /// The find expressions defined for the MainWindowWindow window. Use these whenever you need to specify
                        /// a value for an attribute that is either dynamic or may not be persisted between 
                        /// different test cases and you want to use an expression instead of an actual value.
                        /// </summary>
                        public ExpressionDefinitions Expressions { get { return new ExpressionDefinitions();} }
			
                        public class ExpressionDefinitions
                        {
                            #region [ ButtonButton ]

                            /// <summary>
                            /// Same path string as the ButtonButton control property below; if one
                            /// changes and the other does not, the expression and the control
                            /// address different elements.
                            /// </summary>
                            public ArtOfTest.WebAii.Silverlight.XamlFindExpression ButtonButton = new ArtOfTest.WebAii.Silverlight.XamlFindExpression(
                            // properties
                                new string[] 
                                { "XamlPath=/border[0]/adornerdecorator[0]/contentpresenter[0]/grid[0]/button[0]" });

                            #endregion

                        }
                        #endregion
					
                        #region [ Controls ]

                        #region [ ButtonButton ]

                        /// <summary>
                        /// Get resolves the XAML path through this window's find on every read and
                        /// returns the element typed as a WPF Button.
                        /// </summary>
                        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Button ButtonButton { get { return Get<ArtOfTest.WebAii.Controls.Xaml.Wpf.Button>(new string[]{ "XamlPath=/border[0]/adornerdecorator[0]/contentpresenter[0]/grid[0]/button[0]"  }); } }

                        #endregion

                        #endregion
                   }

                    #endregion
			
				#endregion
			
			#endregion
			
		}

		#endregion
	
	}

	#endregion

}
