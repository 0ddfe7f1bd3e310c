using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A row of the bug tracking dialog: a loaded tracker and whether failures are submitted to it (written from
    /// BugTrackingMain and its page).
    /// </summary>
    public class BugTrackerViewModel : ViewModelBase
    {
        private bool isActive;

        public BugTrackerViewModel(IBugTracker provider, bool isActive)
        {
            this.Provider = provider;
            this.isActive = isActive;
        }

        public IBugTracker Provider { get; private set; }

        public string Name
        {
            get { return this.Provider.Name; }
        }

        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                if (this.isActive != value)
                {
                    this.isActive = value;
                    this.OnPropertyChanged("IsActive");
                }
            }
        }
    }
}
