/*
 * A routed UI command that also carries ribbon display data: image source, view, title,
 * description and visibility. It raises PropertyChanged for Description and Visibility so bindings
 * on those values update.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace ArtOfTest.Common.Design.UI
{
    public class RibbonUICommand : RoutedUICommand, INotifyPropertyChanged
    {
        string _description;

        public event PropertyChangedEventHandler PropertyChanged;

        Visibility visibility;

        /// <summary>
        /// Passes an empty string as the inherited command text and the given name as its Name.
        /// </summary>
        public RibbonUICommand(string name, Type ownerType) : base(string.Empty, name, ownerType)
        {
        }

        public string ImageSource { get; set; }

        public UIWindowsContext View { get; set; }

        public string Title { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                // Raises the event only on an actual change, whereas Visibility below raises it on
                // every assignment, even of the same value.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                OnPropertyChanged("Visibility");
            }
        }

        public override string ToString()
        {
            // A command named "Save", for example, prints as "{ Save }".
            return "{ " + Name + " }";
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
