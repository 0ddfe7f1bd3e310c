/*
 * A dynamic property bag: values are stored by name and can be read and written through dynamic
 * member access or a string indexer. Writes try to keep the type of the existing value, raise
 * change notifications and run an optional validation function through IDataErrorInfo.
 * SupressPropertyChanged silences the per-name notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents a collection that can be used for the automatic generation of RadPropertyGrid initial data.
    /// </summary>
    public class PropertySet : DynamicObject, INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Attached boolean that defaults to false; it is read and written through the static Get
        /// and Set methods below.
        /// </summary>
        public static readonly DependencyProperty ShouldAddNullForNonMatchingValuesProperty = DependencyProperty.RegisterAttached("ShouldAddNullForNonMatchingValues", typeof(bool), typeof(PropertySet), new FrameworkPropertyMetadata(false));

        public static void SetShouldAddNullForNonMatchingValues(DependencyObject element, bool value)
        {
            element.SetValue(ShouldAddNullForNonMatchingValuesProperty, value);
        }

        public static bool GetShouldAddNullForNonMatchingValues(DependencyObject element)
        {
            return (bool)element.GetValue(ShouldAddNullForNonMatchingValuesProperty);
        }

        /// <summary>
        /// Backing store for all dynamic members, keyed by member name.
        /// </summary>
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        /// <summary>
        /// Optional validator that receives a property name and value and returns an error message,
        /// or null for none; it is used only by the IDataErrorInfo indexer.
        /// </summary>
        private readonly Func<string, object, string> validationFunc;

        public PropertySet()
        {
        }

        public PropertySet(Func<string, object, string> validationFunc)
        {
            this.validationFunc = validationFunc;
        }

        /// <summary>
        /// An unknown name makes this return false, so a dynamic read of a missing member fails
        /// rather than returning null.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            string name = binder.Name;
            return this.properties.TryGetValue(name, out result);
        }

        /// <summary>
        /// When the current value is non-null, the new value is converted to that value's type, so
        /// setting 5 into a double slot stores 5.0. A null current value accepts any value as it
        /// is.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (this.properties[binder.Name] != null)
            {
                Type t = this.properties[binder.Name].GetType();
                this.properties[binder.Name] = Convert.ChangeType(value, t, null);
            }
            else
            {
                this.properties[binder.Name] = value;
            }

            if (!this.SupressPropertyChanged)
            {
                this.OnPropertyChanged(binder.Name);
            }

            return true;
        }

        /// <summary>
        /// Unlike dynamic access, a read of a missing name returns null here, and a write adds the
        /// name as a new entry.
        /// </summary>
        public object this[string property]
        {
            get
            {
                if (this.properties.ContainsKey(property))
                {
                    return this.properties[property];
                }
                return null;
            }
            set
            {
                if (this.properties.ContainsKey(property))
                {
                    if (this.properties[property] != null)
                    {
                        Type t = this.properties[property].GetType();

                        try
                        {
                            // A string slot can take a non-string value without conversion:
                            // writing 3 into a string property stores the int 3 and changes that
                            // slot's type.
                            if (t == typeof(string) && value != null && value.GetType() != typeof(string))
                            {
                                this.properties[property] = value;	
                            }
                            else
                            {
                                // For example, writing "7" over an int value stores 7; when the
                                // conversion fails, the catch below stores the raw value instead.
                                this.properties[property] = Convert.ChangeType(value, t, null);
                            }
                        }
                        catch
                        {
                            this.properties[property] = value;	
                        }
                    }
                    else
                    {
                        this.properties[property] = value;
                    }
                }
                else
                {
                    this.properties.Add(property, value);
                }

                // "Item[]" is always raised so indexer bindings refresh, even when the per-name
                // notification is suppressed.
                this.OnPropertyChanged("Item[]");
                if (!this.SupressPropertyChanged)
                {
                    this.OnPropertyChanged(property);
                }
            }
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return this.properties.Keys;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string fileName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(fileName));
            }
        }

        [Browsable(false)]
        public string Error
        {
            get { return null; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (this.validationFunc != null)
                {
                    // The property name is the last bracketed segment: "Item[Age]" splits into
                    // "Item" and "Age", and Age is validated with its current value.
                    var split = columnName.Split(new[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                    var propertyName = split.LastOrDefault();
                    return this.validationFunc.Invoke(propertyName, this[propertyName]);
                }

                return null;
            }
        }

        internal bool SupressPropertyChanged { get; set; }
    }
}
