using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Interaction logic for ExecutionStatus.xaml
    /// </summary>
    public partial class ExecutionStatus : UserControl, IDisposable
    {

        #region Fields
        /// <summary>
        /// The list of execution servers; it polls status while visible and swaps to a server's
        /// detail on a double-click or row button.
        /// </summary>
        private readonly ExecutionStatusViewModel viewModel;
        private ExecutionManagerModal parent;
        private Window parentWindow;
        #endregion

        public event SwitchChildViewEventHandler SwitchChildView;

        #region Constructors
        public ExecutionStatus()
        {
            viewModel = new ExecutionStatusViewModel();
            this.DataContext = viewModel;
            InitializeComponent();

            this.Loaded += this.ExecutionStatus_Loaded;
            this.droneStatusesGrid.MouseDoubleClick += new MouseButtonEventHandler(this.droneStatusesGrid_MouseDoubleClick);
            this.SwitchChildView += this.ExecutionStatus_SwitchChildView;
        }
        #endregion

        #region Loaded Handler
        /// <summary>
        /// StoreParentReference must run before any SwitchChildView, since
        /// ExecutionStatus_SwitchChildView calls parent directly.
        /// </summary>
        public void ExecutionStatus_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.ExecutionStatus_Loaded;

            // Take advantage of the control being loaded for the first time at this point 
            // so that we know it's in the latest layout. Once that happens we can snag the 
            // parent and not have to worry about future instances where that's not the same.
            StoreParentReference();

            parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.Closed += this.ParentWindow_Closed;
            }
        }

        private void ParentWindow_Closed(object sender, EventArgs e)
        {
            this.Dispose();
        }
        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            if (parentWindow != null)
            {
                parentWindow.Closed -= this.ParentWindow_Closed;
            }

            viewModel?.Dispose();
        }
        #endregion

        #region switchchildview and griddoubleclick
        public void ExecutionStatus_SwitchChildView(object sender, UserControl control)
        {
            // parent is null until Loaded has run, and also when the nearest UserControl ancestor
            // is not ExecutionManagerModal.
            parent.SwapCurrentView(control);
        }

        public void droneStatusesGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ChangeToDetailView(e.OriginalSource as FrameworkElement);
        }
        #endregion

        public void StartPolling()
        {
            viewModel?.StartPolling();
        }

        /// <summary>
        /// Walk up the chain of parents to find the ExecutionManagerModal
        /// with the current approach we don't know exactly where this widget
        /// will be at design time (which branch of logical tree it resides on)
        /// </summary>
        private void StoreParentReference()
        {
            DependencyObject depObj = this.Parent;
            // Loops until some UserControl ancestor is found; if none exists, GetParent returns
            // null and the loop never ends.
            while (!(depObj is UserControl))
            {
                depObj = LogicalTreeHelper.GetParent(depObj);
            }
            parent = depObj as ExecutionManagerModal;
        }


        /// <summary>
        /// Used for the button assigned once we're off the hover state
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            ChangeToDetailView(e.OriginalSource as FrameworkElement);
        }

        private void ChangeToDetailView(FrameworkElement originalSender)
        {
            // Works for clicks anywhere inside a row; clicks on headers or empty space find no row
            // and are ignored.
            GridViewRow row = originalSender?.ParentOfType<GridViewRow>();

            if (row != null)
            {
                DroneStatusViewModel item = (DroneStatusViewModel) row.DataContext;
                // pass the item to call new modal window
                viewModel.StopPolling();
                SwitchChildView?.Invoke(this, new ExecutionServerDetail(item));
            }
        }

        private void ViewExecutionStatusHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the link in the default browser; failures are only logged.
                Process.Start(@"http://docs.vendor.example/teststudio/features/scheduling-test-runs/view-execution-status");
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }
    }
}
