namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The holder of the narrative builder's model that its page declares as a resource and binds to.
    /// </summary>
    public class FindExpressionDataBindObject : PropertyChangeNotification
    {
        private FindExpressionViewModel viewModel;

        public FindExpressionViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                OnPropertyChanged("ViewModel");
            }
        }
    }
}
