/*
 * Shows help inside an embedded browser, driven by ribbon commands. Four commands open fixed help
 * pages, first swapping the guide text for the browser. Back, forward and refresh act on the
 * browser's own history. Two more open modal windows: one for the application log, one for license
 * management. Navigation events report progress to the StandaloneHost given to Initialize and ask
 * WPF to re-query commands, so CanExecute can re-check back and forward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio;
using ArtOfTest.WebAii.Design.UI;
using Telerik.Licensing.Controls;

namespace Telerik.TestStudio
{
    public partial class HelpView : UserControl, IStandaloneView, ICommandHandler
    {
        /// <summary>
        /// One fixed page per navigation command; DOCS is public, while the other three are used
        /// only inside this class.
        /// </summary>
        private const string HOWTO_VIDEOS_PERMLINK = "http://tv.vendor.example/products/automated-testing-tools";
        private const string SUBMIT_TICKET_PERMLINK = "http://www.vendor.example/automated-testing-tools/account/support-tickets.aspx";
        private const string FORUMS_PERMLINK = "http://www.vendor.example/automated-testing-tools/community/forums.aspx";
        public const string DOCS = @"http://www.vendor.example/automated-testing-tools/support/documentation/user-guide/overview.aspx";

        #region Members

        /// <summary>
        /// Null until Initialize runs. CanExecute checks for that, but both navigation handlers use
        /// it directly, so a host must be set before any page loads.
        /// </summary>
        private StandaloneHost _host = null;
        private Output _output = null;

        #endregion Members

        #region Constructor
        public HelpView()
        {
            InitializeComponent();

            // Wired once in the constructor so that every navigation, including back, forward and
            // refresh, updates the host status.
            helpBrowser.Navigating += new NavigatingCancelEventHandler(helpBrowser_Navigating);
            helpBrowser.Navigated += new NavigatedEventHandler(helpBrowser_Navigated);

            // Created once and reused for each log window, so its trace listener collects output
            // from the moment this view is built.
            _output = new Output();
        }

        #endregion Constructor

        #region Methods
        #region Public


        #region IStandaloneView Members

        public void Initialize(StandaloneHost host)
        {
            _host = host;
        }
        #endregion

        #region ICommandHandler Members

        /// <summary>
        /// The current command handler contract (ICommandHandler): routed to the older form below, with the
        /// command's source as its argument.
        /// </summary>
        public void HandleCommand(System.Windows.Input.RoutedCommand command, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // When e is null, null is passed as the argument instead of its source.
            HandleCommand((System.Windows.Input.ICommand)command, e == null ? null : e.OriginalSource);
        }

        /// <summary>
        /// The event args are not used; only the command decides the answer.
        /// </summary>
        public bool CanExecute(System.Windows.Input.RoutedCommand command, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            return CanExecute((System.Windows.Input.ICommand)command);
        }

        /// <summary>
        /// Commands are matched by reference against the ribbon commands. A command that matches
        /// none of them does nothing.
        /// </summary>
        public void HandleCommand(System.Windows.Input.ICommand command, object commandArgs)
        {
            if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpHowToVideos)
            {
                // Runs before Navigate so the first help page replaces the guide text.
                EnsureBrowserVisible();
                helpBrowser.Navigate(new Uri(HOWTO_VIDEOS_PERMLINK));
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpSupportTicket)
            {
                EnsureBrowserVisible();
                helpBrowser.Navigate(new Uri(SUBMIT_TICKET_PERMLINK));
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpForums)
            {
                EnsureBrowserVisible();
                helpBrowser.Navigate(new Uri(FORUMS_PERMLINK));
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpDocs)
            {
                EnsureBrowserVisible();
                helpBrowser.Navigate(new Uri(DOCS));
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpGoBack)
            {
                // Checked first so GoBack is called only when the browser has an earlier entry;
                // GoForward below follows the same rule.
                if (this.helpBrowser.CanGoBack)
                {
                    this.helpBrowser.GoBack();
                }
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpGoForward)
            {
                if (this.helpBrowser.CanGoForward)
                {
                    this.helpBrowser.GoForward();
                }
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpRefresh)
            {
                // Document is null until a page has loaded, so refresh does nothing before the
                // first navigation.
                if (this.helpBrowser.Document != null)
                {
                    this.helpBrowser.Refresh();
                }
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpEnableLogging)
            {
                // Copies all trace text gathered so far into the log view just before it is shown.
                _output.Flush();
                ArtOfTest.Common.Design.UI.ModalWindow.Show(_output,
                    500,
                    600,
                    null);
            }
            else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpManageLicense)
            {
                // A new license manager is built each time, unlike the log control, which is
                // shared.
                ArtOfTest.Common.Design.UI.ModalWindow.Show(new LicenseManager(), null);
            }
        }

        /// <summary>
        /// The switch happens only once: after the browser is visible, nothing in this class shows
        /// the guide text again.
        /// </summary>
        private void EnsureBrowserVisible()
        {
            if (helpBrowser.Visibility == Visibility.Collapsed)
            {
                helpBrowser.Visibility = Visibility.Visible;
                GuideText.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Before Initialize (_host null) every command reports true. After it, back and forward
        /// follow the browser's history, and all other commands stay enabled.
        /// </summary>
        public bool CanExecute(System.Windows.Input.ICommand command)
        {
            if (_host != null)
            {
                if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpGoForward)
                {
                    return this.helpBrowser.CanGoForward;
                }
                else if (command == ArtOfTest.Common.Design.UI.RibbonCommands.HelpGoBack)
                {
                    return this.helpBrowser.CanGoBack;
                }
            }

            return true;
        }

        #endregion

        #region Helpers
        private void helpBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            // InvalidateRequerySuggested makes WPF call CanExecute again, so the back and forward
            // buttons follow the history that this navigation just changed.
            _host.SetHostStatus("Ready", false);
            CommandManager.InvalidateRequerySuggested();
        }

        private void helpBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            _host.SetHostStatus("Navigating...", true);
        }

        #endregion

        #endregion

        #endregion Methods
    }
}
