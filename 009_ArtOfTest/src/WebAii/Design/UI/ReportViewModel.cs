using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The model of a report of test list runs (declared in no file of the first commit; written from its callers: the
    /// report viewers are initialized with it, and the test list runs view model rebuilds its tree when ResultItems
    /// changes): the runs the report is about, each a light result's parameters (its name, start, outcome and counts,
    /// and its tests' entries).
    /// </summary>
    public class ReportViewModel : ViewModelBase
    {
        private ObservableCollection<LightResultParams> resultItems = new ObservableCollection<LightResultParams>();

        /// <summary>
        /// The runs reported; setting them raises the change that the runs view model rebuilds on.
        /// </summary>
        internal ObservableCollection<LightResultParams> ResultItems
        {
            get { return resultItems; }
            set
            {
                resultItems = value ?? new ObservableCollection<LightResultParams>();
                OnPropertyChanged("ResultItems");
            }
        }
    }
}
