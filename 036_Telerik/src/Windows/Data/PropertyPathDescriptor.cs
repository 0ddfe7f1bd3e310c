using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Describes a property path such as "Address.City" or "Items[0].Name" on an element type as one
    /// property: its value is read step by step through the child descriptors (a null step gives null).
    /// An unknown step throws ArgumentException.
    /// </summary>
    internal class PropertyPathDescriptor : PropertyDescriptor
    {
        private readonly Type elementType;
        private readonly List<PropertyDescriptor> childDescriptors = new List<PropertyDescriptor>();

        public PropertyPathDescriptor(string propertyPath, Type elementType)
            : base(propertyPath ?? string.Empty, null)
        {
            if (string.IsNullOrEmpty(propertyPath))
            {
                throw new ArgumentException("Property path is empty.", "propertyPath");
            }

            this.elementType = elementType;
            Type current = elementType;
            foreach (string step in SplitPath(propertyPath))
            {
                PropertyDescriptor descriptor;
                if (step.StartsWith("[", StringComparison.Ordinal))
                {
                    descriptor = IndexerPropertyDescriptor.Create(current, step.Trim('[', ']'));
                }
                else
                {
                    descriptor = TypeDescriptor.GetProperties(current)[step];
                }

                if (descriptor == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Invalid property or field - '{0}' for type: {1}", step, current.Name), "propertyPath");
                }

                this.childDescriptors.Add(descriptor);
                current = descriptor.PropertyType;
            }
        }

        internal IList<PropertyDescriptor> ChildDescriptors
        {
            get { return this.childDescriptors; }
        }

        public override Type ComponentType
        {
            get { return this.elementType; }
        }

        public override bool IsReadOnly
        {
            get { return this.childDescriptors.Last().IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return this.childDescriptors.Last().PropertyType; }
        }

        public override object GetValue(object component)
        {
            object value = component;
            foreach (PropertyDescriptor descriptor in this.childDescriptors)
            {
                if (value == null)
                {
                    return null;
                }
                value = descriptor.GetValue(value);
            }
            return value;
        }

        public override void SetValue(object component, object value)
        {
            object owner = component;
            for (int i = 0; i < this.childDescriptors.Count - 1 && owner != null; i++)
            {
                owner = this.childDescriptors[i].GetValue(owner);
            }
            if (owner != null)
            {
                this.childDescriptors.Last().SetValue(owner, value);
            }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        private static IEnumerable<string> SplitPath(string path)
        {
            foreach (string part in path.Split('.'))
            {
                int bracket = part.IndexOf('[');
                if (bracket > 0)
                {
                    yield return part.Substring(0, bracket);
                    yield return part.Substring(bracket);
                }
                else if (part.Length > 0)
                {
                    yield return part;
                }
            }
        }
    }

    /// <summary>
    /// One indexer step of a property path ("[key]"): reads the type's "Item" indexer with the key
    /// converted to the indexer's parameter type.
    /// </summary>
    internal class IndexerPropertyDescriptor : PropertyDescriptor
    {
        private readonly System.Reflection.PropertyInfo indexer;
        private readonly object index;

        private IndexerPropertyDescriptor(System.Reflection.PropertyInfo indexer, object index, string key)
            : base("[" + key + "]", null)
        {
            this.indexer = indexer;
            this.index = index;
        }

        internal static IndexerPropertyDescriptor Create(Type type, string key)
        {
            foreach (System.Reflection.PropertyInfo property in type.GetProperties().Where(p => p.GetIndexParameters().Length == 1))
            {
                Type parameterType = property.GetIndexParameters()[0].ParameterType;
                try
                {
                    object index = Convert.ChangeType(key, parameterType, CultureInfo.InvariantCulture);
                    return new IndexerPropertyDescriptor(property, index, key);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
            return null;
        }

        public override Type ComponentType
        {
            get { return this.indexer.DeclaringType; }
        }

        public override bool IsReadOnly
        {
            get { return !this.indexer.CanWrite; }
        }

        public override Type PropertyType
        {
            get { return this.indexer.PropertyType; }
        }

        public override object GetValue(object component)
        {
            return this.indexer.GetValue(component, new[] { this.index });
        }

        public override void SetValue(object component, object value)
        {
            this.indexer.SetValue(component, value, new[] { this.index });
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
