/*
 * Gives one shared object through which element-name and property-change notifications are raised.
 * Subscribers attach to its two events, and each Invoke method raises the matching event only when
 * a handler is attached.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    using System;
    using System.ComponentModel;

    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    internal class EventDispatcher : INotifyPropertyChanged
    {
        public event EventHandler<ElementNameChangedEventArgs> ElementNameChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokeElementNameChanged(ElementDescriptor descriptor)
        {
            // With no subscribers the event field is null, so invoking it without this check would
            // throw a NullReferenceException.
            if (ElementNameChanged != null)
                ElementNameChanged(this, new ElementNameChangedEventArgs(descriptor));
        }
        public void InvokeOnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
