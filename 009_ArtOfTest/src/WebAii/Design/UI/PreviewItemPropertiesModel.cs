/*
 * A bindable model for previewing an item's user properties. IsBusy and Item raise PropertyChanged
 * only when their value actually changes, while Test is a plain property that raises no
 * notification.
 */
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class PreviewItemPropertiesModel : PropertyChangeNotification
    {
        public PreviewItemPropertiesModel()
        {
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>
        /// Starts as true, so a bound view shows busy until IsBusy is set to false.
        /// </summary>
        private bool isBusy = true;


        public TestBaseUserProperties Item
        {
            get { return item; }
            set
            {
                if (item != value)
                {
                    item = value;
                    OnPropertyChanged("Item");
                }
            }
        }

        private TestBaseUserProperties item;

        public TestBase Test { get; set; }
    }
}
