using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Base of the design-time models that tell their views when a property changes.
    /// </summary>
    public class PropertyChangeNotification : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
