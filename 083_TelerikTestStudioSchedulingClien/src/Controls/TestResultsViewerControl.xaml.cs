/*
 * Shows a summary of the latest test result. It listens to
 * IEController.Controller.PropertyChanged, and when TestRunResults changes it reads the results on
 * the UI thread and fills the name, time and step-count fields. It keeps the result message for
 * the log link, which opens it in a modal text viewer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using ArtOfTest.WebAii.Design;
using System.ComponentModel;
using System.Windows.Threading;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.UI;
using System.Diagnostics;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Scheduling.ClientMachine.Controls
{
    /// <summary>
    /// Interaction logic for TestResultsViewerControl.xaml
    /// </summary>
    public partial class TestResultsViewerControl : UserControl
    {
        #region Private Members
        /// <summary>
        /// Holds the message of the last displayed result; the log link shows it, or a placeholder
        /// when it is empty.
        /// </summary>
        private string message;
        #endregion

        #region Constructors
        public TestResultsViewerControl()
        {
            InitializeComponent();
            IEController.Controller.PropertyChanged += new PropertyChangedEventHandler(Controller_PropertyChanged);
        }

        #endregion

        #region Events

        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "TestRunResults")
                {
                    // Invoke runs the update on the UI thread and blocks the raising thread until
                    // it finishes.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(UpdateTestInfos));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TestResultsViewerControl Controller_PropertyChanged exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        private void UpdateTestInfos()
        {
            try
            {
                ExecutionReturnValues returns = IEController.Controller.TestRunResults;
                // With no results the previous values stay on screen.
                if (returns == null)
                {
                    return;
                }
                testNameTB.Text = returns.TestResult.TestName;
                startTimeTB.Text = returns.TestResult.StartTime.ToString();
                endTimeTB.Text = returns.TestResult.EndTime.ToString();
                allStepsCountTB.Text = returns.TestResult.AllTestStepCount.ToString();
                passedStepsCountTB.Text = returns.TestResult.TotalPassedSteps.ToString();
                // Failed steps are derived rather than read. For example, 10 step results with 2
                // not run and 7 passed show 1 failed.
                failedStepsCountTB.Text = (returns.TestResult.StepResults.Count - returns.TestResult.TotalNumberOfNotRunSteps - returns.TestResult.TotalPassedSteps).ToString();
                notRunStepsCountTB.Text = returns.TestResult.TotalNumberOfNotRunSteps.ToString();
                message = returns.TestResult.Message;
                // The log link becomes usable only after the first results arrive.
                viewLogLink.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TestResultsViewerControl UpdateTestInfos exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        #endregion

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Marking the event handled stops the hyperlink's own navigation; the log opens in a
            // window instead.
            e.Handled = true;
            if (string.IsNullOrEmpty(message))
            {
                // The placeholder is stored in message, so it stays until the next results replace
                // it.
                message = "No Result Available!";
            }
            Window owner = this.ParentOfType<Window>();
            TextViewer2 view = new TextViewer2(message, "Test Result Log", false);
            // Opens a 400 by 400 modal viewer owned by the nearest ancestor Window.
            ModalWindow.Show(view, owner, 400, 400, false, null);
        }
    }
}
