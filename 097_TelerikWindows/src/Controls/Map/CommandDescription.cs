namespace Telerik.Windows.Controls.Map
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// A command a map provider offers in the map's mode bar, with its text, image and selection.
    /// </summary>
    public class CommandDescription : INotifyPropertyChanged
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public DataTemplate DataTemplate { get; set; }

        public Uri ImageUri { get; set; }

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
                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
                    }
                }
            }
        }
    }
}
