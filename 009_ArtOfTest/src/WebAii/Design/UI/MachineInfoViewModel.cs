using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A test machine in the remote run dialog: its network name, the browsers installed on it and whether the user
    /// chose it (written from RemoteExecutionView).
    /// </summary>
    public class MachineInfoViewModel : ViewModelBase
    {
        private bool isSelected;

        public MachineInfoViewModel(string name, IEnumerable<BrowserInformation> installedBrowsers)
        {
            this.Name = name;
            this.InstalledBrowsers = installedBrowsers ?? new BrowserInformation[0];
        }

        public string Name { get; private set; }

        public IEnumerable<BrowserInformation> InstalledBrowsers { get; private set; }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
    }
}
