/*
 * Stores property values per object and raises change callbacks, like a small dependency property
 * system. Values are kept in a lazily created dictionary keyed by RadDependencyProperty. GetValue
 * falls back to the property's metadata default when no value is stored. SetValue checks the owner
 * type and the value type, stores the value and then calls OnPropertyChanged. OnPropertyChanged
 * runs the callback from the property's DefaultMetadata.
 */
namespace Telerik.Windows.Base
{
    using System;
    using System.Collections.Generic;

    public abstract class RadDependencyObject
    {
        private IDictionary<RadDependencyProperty, object> dependencyPropertyValues;

        /// <summary>
        /// Created on first access, so objects that never hold a value never allocate the
        /// dictionary.
        /// </summary>
        internal IDictionary<RadDependencyProperty, object> DependencyPropertyValues
        {
            get
            {
                if (this.dependencyPropertyValues == null)
                {
                    this.dependencyPropertyValues = new Dictionary<RadDependencyProperty, object>();
                }

                return this.dependencyPropertyValues;
            }
        }

        public object GetValue(RadDependencyProperty dependencyProperty)
        {
            if (dependencyProperty == null)
            {
                throw new ArgumentNullException("dependencyProperty");
            }

            object value;
            // Registered properties always carry metadata, so an unset property returns its
            // DefaultValue, for example 0 for an int property registered without metadata.
            if (!this.DependencyPropertyValues.TryGetValue(dependencyProperty, out value))
            {
                return dependencyProperty.DefaultMetadata.DefaultValue;
            }
            return value;
        }

        public void SetValue(RadDependencyProperty dependencyProperty, object value)
        {
            if (dependencyProperty == null)
            {
                throw new ArgumentNullException("dependencyProperty");
            }

            // Attached properties may be set on any object; other properties only on OwnerType or
            // its subclasses.
            if (!dependencyProperty.IsAttached && !dependencyProperty.OwnerType.IsAssignableFrom(this.GetType()))
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Dependency Object type '{0}' doesn't define this DependencyProperty '{1}:{2}'.",
                    this.GetType().FullName,
                        dependencyProperty.Name,
                    dependencyProperty.OwnerType.FullName));
            }

            // Null skips the type check, so null is stored even for value-type properties.
            if (value != null && !dependencyProperty.PropertyType.IsAssignableFrom(value.GetType()))
            {
                throw new ArgumentException(
                    string.Format(
                    "Type '{0}' for dependency property '{1}' does not match with value type '{2}'.",
                    dependencyProperty.PropertyType.FullName,
                        dependencyProperty.Name,
                    value.GetType().FullName),
                    "value");
            }

            var properties = this.DependencyPropertyValues;

            object oldValue = null;
            // The old value is the stored one, or UnsetValue on the first set, even when a default
            // exists, so callbacks can tell a first set apart.
            if (properties.TryGetValue(dependencyProperty, out oldValue))
            {
                properties[dependencyProperty] = value;
            }
            else
            {
                oldValue = RadDependencyProperty.UnsetValue;
                properties.Add(dependencyProperty, value);
            }

            RadDependencyPropertyChangedEventArgs e = new RadDependencyPropertyChangedEventArgs
            {
                Property = dependencyProperty,
                OldValue = oldValue,
                NewValue = value,
            };

            // Raised on every set, even when the new value equals the old one.
            this.OnPropertyChanged(e);
        }

        protected virtual void OnPropertyChanged(RadDependencyPropertyChangedEventArgs e)
        {
            if (e.Property == null)
            {
                throw new ArgumentNullException("e.Property");
            }

            // Subclasses that override this must call base for the registered callback to keep
            // running.
            var metadata = e.Property.DefaultMetadata;
            if (metadata != null)
            {
                if (metadata.PropertyChangedCallback != null)
                {
                    metadata.PropertyChangedCallback(this, e);
                }
            }
        }
    }
}
