using System;

namespace Telerik.Windows.Documents.Model.Styles
{
    public delegate void StylePropertyChangeEventHandler(object sender, StylePropertyChangeEventArgs args);

    /// <summary>
    /// Tells which style property changed its effective value, and from what to what; for a change of a table style's
    /// conditional style (first row, banding...), which one.
    /// </summary>
    public class StylePropertyChangeEventArgs : EventArgs
    {
        public StylePropertyChangeEventArgs(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue)
            : this(propertyDefinition, oldValue, newValue, null)
        {
        }

        public StylePropertyChangeEventArgs(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue, ConditionalTableStyleTypes? conditionalTableStyleType)
        {
            this.PropertyDefinition = propertyDefinition;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.ConditionalTableStyleType = conditionalTableStyleType;
        }

        public ConditionalTableStyleTypes? ConditionalTableStyleType { get; private set; }

        public IStylePropertyDefinition PropertyDefinition { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
