/*
 * Shows which test is running. When TestRunArgs changes on IEController.Controller, it copies the
 * project, test name, default browser, data-driven flag and base URL into text blocks on the UI
 * thread. When TestRunResults changes, it puts the placeholder texts back. Because it reacts to
 * the same two properties as the busy flag in MachineInformationControl, both panels switch
 * together.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using System.Diagnostics;

namespace Telerik.TestStudio.Scheduling.ClientMachine.Controls
{
    /// <summary>
    /// Interaction logic for TestRunViewerControl.xaml
    /// </summary>
    public partial class TestRunViewerControl : UserControl
    {
        #region Private Members

        #endregion

        #region Constructors

        public TestRunViewerControl()
        {
            InitializeComponent();
            // Placeholders are set before subscribing, so the panel has text before any run
            // starts.
            SetDefaultState();
            IEController.Controller.PropertyChanged += new PropertyChangedEventHandler(Controller_PropertyChanged);
        }


        #endregion

        #region Events

        void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "TestRunArgs")
                {
                    // Invoke marshals the update to the UI thread and waits for it.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(UpDateInfos));
                }
                if (e.PropertyName == "TestRunResults")
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(SetDefaultState));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TestRunViewerControl Controller_PropertyChanged exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        private void UpDateInfos()
        {
            try
            {
                RunTestArgs args = IEController.Controller.TestRunArgs;
                // Null arguments leave the current text in place.
                if (args == null)
                {
                    return;
                }
                projectNameTB.Text = args.TestCommand.Test.ProjectName;
                testNameTB.Text = args.TestCommand.Test.Name;
                // Only the default browser from the web settings is shown, as its enum name.
                browsersTB.Text = args.TestCommand.Settings.Web.DefaultBrowser.ToString();
                dataDrivenTB.Text = args.TestCommand.Test.IsDataDriven.ToString();
                baseUrlTB.Text = args.TestCommand.Settings.Web.BaseUrl;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TestRunViewerControl Controller_PropertyChanged exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Also runs after every TestRunResults change, so finished runs clear the panel.
        /// </summary>
        private void SetDefaultState()
        {
            try
            {
                projectNameTB.Text = "No Project loaded!";
                testNameTB.Text = "No Test loaded!";
                browsersTB.Text = "No Browser opened!";
                dataDrivenTB.Text = "No Test loaded!";
                baseUrlTB.Text = "No Test loaded!";
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TestRunViewerControl SetDefaultState exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        #endregion
    }
}
