/*
 * An ItemPropertyInfo for a property path, where the PropertyPathDescriptor built from the path
 * and element type supplies the name and type and is kept as the Descriptor.
 */
using System;
using System.ComponentModel;
namespace Telerik.Windows.Data {
    internal class ItemPropertyPathInfo : ItemPropertyInfo {
        public ItemPropertyPathInfo(string propertyPath, Type elementType)
            : this(new PropertyPathDescriptor(propertyPath, elementType)) {
        }
        ItemPropertyPathInfo(PropertyPathDescriptor descriptor)
            : base(descriptor.Name, descriptor.PropertyType, descriptor) {
        }
    }
}
