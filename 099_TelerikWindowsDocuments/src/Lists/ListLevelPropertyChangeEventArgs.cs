/*
 * Event data for a list level property change, carrying the property name with its old and new
 * values; ListLevelStyle raises it from OnPropertyValueChanged.
 */
using Telerik.Windows.Documents.Model.Styles;
using T = Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model;
using System.Windows;
using System;

namespace Telerik.Windows.Documents.Lists
{
    public class ListLevelPropertyChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike the two values, the name stays publicly settable after construction.
        /// </summary>
        public string PropertyName { get; set; }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public ListLevelPropertyChangeEventArgs(string propertyName, object oldValue, object newValue)
        {
            this.PropertyName = propertyName;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }
}
