using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.Filtering.Tests
{
    /// <summary>
    /// The state of the project explorer's tests filter (TestsFilterView): filtering is allowed once the project's
    /// tests are loaded, and cleared when the project closes.
    /// </summary>
    public class TestsFilterModel : ViewModelBase
    {
        private bool isFilteringAllowed;

        public bool IsFilteringAllowed
        {
            get { return isFilteringAllowed; }
            set
            {
                if (isFilteringAllowed != value)
                {
                    isFilteringAllowed = value;
                    OnPropertyChanged(() => IsFilteringAllowed);
                }
            }
        }

        /// <summary>
        /// The project closes: nothing is filtered until the next project's tests load.
        /// </summary>
        public void ClearFilter()
        {
            IsFilteringAllowed = false;
        }
    }
}
