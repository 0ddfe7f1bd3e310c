/*
 * Hosts the main ribbon window of the test IDE. It starts a standalone host, builds one view per
 * UI context, and swaps those views into the ActiveContext content area whenever the user or the
 * host changes context. The window implements the host's interaction interface, so the host calls
 * back into it for status text, logging, context switches and recorder actions. Ribbon commands
 * arrive through two routed command handlers, which pick the target view from the command's own
 * context, or from the view currently shown for commands marked Active. A shared flag,
 * _disableTabChangedNotification, keeps tab selection made in code from feeding back into context
 * switching, and project events from the host update the ribbon title and the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.CodeGeneration;

using ArtOfTest.WebAii.Design.EventArguments;
using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Licensing;
using Telerik.Licensing.Exceptions;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Telerik.TestStudio
{
   /// <summary>
   /// Interaction logic for MainWindow.xaml
   /// </summary>
   public partial class MainWindow : Telerik.Windows.Controls.RadRibbonWindow, IHostInteraction
   {
      /// <summary>
      /// The single host for the window's lifetime; every view is initialized with it, and it is
      /// the event source for the project lifecycle.
      /// </summary>
      StandaloneHost _host;
      WelcomeView _welcomeView;
      ProjectView _projectView;
      RecordView _recordView;
      TestListsView _testListsView;
      ResultsView _resultsView;
      ReportsView _reportsView;

      HelpView _helpView;
      CodeService _codeService;
      /// <summary>
      /// When true, a ribbon tab change made while a project is selected does not switch the view.
      /// SwitchUIContext holds it true while it selects tabs, and it is left true after the Welcome
      /// view is shown at startup and when a project closes.
      /// </summary>
      bool _disableTabChangedNotification = false;

      /// <summary>
      /// Win32 handle of this window; it stays IntPtr.Zero until the Loaded handler reads it.
      /// </summary>
      IntPtr _mainWindow = IntPtr.Zero;

      UIWindowsContext _activeView;
      /// <summary>
      /// Set by ProjectCreated and consumed by the next ProjectSelected to decide whether the quick
      /// start dialog appears.
      /// </summary>
      bool _isNew = false;
      public MainWindow()
      {
         InitializeComponent();
         // The host gets this window as its interaction target before Startup runs, and each view
         // is created only after startup.
         _host = new StandaloneHost();
         _host.AssignHostInteraction( this );
         _host.Startup();
         _welcomeView = new WelcomeView();
         _projectView = new ProjectView();
         _recordView = new RecordView();

         _testListsView = new TestListsView();
         _resultsView = new ResultsView();
         _helpView = new HelpView();
         _reportsView = new ReportsView();

         // The code service is given the host and then registered back on it, so each side refers
         // to the other.
         _codeService = new CodeService( _host );
         _host.AssignCodeService( _codeService );

         // Each opened project raises ElementsCodeChanged when its elements code is out of date.
         _host.ProjectOpened += ( s, pe ) => pe.Project.ElementsCodeChanged += ( p, a ) => _codeService.RegenerateElementsCode( p, null );
         
         // Views are initialized only after the code service has been assigned to the host.
         _projectView.Initialize( _host );
         _recordView.Initialize( _host );
         _testListsView.Initialize( _host );
         _resultsView.Initialize( _host );
         _helpView.Initialize( _host );
         _welcomeView.Initialize( _host );
         _reportsView.Initialize( _host );
         // The recent projects list binds straight to the host's observable collection, so
         // additions and removals show up without further code.
         recentProjects.ItemsSource = RecentProjects;

         Loaded += new RoutedEventHandler( MainWindow_Loaded );
         Closing += new System.ComponentModel.CancelEventHandler( MainWindow_Closing );
         Activated += new EventHandler( MainWindow_Activated );

         // Startup shows the Welcome view, then the flag is set back to true, so a later tab
         // change with a project selected does not switch the view until SwitchUIContext runs
         // again.
         SwitchUIContext( UIWindowsContext.Welcome );
         _disableTabChangedNotification = true;

         _host.ProjectClosed += new EventHandler<ProjectClosedEventArg>( _host_ProjectClosed );
         _host.ProjectSelected += new EventHandler<ProjectEventArgs>(_host_ProjectSelected);

         _host.ProjectCreated += new EventHandler<ProjectEventArgs>( _host_ProjectCreated );
         _host.ProjectRenamed += new EventHandler<RenameEventArg>( _host_ProjectRenamed );
      }

      internal ProjectView ProjectView
      {
         get { return _projectView; }
      }

      /// <summary>
      /// Publishes this process ID in the WTSPROCID environment variable; the value is
      /// process-scoped and is inherited by child processes started afterwards.
      /// </summary>
      void SetProcId()
      {
         System.Environment.SetEnvironmentVariable( "WTSPROCID",
            System.Diagnostics.Process.GetCurrentProcess().Id.ToString() );
      }

      /// <summary>
      /// Fake class to prevent automation UI from deleting itself
      /// </summary>
      class _FakeWindowsPeer : WindowAutomationPeer
      {
         public _FakeWindowsPeer( Window window )
            : base( window )
         {
         }

         /// <summary>
         /// Returning null reports no child elements to UI automation clients, so the window's
         /// contents are not exposed through this peer.
         /// </summary>
         protected override List<AutomationPeer> GetChildrenCore()
         {
            return null;
         }
      }

      void MainWindow_Activated( object sender, EventArgs e )
      {
         // Unsubscribing first makes this a one-time handler: closing the splash, the license
         // check and package registration run on the first activation only.
         Activated -= MainWindow_Activated;
         App.SplashScreen.Close();
         Application.Current.MainWindow = this;

         // The license check runs after the splash is closed and this window is made the
         // application's main window, so its dialogs can use this window as their parent.
         LmCheck();

         FrameworkElement el = _welcomeView.FindName( "QuickActions" ) as FrameworkElement;

         // Perform first time load, register package
         foreach( ITestStudioPkg pkg in _host.Orchestrator.Packages.Values )
         {
            // Each package gets the shared record view, and each of its commands is bound at
            // window level, with the package as both executor and CanExecute source.
            pkg.RegisterRecordView( _recordView );

            foreach( ICommand cmd in pkg.Commands )
            {
               CommandBindings.Add(
                  new CommandBinding(
                     cmd, pkg.HandleCommand, pkg.CanExecute ) );
            }
         }

         // The welcome view receives a list of all packages only after their commands are bound.
         _welcomeView.RegisterPackage( _host.Orchestrator.Packages.Values.ToList() );
      }

      void _host_ProjectCreated( object sender, ProjectEventArgs e )
      {
         // Only the ribbon title changes here; the view switch and the quick start dialog happen
         // in the ProjectSelected handler.
         mainRibbonBar.ApplicationName = e.Project.Name;
         _isNew = true;        
      }

      public void ShowQuickStart()
      {
         // The dialog is modal and owned by this window; if its checkbox is ticked when it closes,
         // the setting is turned off so the dialog is not shown on later project creation.
         if( _host.AppSettings.ShowQuickStartOnCreateNew )
         {
            QuickStartIntro q = new QuickStartIntro();
            q.Owner = this;
            q.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            q.ShowDialog();

            if( q.ShowIntroAgain.IsChecked.Value == true )
            {
               _host.AppSettings.ShowQuickStartOnCreateNew = false;
            }
         }
      }

      #region IHostInteraction
      public void SetHostStatus( string status, bool showProgress )
      {
         // Callers may be on any thread: off the UI thread the call is queued with BeginInvoke and
         // returns at once, and the queued call then takes the UI-thread branch.
         if( Dispatcher.CheckAccess() == true )
         {
            StatusBarText.Text = status;
            if( showProgress == true )
            {
               ProgressBar1.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
               // Hidden rather than Collapsed keeps the progress bar's layout space, so the status
               // bar does not shift.
               ProgressBar1.Visibility = System.Windows.Visibility.Hidden;
            }
         }
         else
         {
            Dispatcher.BeginInvoke( new Action<string, bool>( SetHostStatus ), status, showProgress );
         }
      }

      public void LogMessage( string message, bool includeTimestamp )
      {
         // With a timestamp, a message such as Saved becomes "[<long time>] - Saved"; either way
         // it is written to the trace with a "LogMessage: " prefix.
         string finalMessage = string.Empty;
         if( includeTimestamp == true )
         {
            finalMessage =
               string.Format( @"[{0}] - {1}",
                  System.DateTime.Now.ToLongTimeString(), message );
         }
         else
         {
            finalMessage = 
               string.Format( @"{0}", message );
         }

         TraceInfo.TestStudio.WriteLine( string.Format( @"LogMessage: {0}", finalMessage ) );
      }

      public void SetTestContext( ArtOfTest.Common.Design.ProjectModel.TestBase test )
      {
         // The cast throws if the test is not a Test; the host is told of the selection before the
         // record view is shown.
         _host.FireTestSelected( new TestEventArg( (Test)test ) );
         SwitchUIContext( UIWindowsContext.Record );
      }

      /// <summary>
      /// A step is shown in the record view of the test it belongs to.
      /// </summary>
      public void SetStepContext( AutomationStep step )
      {
         SetTestContext( step.OwnerTest );
      }

      public UIWindowsContext ActiveView
      {
         get { return _activeView; }
      }

      public IntPtr MainWindowHandle
      {
         get { return GetMainWindow(); }
      }

      public Window OwnerWindow
      {
         get { return this; }
      }

      /// <summary>
      /// The busy message goes to the status bar, with its progress bar while busy.
      /// </summary>
      public void ShowModalBusyIndicator( bool bShow, string strMessage )
      {
         // For example, (true, "Loading") shows Loading with the progress bar, and (false,
         // anything) restores Ready and hides the bar.
         SetHostStatus( bShow ? strMessage : "Ready", bShow );
      }

      /// <summary>
      /// This IDE has no performance view, so there is no history to reload.
      /// </summary>
      public void ReloadPerformanceHistory()
      {
      }

      public void SwitchUIContext( UIWindowsContext context )
      {
         // Held true while tabs are selected below, so any SelectedTabChanged raised by those
         // assignments does not switch the view again with a project selected; it is cleared on
         // exit.
         _disableTabChangedNotification = true;
         // Only the Help case shows the version text, so it is collapsed here for every other
         // context.
         ProductVersion.Visibility = System.Windows.Visibility.Collapsed;
         switch( context )
         {
            case UIWindowsContext.Welcome:
               // Welcome selects no ribbon tab, so whichever tab is current stays selected.
               ActiveContext.Content = _welcomeView;
               _activeView = UIWindowsContext.Welcome;
               break;

            case UIWindowsContext.Project:
               ActiveContext.Content = _projectView;
               mainRibbonBar.SelectedItem = rbTabProject;
               RibbonCommands.Cut.Description = "Cut the selected project item (test, data or testlist)";
               RibbonCommands.Copy.Description = "Copy the selected project item (test, data or testlist)";
               RibbonCommands.Paste.Description = "Paste the project item on the clipboards (test, data or testlist)";
               _activeView = UIWindowsContext.Project;
               break;

            case UIWindowsContext.Record:
               ActiveContext.Content = _recordView;
               // Record uses the active package's own ribbon tab, so an active package must exist
               // when this context is chosen.
               mainRibbonBar.SelectedItem = _host.Orchestrator.ActivePackage.RecordRibbonBar;
               RibbonCommands.Cut.Description = "Cut selected step(s)";
               RibbonCommands.Copy.Description = "Copy selected step(s)";
               RibbonCommands.Paste.Description = "Paste step(s) from the clipboard";
               _activeView = UIWindowsContext.Record;
               break;

            case UIWindowsContext.TestLists:
               // Test lists and run results are loaded on demand before their views are shown; the
               // Reports case also loads run results before showing the reports view.
               _testListsView.EnsureTestListsLoaded();
               ActiveContext.Content = _testListsView;
               mainRibbonBar.SelectedItem = rbTabTestLists;
               _activeView = UIWindowsContext.TestLists;
               break;

            case UIWindowsContext.Results:
               _resultsView.EnsureRunResultsLoaded();
               ActiveContext.Content = _resultsView;
               mainRibbonBar.SelectedItem = rbTabResults;
               _activeView = UIWindowsContext.Results;
               break;

            case UIWindowsContext.Reports:
               _resultsView.EnsureRunResultsLoaded();
               ActiveContext.Content = _reportsView;
               mainRibbonBar.SelectedItem = rbTabReports;
               _activeView = UIWindowsContext.Reports;
               break;

            case UIWindowsContext.Help:
               ActiveContext.Content = _helpView;
               mainRibbonBar.SelectedItem = rbTabHelp;
               ProductVersion.Visibility = System.Windows.Visibility.Visible;
               ProductVersion.Text = string.Format( "Product Version: {0}", "2011.1.502.0" );
               _activeView = UIWindowsContext.Help;
               break;
         }
         // A context value with no case leaves the content and _activeView unchanged, but the flag
         // is still cleared.
         _disableTabChangedNotification = false;
      }

      public IntPtr GetMainWindow()
      {
         // Returns IntPtr.Zero until MainWindow_Loaded has stored the handle.
         return this._mainWindow;
      }

      public void SetResultContext( RunResult runResult, bool drillDown = true )
      {
         // The view is switched first, so the results view is already showing when it is told
         // which result to display.
         SwitchUIContext( UIWindowsContext.Results );
         _resultsView.SetResultContext( runResult );
      }

      /// <summary>
      /// Start the recorder
      /// </summary>
      public void LaunchRecorder()
      {
         // Recording and in-context execution are both handed to the active package.
         _host.Orchestrator.ActivePackage.LaunchRecorder();
      }

      public void ExecuteTestInContext()
      {
         _host.Orchestrator.ActivePackage.ExecuteTestInContext();
      }

      /// <summary>
      /// Gets the command handler associated with a certain context
      /// </summary>
      public ICommandHandler GetContextView( UIWindowsContext context )
      {
         // Active, and any other value without a view, throws ArgumentException.
         switch( context )
         {
            case UIWindowsContext.Project:
               return _projectView;

            case UIWindowsContext.Help:
               return _helpView;

            case UIWindowsContext.Record:
               return _recordView;

            case UIWindowsContext.Results:
               return _resultsView;

            case UIWindowsContext.TestLists:
               return _testListsView;

            case UIWindowsContext.Welcome:
               return _welcomeView;

            case UIWindowsContext.Reports:
               return _reportsView;

            default:
               throw new ArgumentException( string.Format( "Invalid context view '{0}'", context.ToString() ) );
         }
      }
      #endregion

      /// <summary>
      /// Called when system is starting to close
      /// </summary>
      void MainWindow_Closing( object sender, System.ComponentModel.CancelEventArgs e )
      {
         // Clean-up before we exit
         if( _host.PrepareForExit() == true )
         {
            _host.ShutDown();
         }
         else
         {
            // The host refused to exit, so cancelling keeps the window open and skips ShutDown.
            e.Cancel = true;
         }
      }

      void MainWindow_Loaded( object sender, RoutedEventArgs e )
      {
         // Set the initial status so status bar
         _host.SetHostStatus( "Ready" );

         _host.LogMessage( 
            string.Format( "Test Studio (version:{0}) started.", 
            "2011.1.502.0" ), true );
             
         // Get the handle
         WindowInteropHelper windowInterop = new WindowInteropHelper( this );
         // WindowInteropHelper yields a zero handle until the window's HWND exists, which is why
         // the handle is read here and not in the constructor.
         _mainWindow = windowInterop.Handle;
      }

      // Used to handle main ribbon tab changes
      private void mainRibbonBar_SelectedTabChanged( object sender, Telerik.Windows.RadRoutedEventArgs e )
      {
         if( mainRibbonBar.SelectedTab != null )
         {
            // We get the context from the header of the selected tab.
            string tabName = mainRibbonBar.SelectedTab.Header.ToString().Replace( " ", String.Empty );

            // Spaces in the header are stripped before parsing, so "Test Lists" becomes TestLists;
            // a header that matches no enum name makes Enum.Parse throw.
            UIWindowsContext wantedCustomTab =
               (UIWindowsContext) Enum.Parse( typeof( UIWindowsContext ), tabName );

            // SwitchUIContext clears the flag on exit, so its value is saved here and restored
            // after redirecting.
            bool previousContext = _disableTabChangedNotification;
            // Without a project only Help is reachable; any other tab sends the user back to
            // Welcome, unless Welcome is already shown.
            if( _host.SelectedProject == null )
            {
               if( wantedCustomTab == UIWindowsContext.Help )
               {
                  SwitchUIContext( UIWindowsContext.Help );
               }
               else if( _activeView != UIWindowsContext.Welcome )
               {
                  SwitchUIContext( UIWindowsContext.Welcome );
               }

               _disableTabChangedNotification = previousContext;
               return;
            }

            // With a project selected, a tab change switches the view only while notifications are
            // enabled.
            if( ( _disableTabChangedNotification == false ) )
            {
               SwitchUIContext( wantedCustomTab );
            }
         }
      }

      private void RadRibbonButton_Click( object sender, RoutedEventArgs e )
      {
         // The mouse is captured while the project opens and released after OpenProject returns;
         // the button's Tag string is passed as the project to open.
         CaptureMouse();
         RadRibbonButton rb = sender as RadRibbonButton;
         if (null != rb)
         {
             _host.OpenProject(rb.Tag.ToString(), null, false);
         }
         ReleaseMouseCapture();
      }

      #region Menu Button
      internal ObservableCollection<string> RecentProjects
      {
         get
         {
            return _host.RecentProjects;
         }
      }
      #endregion

      private void CommandBinding_Executed( object sender, ExecutedRoutedEventArgs e )
      {
         // All custom operations routed to here, determine where to send the
         // execution

         if( ( e.Command is RibbonUICommand ) && ( _host != null ) )
         {
            RibbonUICommand c = e.Command as RibbonUICommand;

            // Commands of the special any UI context work in the current UI context.
            // Project and Help commands always run, all other commands only
            // run while their own UI context is the active one.

            UIWindowsContext workingCtx = c.View;
            // Example: a command with View Active, clicked while Results is shown, runs as a
            // Results command.
            if( workingCtx == UIWindowsContext.Active )
            {
               // Use the current active context
               workingCtx = _activeView;
            }

            // Example: a Record command clicked while Project is shown is dropped here, while
            // Project and Help commands pass in any context.
            if( ( workingCtx != UIWindowsContext.Project ) &&
                ( workingCtx != UIWindowsContext.Help ) &&
                ( workingCtx != _activeView ) )
            {
               return;
            }

            switch( workingCtx )
            {
               case UIWindowsContext.Project:
                  // Auto-load dependent views: TestList/Results
                  if( c == RibbonCommands.ProjectViewDashboard )
                  {
                     // The dashboard command loads test lists and run results before the project
                     // view handles it.
                     _testListsView.EnsureTestListsLoaded();
                     _resultsView.EnsureRunResultsLoaded();
                  }

                  _projectView.HandleCommand( c, null );
                  break;

               case UIWindowsContext.Help:
                  _helpView.HandleCommand( c, null );
                  break;

               case UIWindowsContext.Record:
                  // Our record view is a wrapper, send command directly to the active
                  // package
                  _host.Orchestrator.ActivePackage.HandleCommand( sender, e );
                  break;

               case UIWindowsContext.Results:
                  // 009's results view reads the event's arguments (E-mail's attachment type is its
                  // parameter; CanExecute sets e.CanExecute).
                  _resultsView.HandleCommand( c, e );
                  break;

               case UIWindowsContext.TestLists:
                  _testListsView.HandleCommand( c, null );
                  break;

               case UIWindowsContext.Welcome:
                  _welcomeView.HandleCommand( c, null );
                  break;

               case UIWindowsContext.Reports:
                  _reportsView.HandleCommand( c, null );
                  break;
            }
         }
      }

      //=============================================================================
      // Commanding
      //=============================================================================	
      // Command
      private void CommandBinding_CanExecute(
         object sender, CanExecuteRoutedEventArgs e )
      {
         // Commands that are not ribbon commands, or that arrive before the host exists, are
         // always enabled.
         if( ( e.Command is RibbonUICommand ) && ( _host != null ) )
         {
            RibbonUICommand c = e.Command as RibbonUICommand;

            UIWindowsContext workingCtx = c.View;
            switch( workingCtx )
            {
               // Record commands with a fixed context leave e.CanExecute unchanged here.
               case UIWindowsContext.Record:
                  break;

               case UIWindowsContext.Project:
                  e.CanExecute = _projectView.CanExecute( c );
                  break;

               case UIWindowsContext.Results:
                  e.CanExecute = _resultsView.CanExecute( c, e );
                  break;

               case UIWindowsContext.TestLists:
                  e.CanExecute = _testListsView.CanExecute( c );
                  break;

               case UIWindowsContext.Help:
                  e.CanExecute = _helpView.CanExecute( c );
                  break;

               case UIWindowsContext.Welcome:
                  e.CanExecute = _welcomeView.CanExecute( c );
                  break;

               case UIWindowsContext.Reports:
                  e.CanExecute = _reportsView.CanExecute( c );
                  break;

               case UIWindowsContext.Active:

                  // Use the active context always!
                  switch( _activeView )
                  {
                     case UIWindowsContext.Help:
                        e.CanExecute = _helpView.CanExecute( c );
                        break;

                     case UIWindowsContext.Project:
                        e.CanExecute = _projectView.CanExecute( c );
                        break;

                     case UIWindowsContext.Record:
                        // The package receives the routed sender and arguments instead of
                        // returning a value.
                        _host.Orchestrator.ActivePackage.CanExecute( sender, e );
                        break;

                     case UIWindowsContext.Results:
                        e.CanExecute = _resultsView.CanExecute( c, e );
                        break;

                     case UIWindowsContext.TestLists:
                        e.CanExecute = _testListsView.CanExecute( c );
                        break;

                     case UIWindowsContext.Welcome:
                        e.CanExecute = _welcomeView.CanExecute( c );
                        break;
                  }
                  break;
            }
         }
         else
         {
            e.CanExecute = true;
         }
      }
      #region Exit Command
      private void ExitCommand_Executed( object sender, ExecutedRoutedEventArgs e )
      {
         // Close raises Closing, where the host can still cancel the exit.
         Close();
      }
      #endregion
      void _host_ProjectClosed( object sender, ProjectClosedEventArg e )
      {
         // Clearing the title, returning to Welcome and then setting the flag puts the window back
         // in its startup state.
         mainRibbonBar.ApplicationName = string.Empty;
         SwitchUIContext( UIWindowsContext.Welcome );
         _disableTabChangedNotification = true;
      }
      
      void _host_ProjectSelected( object sender, ProjectEventArgs e )
      {
         mainRibbonBar.ApplicationName = e.Project.Name;
         // Only Welcome and Help give way to the Project view on selection; any other view stays
         // as it is.
         if (_activeView == UIWindowsContext.Welcome || _activeView == UIWindowsContext.Help)
         {
            _disableTabChangedNotification = false;
            SwitchUIContext(UIWindowsContext.Project);
         }
         // Quick start shows once per created project, and is skipped when there is an active test
         // and the active package is in its record-a-test command.
         if( _isNew == true )
         {
            if( ( _host.Orchestrator.ActiveTest == null ) || 
                ( _host.Orchestrator.ActivePackage.InRecordATestCommand == false ) )
            {
               ShowQuickStart();
            }
         }
         // Reset on every selection, so selecting an existing project later does not show quick
         // start.
         _isNew = false;
      }

      void _host_ProjectRenamed( object sender, RenameEventArg e )
      {
         // The name is read from the selected project rather than from the event arguments.
         mainRibbonBar.ApplicationName = _host.SelectedProject.Name;
      }

      void LmCheck()
      {
         try
         {
            // A failed validation shuts down with the manager's error message when it has one, and
            // without a message otherwise.
            LicenseManager lm = new LicenseManager();
            lm.SetPrdCode("TESTSTUDIO");
            lm.SetParentWindow<Window>(this);
            if (!lm.ValidateLicense())
            {
               if (!string.IsNullOrEmpty(lm.ErrorMessage))
               {
                  lm.ShutDownQAEdition(lm.ErrorMessage);
               }
               else
               {
                  lm.ShutDownQAEdition();
               }
            }
         }
         catch (LicenseException lex)
         {
            // Any exception during the check is logged and also ends in ShutDownQAEdition, through
            // a new manager, since the first one may never have been created.
            LicenseManager lm = new LicenseManager();
            lm.WriteLine("WINDOW LIC EXC", lex.GetType() + " " + lex.Message + " " + lex.StackTrace);
            lm.SetParentWindow<Window>(this);
            lm.ShutDownQAEdition(lex.Message);
         }
         catch (Exception ex)
         {
            LicenseManager lm = new LicenseManager();
            lm.WriteLine("WINDOW EXC", ex.GetType() + " " + ex.Message + " " + ex.StackTrace);
            lm.SetParentWindow<Window>(this);
            lm.ShutDownQAEdition(ex.Message + ex.StackTrace);
         }
      }

      internal RadRibbonTab BlankRecordTab { get { return this.rbBlankRecordTab; } }
      protected override AutomationPeer OnCreateAutomationPeer()
      {
         // UI automation gets the peer that reports no children.
         return new _FakeWindowsPeer( this );
      }

      private void mainRibbonBar_HelpRequested( object sender, Telerik.Windows.RadRoutedEventArgs e )
      {
         // The ribbon's help button opens the online user guide through the shell.
         System.Diagnostics.Process.Start( "http://docs.example/automated-testing/support/documentation/user-guide/overview.aspx" );
      }

        
   }
}
