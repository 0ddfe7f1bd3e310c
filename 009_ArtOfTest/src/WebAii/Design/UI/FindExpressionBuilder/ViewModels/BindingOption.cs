namespace ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels
{
    /// <summary>
    /// One way of a data-driven test to bind a find expression's value: a column of the test's data (its name, and
    /// its position among the columns counted from 1), or an advanced binding expression.
    /// </summary>
    public class BindingOption : PropertyChangeNotification
    {
        private string _description;

        public BindingOptionType OptionType { get; set; }

        /// <summary>
        /// The column's name, or the advanced expression as typed.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public int DataColumnIndex { get; set; }

        /// <summary>
        /// The test's item of the data binding panel that offers this option.
        /// </summary>
        public DataBindingHierarchicalPanelPropertyModel Parent { get; set; }
    }
}
