/*
 * Base for objects that raise PropertyChanged. Subclasses call UpdateValue from their property
 * setters, so the event fires only when a stored value actually changes.
 */
namespace SynoNia.Xaml.Controls.PdfViewer
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected bool UpdateValue<T>(ref T field, T value, [CallerMemberName]string propertyName = null)
        {
            // object.Equals treats two nulls as equal and otherwise defers to the value's own
            // Equals. Setting an equal value raises nothing and returns false.
            if (!object.Equals(field, value))
            {
                field = value;
                this.OnPropertyChanged(propertyName);
                return true;
            }

            return false;
        }
    }
}
