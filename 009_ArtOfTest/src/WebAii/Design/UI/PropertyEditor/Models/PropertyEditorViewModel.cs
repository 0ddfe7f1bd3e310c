namespace ArtOfTest.WebAii.Design.UI.PropertyEditor.Models
{
    /// <summary>
    /// The ViewModel for the Record View Data Template Selector
    /// </summary>
    public class PropertyEditorViewModel : PropertyChangeNotification
    {
        #region BoundItem Property

        private object _boundItem;
        /// <summary>
        /// Gets the Bound Item
        /// </summary>
        public object BoundItem
        {
            get { return _boundItem; }

            set
            {
                // Reference comparison, so assigning the same item raises no change.
                if (_boundItem != value)
                {
                    _boundItem = value;
                    OnPropertyChanged("BoundItem");
                }
            }
        }

        #endregion
    }
}
