/*
 * A dialog for choosing machines from the view model and sending a test list run to them remotely.
 * The constructor binds the model, gives it this view's dispatcher, loads the machines and sets
 * the test list name. The run button checks each selected machine for the browsers the list's
 * settings require, asks for confirmation when any are missing, and records usage metrics. It then
 * copies the chosen machines into the model's executing list and awaits SendRun. After a
 * successful send, a countdown closes the dialog and switches the host to the results view; Escape
 * or the close button closes it sooner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Analytics;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using ArtOfTest.WebAii.Design.UI.TestLists;
using Telerik.Windows.Controls;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.UI
{
  /// <summary>
  /// Interaction logic for RemoteExecutionView.xaml
  /// </summary>
  public partial class RemoteExecutionView : ModalDialogContentBase
  {
      #region Instance Fields
    private readonly RemoteExecutionViewModel model;
    private DispatcherTimer switchToResultsViewTimer;
      #endregion

    /// <summary>
    /// The `as` cast gives null when the current UI project is not a StandaloneHost.
    /// </summary>
    internal StandaloneHost Host
    {
            get { return (Orchestrator.Current.UIProject as StandaloneHost); }
    }

      #region Constructors and Destructors
    public RemoteExecutionView(string testList, RemoteExecutionViewModel viewModel)
    {
        this.InitializeComponent();

        this.model = viewModel;
        this.DataContext = this.model;
        // The dispatcher is handed over before LoadMachines is called.
        this.model.Dispatcher = this.Dispatcher;

        this.model.LoadMachines();
          this.model.TestList = testList;

            
        this.PreviewKeyDown +=
            (s, a) =>
                {
                    if (a.Key == Key.Escape)
                    {
                        this.Close();
                    }
                };
    }
      #endregion

      #region Public Properties
    public override string Title
    {
        get
        {
            return "Run Test List Remotely";
        }
    }

      #endregion

    public override bool CanResize
    {
      get { return false; }
    }

    public override System.Windows.Forms.DialogResult[] GetButtons()
    {
      // No standard dialog buttons are returned.
      return new System.Windows.Forms.DialogResult[] { };
    }

    /// <summary>
    /// Yes is labelled "Run"; every other button is labelled "Close".
    /// </summary>
    public override string OverrideButtonText (System.Windows.Forms.DialogResult button)
    {
      if (button == System.Windows.Forms.DialogResult.Yes)
        return "Run";

      return "Close";
    }

    /// <summary>
    /// If the user declines a machine, the handler deselects it and sets the interrupt flag. The
    /// whole run is then abandoned at the check below, instead of running on the remaining
    /// machines.
    /// </summary>
    private async void runButton_Click(object sender, RoutedEventArgs e)
    {
      var isDistributed = this.model.IsDistributed;
      var shoudlInterruptRun = false;
      var machinesToExec = new List<MachineInfoViewModel>();
      var browserTypes = Utils.GetExecutionBrowsersFromTestlistSettings(this.model.List.Settings);
      foreach (var machine in this.model.Machines)
      {
        if (machine.IsSelected)
        {
          if (!Utils.AreRequiredBrowsersInstalledOnMachine(machine.InstalledBrowsers, browserTypes))
          {
            var message = string.Format("TestList '{0}' is setup to run over browsers that machine '{1}' doesn't seem to have installed. Run anyway?", this.model.TestList, machine.Name);
            var addThisMachineToExecution = true;
            RadWindow.Confirm(new DialogParameters
            {
              Content = message,
              Owner = this,
              Closed = (sender1, args) =>
                             {
                               if (args.DialogResult == false)
                                 {
                                    addThisMachineToExecution = false;
                                    machine.IsSelected = false;
                                    shoudlInterruptRun = true;
                                 }
                             }
            });

            if (!addThisMachineToExecution)
              continue;
          }

          machinesToExec.Add(machine);
        }
      }

      // Nothing is sent when no machine is selected or any browser warning was declined.
      if (machinesToExec.Count == 0 || shoudlInterruptRun)
            return;

        // Track data
        int numberOfMachines = machinesToExec.Count;
        AnalyticsManager.Instance.TrackEvent("Execution", "TestListRemote", "MachineCount", numberOfMachines);

        // For example, a distributed run on 3 machines records "DistributedMultipleMachines", and
        // a non-distributed run on 1 machine records "Non-DistributedSingleMachine".
        MetricsMap.SetFeatureUseOption("TestListRunRemote",
            (isDistributed ? "Distributed" : "Non-Distributed") + (numberOfMachines > 1 ? "MultipleMachines" : "SingleMachine"));
        MetricsMap.SetFeatureValue("TestListRunRemote", numberOfMachines);

        // Set up UI.
        this.runButton.IsEnabled = false;
        
        // Clear first.
        this.model.ExecutingMachines.Clear();


        // The list is cleared first so that machines from an earlier attempt are not sent again.
        this.model.ExecutingMachines.AddRange(machinesToExec);


        // The run button stays disabled while SendRun is awaited, and it is re-enabled only on
        // failure so the user can retry.
        if (await this.model.SendRun())
      {
        this.executingView.Visibility = System.Windows.Visibility.Visible;
          this.InitiateCountDown();
          AnalyticsTracking.TrackRemoteLists(this.model.List);
      }
      else
      {
        this.runButton.IsEnabled = true;
      }
    }

        /// <summary>
        /// The lambda captures closeTime and decrements it each second, so the text shows 29, 28, …
        /// and the dialog closes on the 30th tick.
        /// </summary>
        private void InitiateCountDown()
        {
            
            int closeTime = 30;
                        
            switchToResultsViewTimer = new DispatcherTimer();
            switchToResultsViewTimer.Tick += (s,a)=>
                {
                    closeTime--;
                    this.closeTimerTextBlock.Text = closeTime.ToString();
                    if(closeTime == 0)
                    {
                    this.Close();
                    }
                };
            switchToResultsViewTimer.Interval = new TimeSpan(0,0,1);
            switchToResultsViewTimer.Start();
        }
        /// <summary>
        /// The timer only exists once a run has been sent. So only then does closing stop it, reset
        /// the results flag and switch to the Results context; closing before a run just closes the
        /// window.
        /// </summary>
        private void Close()
        {
            Window parent = this.ParentOfType<Window>();
            if (parent != null)
            {
                parent.Close();
            }

            if (switchToResultsViewTimer != null)
            {
                switchToResultsViewTimer.Stop();
                Host.AreResultsInitialized = false;
                Host.UIInteraction.SwitchUIContext(UIWindowsContext.Results); // Automatically switch to results UI, since we start playing.
            }
        }

    private void closeButton_Click(object sender, RoutedEventArgs e)
    {
            this.Close();
    }

    /// <summary>
    /// Each machine's IsSelected is overwritten to match the grid's current selection, which is
    /// what the run button later reads.
    /// </summary>
    private void RadGridViewMachines_SelectionChanged(object sender, SelectionChangeEventArgs e)
    {
      var grid = sender as RadGridView;
      this.model.Machines.ToList().ForEach(x => x.IsSelected = grid.SelectedItems.Contains(x));
    } // End method RadGridViewMachines_SelectionChanged


  }
}
