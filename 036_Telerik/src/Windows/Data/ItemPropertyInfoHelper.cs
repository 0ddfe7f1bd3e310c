/*
 * Discovers the properties of the items in a QueryableCollectionView and wraps them as
 * ItemPropertyInfo objects. CreateItemProperties uses a source collection that reports its own
 * ItemProperties when there is one. Otherwise GetPropertyDescriptors picks a descriptor source
 * from the source collection and the view's ElementType, and each descriptor is converted. Several
 * branches inspect the first item, so an empty view yields null or no descriptors there.
 * GetItemProperty separately builds a single property from a path string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;
namespace Telerik.Windows.Data {
    internal static class ItemPropertyInfoHelper {
        /// <summary>
        /// Gets an instance of the <see cref="ItemPropertyInfo"/> type.
        /// </summary>
        /// <param name="propertyPath">Path of the property.</param>
        /// <param name="elementType">Type which contains the property.</param>
        /// <returns>An instance of type <see cref="ItemPropertyInfo"/>.</returns>
        public static ItemPropertyInfo GetItemProperty(string propertyPath, Type elementType) {
            ItemPropertyInfo itemProperty = null;
            // Null is returned instead of an exception when ItemPropertyPathInfo rejects the path
            // or type with an ArgumentException.
            try {
                itemProperty = new ItemPropertyPathInfo(propertyPath, elementType);
            }
            catch (System.ArgumentException) { }
            return itemProperty;
        }
        public static IEnumerable<ItemPropertyInfo> CreateItemProperties(QueryableCollectionView collectionView) {
            // An IItemProperties source is returned as it is, bypassing descriptor discovery.
            if (collectionView.SourceCollection is IItemProperties) {
                return ((IItemProperties)collectionView.SourceCollection).ItemProperties;
            }
            PropertyDescriptorCollection descriptors = GetPropertyDescriptors(collectionView);
            if (descriptors != null) {
                // The result is produced lazily, so every enumeration converts the descriptors
                // again and yields fresh ItemPropertyInfo objects. A null descriptor collection
                // makes the whole result null.
                return CreateItemPropertiesFromPropertyDescriptors(descriptors);
            }
            return null;
        }
        private static PropertyDescriptorCollection GetPropertyDescriptors(QueryableCollectionView collectionView) {
            Type objectType = collectionView.ElementType;
            // Create new propertyDescriptor list on every call to match the other propertyDescriptor "list factories".
            // Reusing same descriptors would preserve the property displayOrder trough different binding operations.
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            // Branches are tried in a fixed order and the first match returns: ITypedList, then
            // DataRow, ICustomTypeDescriptor and XmlNode, then string, primitive or Nullable
            // element types.
            var typedList = collectionView.SourceCollection as ITypedList;
            if (typedList != null) {
                return typedList.GetItemProperties(null);
            }
            if (objectType.IsCompatibleWith(typeof(DataRow))) {
                return GetPropertyDescriptorsForDataRowElementType(collectionView);
            }
            if (objectType.IsCompatibleWith(typeof(ICustomTypeDescriptor))) {
                return GetPropertyDescriptorsForCustomTypeDescriptorElementType(collectionView);
            }
            if (objectType.IsCompatibleWith(typeof(XmlNode))) {
                return GetPropertyDescriptorsForXmlNodeElementType(collectionView);
            }
            if (objectType.IsCompatibleWith(typeof(string)) || objectType.IsPrimitive || TypeExtensions.IsNullableType(objectType)) {
                return GetPropertyDescriptorsForStringOrPrimitiveElementType(objectType);
            }
            // Dynamic member names of the first item are added alongside the descriptors from the
            // branch below, not instead of them.
            if (objectType.IsDynamicMetaObjectProvider()) {
                descriptors.AddRange(GetPropertyDescriptorsForDynamicType(collectionView));
            }
            // An empty view cannot supply a custom type, so it falls back to the static properties
            // of ElementType.
            if (objectType.IsCustomTypeProvider() && !collectionView.IsEmpty) {
                descriptors.AddRange(GetPropertyDescriptorsForICustomTypeProvider(collectionView));
            }
            else {
                descriptors.AddRange(TypeDescriptor.GetProperties(objectType).OfType<PropertyDescriptor>());
            }          
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }
        public static PropertyDescriptorCollection GetPropertyDescriptorsForDataRowElementType(QueryableCollectionView collectionView) {
            var dataTable = GetSourceDataTable(collectionView);
            if (dataTable != null) {
                return dataTable.GetPropertyDescriptorCollection();
            }
            return null;
        }
        private static DataTable GetSourceDataTable(QueryableCollectionView collectionView) {
            // An EnumerableDataRowCollection exposes its table directly, so columns are found even
            // when the view is empty. Other DataRow sources need a first row to reach the table.
            EnumerableDataRowCollection dataRowCollection = collectionView.SourceCollection as EnumerableDataRowCollection;
            if (dataRowCollection != null) {
                return dataRowCollection.DataTable;
            }
            DataRow dataRow = GetCollectionViewRepresentativeItem(collectionView) as DataRow;
            if (dataRow != null) {
                return dataRow.Table;
            }
            return null;
        }
        public static PropertyDescriptorCollection GetPropertyDescriptorsForCustomTypeDescriptorElementType(QueryableCollectionView collectionView) {
            var customTypeDescriptor = GetCollectionViewRepresentativeItem(collectionView) as ICustomTypeDescriptor;
            if (customTypeDescriptor != null) {
                return customTypeDescriptor.GetProperties();
            }
            return null;
        }
        public static PropertyDescriptorCollection GetPropertyDescriptorsForXmlNodeElementType(QueryableCollectionView collectionView) {
            XmlNode xmlNode = GetCollectionViewRepresentativeItem(collectionView) as XmlNode;
            if (xmlNode != null) {
                return ListBindingHelper.GetXmlNodeProperties(xmlNode);
            }
            return null;
        }
        static object GetCollectionViewRepresentativeItem(QueryableCollectionView collectionView) {
            // The first item of the view stands for every item, and an empty view gives null.
            if (!collectionView.IsEmpty) {
                return collectionView.GetItemAt(0);
            }
            return null;
        }
        public static PropertyDescriptorCollection GetPropertyDescriptorsForStringOrPrimitiveElementType(Type elementType) {
            // A list of strings, primitives or nullables gets one descriptor named "." whose type
            // is the element type itself, labelled with the element type's name.
            var descriptor = new SimplePropertyDescriptor(elementType,
                                                                       ".",
                                                                       elementType,
                                                                       new Attribute[] { new DisplayNameAttribute(elementType.GetTypeName()) });
            return new PropertyDescriptorCollection(new PropertyDescriptor[] { descriptor });
        }
        private static IEnumerable<PropertyDescriptor> GetPropertyDescriptorsForDynamicType(QueryableCollectionView collectionView) {
            // The first element of the source collection is used, not of the view, and only the
            // member names it reports become descriptors. Members present only on later items are
            // not found.
            if (collectionView.SourceCollection != null && collectionView.SourceCollection.IsNotEmpty()) {
                object firstItem = null;
                collectionView.SourceCollection.TryGetFirstElement(out firstItem);
                IDynamicMetaObjectProvider idmop = firstItem as IDynamicMetaObjectProvider;
                if (idmop != null) {
                    DynamicMetaObject dmo = idmop.GetMetaObject(Expression.Constant(idmop));
                    IEnumerable<string> properties = dmo.GetDynamicMemberNames();
                    var descriptors = properties.Select(n => new DynamicPropertyDescriptor(n, collectionView.ElementType));
                    // ToArray materialises the descriptors so the member-name query runs only
                    // once.
                    return descriptors.ToArray();
                }
            }
            return Enumerable.Empty<PropertyDescriptor>();
        }
        private static IEnumerable<PropertyDescriptor> GetPropertyDescriptorsForICustomTypeProvider(QueryableCollectionView collectionView) {
            if (!collectionView.IsEmpty) {
                // The custom type of the first item in the view stands for all items.
                ICustomTypeProvider customTypeProvider = collectionView.GetItemAt(0) as ICustomTypeProvider;
                if (customTypeProvider != null) {
                    Type type = customTypeProvider.GetCustomType();
                    return TypeDescriptor.GetProperties(type).OfType<PropertyDescriptor>();
                }
            }
            return Enumerable.Empty<PropertyDescriptor>();
        }
        private static IEnumerable<ItemPropertyInfo> CreateItemPropertiesFromPropertyDescriptors(PropertyDescriptorCollection propertyDescriptors) {
            foreach (object descriptor in propertyDescriptors) {
                yield return CreateItemPropertyInfoFromDescriptor(descriptor);
            }
        }
        private static ItemPropertyInfo CreateItemPropertyInfoFromDescriptor(object descriptor) {
            // A PropertyDescriptor goes through ToItemProperty, and a PropertyInfo is wrapped with
            // itself as Descriptor. Anything else becomes a null entry in the sequence.
            var descriptorPD = descriptor as PropertyDescriptor;
            if (descriptorPD != null) {
                return descriptorPD.ToItemProperty();
            }
            var descriptorPI = descriptor as PropertyInfo;
            if (descriptorPI != null) {
                return new ItemPropertyInfo(descriptorPI.Name, descriptorPI.PropertyType, descriptorPI);
            }
            return null;
        }
    }
}
