/*
 * The start page of the standalone host shows recent projects, installed packages and a version
 * label. Its buttons become host actions: opening a recent project, creating or opening a project
 * through the Project context view, managing the license and quick-recording a test. Initialize
 * must run before any click handler, because the handlers use the stored host. RegisterPackage
 * must run before the record button is used, because it builds the selector that button shows.
 * Routed commands are accepted but do nothing, and only commands that target the capture window
 * are reported as not executable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using MessageBox = System.Windows.MessageBox;
using Telerik.TestStudio;
using Telerik.Licensing.Controls;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : UserControl, IStandaloneView, ICommandHandler
    {
        #region Fields

        /// <summary>
        /// Set by Initialize and dereferenced by every host-based click handler.
        /// </summary>
        private StandaloneHost _host;
        /// <summary>
        /// Null until RegisterPackage creates it.
        /// </summary>
        private QuickRecordSelector _selector;

        #endregion

        #region C'Tor
        public WelcomeView()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        public void Initialize(StandaloneHost host)
        {
            _host = host;
            recentProjects.ItemsSource = host.RecentProjects;
            // The version text is a fixed literal passed through the format string.
            ProductVersionLabel.Text = string.Format("Version {0}", "2011.1.502.0");
        }

        /// <summary>
        /// The current command handler contract (ICommandHandler): routed to the older form below, with the
        /// command's source as its argument.
        /// </summary>
        public void HandleCommand(System.Windows.Input.RoutedCommand command, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // When the event args are null, null is passed as the command argument instead of an
            // exception being thrown.
            HandleCommand((System.Windows.Input.ICommand)command, e == null ? null : e.OriginalSource);
        }

        public bool CanExecute(System.Windows.Input.RoutedCommand command, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            return CanExecute((System.Windows.Input.ICommand)command);
        }

        public void HandleCommand(System.Windows.Input.ICommand command, object commandArgs)
        {
            return;
        }

        public bool CanExecute(ICommand command)
        {
            RibbonUICommand cmd = command as RibbonUICommand;
            // Only ribbon commands whose view is the capture window are refused. Any other
            // command, including a non-ribbon or null one, gives true.
            if (cmd != null && cmd.View == UIWindowsContext.CaptureWindow)
            {
                return false;
            }
            return true;
        } 

        #region Callbacks

        private void RadRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's Tag supplies the value passed to OpenProject, so a button
            // without a Tag throws here.
            _host.OpenProject((sender as RadButton).Tag.ToString(), null, false);
        }

        private void CreatNewProject_Click(object sender, RoutedEventArgs e)
        {
            // Creation is delegated to the Project context view, so it follows that view's own
            // command handling.
            _host.UIInteraction.GetContextView(UIWindowsContext.Project).HandleCommand(
                RibbonCommands.ProjectNewProject, null);
        }

        private void OpenNewProject_Click(object sender, RoutedEventArgs e)
        {
            _host.UIInteraction.GetContextView(UIWindowsContext.Project).HandleCommand(
               RibbonCommands.ProjectOpenProject, null);
        }

        private void ManageLicense_Click(object sender, RoutedEventArgs e)
        {
            ModalWindow.Show(new LicenseManager());
        }
        #endregion

        void RecordNewTest_Click(object sender, RoutedEventArgs e)
        {
            ModalWindow.Show(_selector);
        }

        internal void RegisterPackage(IList<ITestStudioPkg> pkgs)
        {
            // Each call replaces any earlier selector, and the same package list feeds both the
            // selector and the displayed list.
            _selector = new QuickRecordSelector();
            _selector.Load(pkgs);
            InstalledPackagesList.ItemsSource = pkgs;
        }
        #endregion
    }
}
