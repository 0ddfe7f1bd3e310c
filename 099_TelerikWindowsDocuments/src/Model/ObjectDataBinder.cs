using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The value a property path names on a data item (a merge field's value in the mail merge source's current
    /// item): the path's dot-separated names are looked up in turn, each on the value the one before gave, through
    /// the item's property descriptors (so DataRowView columns and custom type descriptors work too) or, for a
    /// dictionary (an ExpandoObject), by key. A name nothing has, or a null on the way, gives null.
    /// </summary>
    internal static class ObjectDataBinder
    {
        public static object GetValue(object item, string propertyPath)
        {
            if (item == null || string.IsNullOrEmpty(propertyPath))
            {
                return item;
            }

            object current = item;
            foreach (string name in propertyPath.Split('.'))
            {
                if (current == null)
                {
                    return null;
                }

                current = GetPropertyValue(current, name.Trim());
            }

            return current;
        }

        /// <summary>
        /// The display name of a property of the items: the descriptor's display name when it has one, else its name.
        /// </summary>
        public static string DisplayName(this ItemPropertyInfo itemProperty)
        {
            PropertyDescriptor descriptor = itemProperty.Descriptor as PropertyDescriptor;
            if (descriptor != null && !string.IsNullOrEmpty(descriptor.DisplayName))
            {
                return descriptor.DisplayName;
            }

            return itemProperty.Name;
        }

        private static object GetPropertyValue(object item, string name)
        {
            IDictionary<string, object> dictionary = item as IDictionary<string, object>;
            if (dictionary != null)
            {
                object value;
                return dictionary.TryGetValue(name, out value) ? value : null;
            }

            IDictionary plainDictionary = item as IDictionary;
            if (plainDictionary != null)
            {
                return plainDictionary.Contains(name) ? plainDictionary[name] : null;
            }

            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(name, false);
            return property == null ? null : property.GetValue(item);
        }
    }
}
