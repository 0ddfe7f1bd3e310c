using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// The scheduling wizard's machines step (declared in no file of the first commit; written from the wizard's
    /// calls): the scheduling server's available machines, those chosen before (or named by the job) ticked; Next
    /// hands the job and the ticked machines to the wizard, Back goes to the start time.
    /// </summary>
    public partial class ScheduleRunMachinesControl : ModalDialogContentBase
    {
        private ScheduleTestListWizard _wizard;
        private Job _job;

        public ScheduleRunMachinesControl()
        {
            InitializeComponent();
        }

        internal void Initialize(ScheduleTestListWizard parent, Job job, IEnumerable<Machine> selectedMachines)
        {
            _wizard = parent;
            _job = job;

            List<Machine> machines = LoadAvailableMachines();
            machinesBox.ItemsSource = machines;
            IEnumerable<string> chosen = selectedMachines != null
                ? selectedMachines.Select(m => m.NetworkName)
                : (job.MachinesToUse ?? new List<string>());
            foreach (Machine machine in machines.Where(m => chosen.Any(name => string.Equals(name, m.NetworkName, StringComparison.OrdinalIgnoreCase))))
            {
                machinesBox.SelectedItems.Add(machine);
            }

            statusText.Text = machines.Count == 0 ? "No machine is available on the scheduling server." : string.Empty;
        }

        /// <summary>
        /// The machines the scheduling server has available (none when it can't be reached).
        /// </summary>
        private static List<Machine> LoadAvailableMachines()
        {
            try
            {
                IDictionary<string, DroneStatus> drones = Task.Run(async () => await Communicator.SchedulingServer.GetAvailableDronesAsync()).Result;
                return (drones ?? new Dictionary<string, DroneStatus>())
                    .Select(d => new Machine
                    {
                        NetworkName = d.Key,
                        OperatingSystem = d.Value?.OperatingSystem,
                        ServiceUri = d.Value?.HostAddress?.ToString()
                    })
                    .OrderBy(m => m.NetworkName)
                    .ToList();
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.WriteException(ex, "Unable to read the scheduling server's machines");
                return new List<Machine>();
            }
        }

        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt == DialogResult.Yes && machinesBox.SelectedItems.Count == 0)
            {
                MessageBoxes.ShowWarningDialog("Please select at least one machine.", MessageBoxButtons.OK);
                return true;
            }

            return false;
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (prompt == DialogResult.Yes)
            {
                _wizard.Next(this, _job, machinesBox.SelectedItems.Cast<Machine>().ToList());
            }
            else if (prompt == DialogResult.No)
            {
                _wizard.Back(this);
            }
        }

        public override string Title
        {
            get { return _wizard.DialogTitle; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.No, DialogResult.Yes };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            switch (button)
            {
                case DialogResult.Yes:
                    return "Next >>";
                case DialogResult.No:
                    return "<< Back";
            }
            return string.Empty;
        }
    }
}
