/*
 * Hosts the detail view for one execution server, bound to a new ExecutionServerDetailViewModel
 * built from the given DroneStatusViewModel. On first load it finds its containing window and
 * subscribes to the window's Closed event, so closing the window disposes the view model and
 * removes that subscription. Dispose can also be called directly, as ExecutionManagerModal does to
 * the current child before swapping back to the status list.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Interaction logic for ExecutionServerDetail.xaml
    /// </summary>
    public partial class ExecutionServerDetail : UserControl, IDisposable
    {
        #region Fields

        private Window parentWindow;
        private readonly ExecutionServerDetailViewModel viewModel;
        #endregion

        #region Constructors
        public ExecutionServerDetail(DroneStatusViewModel droneStatus)
        {
            viewModel = new ExecutionServerDetailViewModel(droneStatus);
            // The DataContext is assigned before InitializeComponent, so bindings created from the
            // XAML resolve against the view model from the start.
            this.DataContext = viewModel;
            InitializeComponent();
            this.Loaded += ExecutionServerDetail_Loaded;
        }
        #endregion

        #region Loaded Handler
        private void ExecutionServerDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching first makes this run only once, so a reload cannot add a second Closed
            // handler.
            this.Loaded -= this.ExecutionServerDetail_Loaded;

            parentWindow = Window.GetWindow(this);
            // GetWindow returns null when the control is not inside a Window; in that case closing
            // does not trigger Dispose.
            if (parentWindow != null)
            {
                parentWindow.Closed += this.ParentWindow_Closed;
            }
        }

        private void ParentWindow_Closed(object sender, EventArgs e)
        {
            Dispose();
        }

        #endregion

        #region Idisposableinterface
        public void Dispose()
        {
            if (parentWindow != null)
            {
                parentWindow.Closed -= this.ParentWindow_Closed;
            }

            // Dispose can run twice, once directly and again on window close, and each run calls
            // the view model's Dispose.
            viewModel?.Dispose();
        }
        #endregion
    }
}
