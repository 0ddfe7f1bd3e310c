using System;

namespace Telerik.Windows.Documents.Model.Styles
{
    public delegate void StylePropertyChangeEventHandler(object sender, StylePropertyChangeEventArgs args);

    /// <summary>
    /// Tells which style property changed its effective value, and from what to what.
    /// </summary>
    public class StylePropertyChangeEventArgs : EventArgs
    {
        public StylePropertyChangeEventArgs(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue)
        {
            this.PropertyDefinition = propertyDefinition;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public IStylePropertyDefinition PropertyDefinition { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
