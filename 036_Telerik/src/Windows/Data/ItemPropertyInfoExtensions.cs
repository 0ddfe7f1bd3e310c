/*
 * Extension methods that read metadata and values through an ItemPropertyInfo whose Descriptor is
 * a PropertyDescriptor or a reflection PropertyInfo. Attribute-based answers (editability,
 * read-only state, display name, description, auto-generation, order, format) all go through
 * GetAttributes. GetAttributes merges the attributes declared on the descriptor with those on a
 * MetadataTypeAttribute buddy class. For a descriptor of any other kind, IsReadOnly, GetValue and
 * SetValue throw InvalidOperationException, while Type returns PropertyType and DisplayName
 * returns Name. SetValue consults IsReadOnly first, so writes to a read-only property are skipped
 * without an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
namespace Telerik.Windows.Data {
    internal static class ItemPropertyInfoExtensions {
        /// <summary>
        /// Without an EditableAttribute every property counts as editable. With one, a new item
        /// uses AllowInitialValue and an existing item uses AllowEdit, so [Editable(false,
        /// AllowInitialValue = true)] lets a value be set only while the item is new.
        /// </summary>
        public static bool IsEditable(this ItemPropertyInfo itemProperty, bool isNewItem) {
            EditableAttribute attribute = itemProperty.GetAttribute<EditableAttribute>();
            if (attribute != null) {
                if (isNewItem) {
                    return attribute.AllowInitialValue;
                }
                else {
                    return attribute.AllowEdit;
                }
            }
            return true;
        }
        public static bool IsReadOnly(this ItemPropertyInfo itemProperty) {
            bool isReadOnly = false;
            var rofAttribute = itemProperty.GetAttribute<ReadOnlyAttribute>();
            if (rofAttribute != null) {
                isReadOnly = rofAttribute.IsReadOnly;
            }
            // A ReadOnlyAttribute set to true decides the answer at once. One set to false does
            // not make the property writable, because the descriptor is still consulted below.
            if (isReadOnly) {
                return isReadOnly;
            }
            PropertyDescriptor p = itemProperty.Descriptor as PropertyDescriptor;
            if (p != null) {
                return p.IsReadOnly;
            }
            // For a reflection PropertyInfo, a property with no set accessor is read-only.
            PropertyInfo pi = itemProperty.Descriptor as PropertyInfo;
            if (pi != null) {
                return !pi.CanWrite;
            }
            throw new System.InvalidOperationException("ItemPropertyInfo descriptor is not supported.");
        }
        public static object GetValue(this ItemPropertyInfo itemProperty, object item) {
            // A null item yields null for every descriptor kind, before the descriptor is even
            // inspected.
            if (item == null) {
                return null;
            }
            PropertyDescriptor p = itemProperty.Descriptor as PropertyDescriptor;
            if (p != null) {
                // The component type check runs in both directions, so a descriptor declared on a
                // base type can read a derived item and the reverse. An unrelated item, or a
                // descriptor with no ComponentType, returns null.
                if (item != null && p.ComponentType != null && (item.GetType().IsAssignableFrom(p.ComponentType) || p.ComponentType.IsAssignableFrom(item.GetType()))) {
                    // An item that supplies its own runtime type is read by reflection on that
                    // type, looking the property up by name. The result is null when that type has
                    // no property of this name.
                    var customTypeProvider = item as ICustomTypeProvider;
                    if (customTypeProvider != null) {
                        PropertyInfo customProperty = customTypeProvider.GetCustomType().GetProperty(itemProperty.Name);
                        return customProperty != null ? customProperty.GetValue(item, null) : null;
                    }
                    else {
                        return p.GetValue(item);
                    }
                }
                return null;
            }
            // The PropertyInfo path reads by reflection with no index arguments and without the
            // component type check used above.
            PropertyInfo pi = itemProperty.Descriptor as PropertyInfo;
            if (pi != null) {
                return pi.GetValue(item, null);
            }
            throw new System.InvalidOperationException("ItemPropertyInfo descriptor is not supported.");
        }
        public static void SetValue(this ItemPropertyInfo itemProperty, object item, object value) {
            // Null items and properties that IsReadOnly reports as read-only are left untouched
            // without an error. IsReadOnly throws for unsupported descriptors, so that exception
            // surfaces here before any write.
            if (item == null || itemProperty.IsReadOnly()) {
                return;
            }
            // ICustomTypeProvider is checked before the descriptor, so such items are written
            // through the same-named property of their runtime custom type.
            var customTypeProvider = item as ICustomTypeProvider;
            if (customTypeProvider != null) {
                customTypeProvider.GetCustomType().GetProperty(itemProperty.Name).SetValue(item, value);
                return;
            }
            PropertyDescriptor p = itemProperty.Descriptor as PropertyDescriptor;
            if (p != null) {
                p.SetValue(item, value);
                return;
            }
            PropertyInfo pi = itemProperty.Descriptor as PropertyInfo;
            if (pi != null) {
                pi.SetValue(item, value, null);
                return;
            }
            throw new System.InvalidOperationException("ItemPropertyInfo descriptor is not supported.");
        }
        public static string DisplayName(this ItemPropertyInfo itemProperty) {
            string displayName = null;
            // The short name is preferred, and an empty or missing ShortName falls back to
            // DisplayAttribute.Name. Only when the attribute yields no name does the descriptor's
            // DisplayName apply or, for other descriptors, the raw property name.
            var displayAttribute = itemProperty.GetAttribute<DisplayAttribute>();
            if (displayAttribute != null) {
                displayName = displayAttribute.GetShortName();
                if (string.IsNullOrEmpty(displayName)) {
                    displayName = displayAttribute.GetName();
                }
            }
            if (displayName != null) {
                return displayName;
            }
            PropertyDescriptor p = itemProperty.Descriptor as PropertyDescriptor;
            if (p != null) {
                return p.DisplayName;
            }
            else {
                return itemProperty.Name;
            }
        }
        public static string Description(this ItemPropertyInfo itemProperty) {
            string description = null;
            var displayAttribute = itemProperty.GetAttribute<DisplayAttribute>();
            if (displayAttribute != null) {
                description = displayAttribute.GetDescription();
            }
            // DescriptionAttribute is read after DisplayAttribute, so when both are present its
            // text replaces the DisplayAttribute description. With neither attribute, the result
            // is null.
            var descriptionAttribute = itemProperty.GetAttribute<DescriptionAttribute>();
            if (descriptionAttribute != null) {
                description = descriptionAttribute.Description;
            }
            return description;
        }
        public static bool ShouldAutoGenerateField(this ItemPropertyInfo itemProperty) {
            // BrowsableAttribute takes precedence over DisplayAttribute.AutoGenerateField. A
            // DisplayAttribute without AutoGenerateField set, or no attribute at all, means the
            // field is generated.
            var browsableAttribute = itemProperty.GetAttribute<BrowsableAttribute>();
            if (browsableAttribute != null) {
                return browsableAttribute.Browsable;
            }
            var displayAttribute = itemProperty.GetAttribute<DisplayAttribute>();
            if (displayAttribute != null) {
                return displayAttribute.GetAutoGenerateField() ?? true;
            }
            return true;
        }
        public static bool? ShouldAutoGenerateFilter(this ItemPropertyInfo itemProperty) {
            // Null is returned both when there is no DisplayAttribute and when its
            // AutoGenerateFilter is unset, which leaves the decision to the caller.
            var displayAttribute = itemProperty.GetAttribute<DisplayAttribute>();
            if (displayAttribute != null) {
                return displayAttribute.GetAutoGenerateFilter();
            }
            return null;
        }
        public static int? Order(this ItemPropertyInfo itemProperty) {
            // Null means no explicit order, and ItemPropertyInfoOrderComparer sorts such
            // properties as if their order were 10000.
            var displayAttribute = itemProperty.GetAttribute<DisplayAttribute>();
            if (displayAttribute != null) {
                return displayAttribute.GetOrder();
            }
            return null;
        }
        internal static T GetAttribute<T>(this ItemPropertyInfo itemProperty) where T : System.Attribute {
            // Attributes on the descriptor itself are listed before those from the metadata class,
            // so the descriptor's own attribute wins when both declare one.
            return itemProperty.GetAttributes<T>().FirstOrDefault();
        }
        internal static System.Collections.Generic.IEnumerable<T> GetAttributes<T>(this ItemPropertyInfo itemProperty) where T : System.Attribute {
            List<T> attributes = new List<T>();
            // For PropertyDescriptors, the metadata class named by a MetadataTypeAttribute on the
            // component type is also searched, matching its property by this property's Name.
            var descriptor = itemProperty.Descriptor as PropertyDescriptor;
            if (descriptor != null && descriptor.Attributes != null) {
                attributes.AddRange(descriptor.Attributes.OfType<T>());
                MetadataTypeAttribute metadataTypeAttribute = TypeDescriptor.GetAttributes(descriptor.ComponentType)
                                                                            .OfType<MetadataTypeAttribute>()
                                                                            .FirstOrDefault();
                if (metadataTypeAttribute != null) {
                    var metadataProperties = TypeDescriptor.GetProperties(metadataTypeAttribute.MetadataClassType);
                    if (metadataProperties[itemProperty.Name] != null) {
                        attributes.AddRange(metadataProperties[itemProperty.Name].Attributes.OfType<T>());
                    }
                }
                return attributes;
            }
            PropertyInfo propertyInfo = itemProperty.Descriptor as PropertyInfo;
            if (propertyInfo != null) {
                // For reflection properties, inherited attributes are included and no metadata
                // class is consulted.
                return propertyInfo.GetCustomAttributes(typeof(T), true).OfType<T>();
            }
            return Enumerable.Empty<T>();
        }
        public static bool IsPropertySimple(this ItemPropertyInfo itemProperty) {
            // A null property counts as not simple.
            if (itemProperty == null) {
                return false;
            }
            var propertyPathDescriptor = itemProperty.Descriptor as PropertyPathDescriptor;
            if (propertyPathDescriptor != null) {
                // A path descriptor is not simple when it has more than one child descriptor or
                // when its first child is an indexer. Every other descriptor kind counts as
                // simple.
                if (propertyPathDescriptor.ChildDescriptors.Count > 1 || propertyPathDescriptor.ChildDescriptors.FirstOrDefault() is IndexerPropertyDescriptor) {
                    return false;
                }
            }
            return true;
        }
        public static Type Type(this ItemPropertyInfo itemProperty) {
            // For PropertyDescriptor and PropertyInfo descriptors, the reported type may be
            // widened to nullable. Other descriptor kinds report PropertyType unchanged.
            var descriptor = itemProperty.Descriptor as PropertyDescriptor;
            if (descriptor != null) {
                return ConvertToNullableTypeForDbNull(descriptor.ComponentType, descriptor.PropertyType);
            }
            PropertyInfo pi = itemProperty.Descriptor as PropertyInfo;
            if (pi != null) {
                return ConvertToNullableTypeForDbNull(pi.DeclaringType, pi.PropertyType);
            }
            return itemProperty.PropertyType;
        }
        private static Type ConvertToNullableTypeForDbNull(Type componentType, Type propertyType) {
            // Only ICustomTypeDescriptor or DataRow components are affected, since their values
            // may be missing (DBNull for a DataRow). An int property becomes Nullable<int>, while
            // int?, string and class types are returned as they are.
            if (componentType.IsCompatibleWith(typeof(ICustomTypeDescriptor))
                        || componentType.IsCompatibleWith(typeof(DataRow))) {
                if (propertyType.IsValueType && !TypeExtensions.IsNullableType(propertyType)) {
                    return typeof(System.Nullable<>).MakeGenericType(propertyType);
                }
            }
            return propertyType;
        }
        public static string DataFormatString(this ItemPropertyInfo itemProperty) {
            // This returns the DisplayFormatAttribute's DataFormatString, such as "{0:C}", or null
            // when that attribute is absent.
            var formatAttribute = itemProperty.GetAttribute<DisplayFormatAttribute>();
            if (formatAttribute != null) {
                return formatAttribute.DataFormatString;
            }
            return null;
        }
    }
}
