/*
 * Builds property rows through reflection instead of TypeDescriptor. It reads the value type's
 * properties using the overridable binding flags, keeps those that match the browsable attributes,
 * and wraps each one in a property descriptor and a data accessor. For nested values, the parent
 * accessor's converter and the expandability option only decide whether any properties are listed
 * at all; the converter's own property list is never used. On DependencyObject values, properties
 * that match a registered dependency property get a DependencyPropertyDescriptor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	public class TypeReflectionFactory : DataFactory {

		/// <summary>
		/// Looks the name up as a dependency property owned by objectType; when there is no match,
		/// or the type is not a DependencyObject, it falls back to a ReflectionPropertyDescriptor.
		/// </summary>
		private static PropertyDescriptor CreateReflectionPropertyDescriptor(Type objectType, System.Reflection.PropertyInfo propertyInfo, bool isDependencyObject) {
			if (isDependencyObject) {
				var dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromName(propertyInfo.Name, objectType, objectType);
				if (dependencyPropertyDescriptor != null) return dependencyPropertyDescriptor;
			}
			return new ReflectionPropertyDescriptor(objectType, propertyInfo, null);
		}

		/// <summary>
		/// Defaults to public instance properties; derived factories can override this.
		/// DeclaredOnly is added per call when inherited properties are hidden.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		protected virtual BindingFlags BindingFlags {
			get { return BindingFlags.Instance | BindingFlags.Public; }
		}

		/// <summary>
		/// A property passes only if, for each non-null filter attribute, it carries an equal
		/// attribute of that type (the first one found), or carries none and the filter attribute
		/// is its type's default. For example, BrowsableAttribute.Yes passes an unmarked property
		/// but rejects Browsable(false). A null or empty array accepts everything.
		/// </summary>
		protected static bool IsBrowsable(MemberInfo prop, Attribute[] attributes) {
			// Not browsable if MemberInfo is null
			if (prop == null) return false;

			if ((attributes != null) && (attributes.Length > 0)) {
				for (int attributeIndex = 0; attributeIndex < attributes.Length; attributeIndex++) {
					Attribute attribute = attributes[attributeIndex];
					if (attribute == null) continue;

					// Passing true also counts attributes inherited from overridden base members.
					object[] customAttributes = prop.GetCustomAttributes(attribute.GetType(), true);
					if ((customAttributes == null) || (customAttributes.Length == 0)) {
						if (!attribute.IsDefaultAttribute()) return false;
					}
					else if (!attribute.Equals(customAttributes[0])) return false;
				}
			}
			return true;
		}

		protected override IList<IPropertyDataAccessor> GetProperties(object value, DataFactoryOptions options) {
			if (value == null) return null;

			Type valueType = value.GetType();
			IPropertyDataAccessor parentAccessor = options.ParentAccessor as IPropertyDataAccessor;
			
			bool isImmutable = false;
			System.Reflection.PropertyInfo[] propertyInfos = null;
			BindingFlags bindingFlags = BindingFlags;

			bool? areInheritedPropertiesBrowsable = options.AreInheritedPropertiesBrowsable;
			// DeclaredOnly limits reflection to properties declared on the runtime type itself,
			// matching the ComponentType check in the descriptor-based factory.
			if (areInheritedPropertiesBrowsable.HasValue && !areInheritedPropertiesBrowsable.Value) bindingFlags |= BindingFlags.DeclaredOnly;

			// Get properties
			if (parentAccessor != null) {
				isImmutable = TypeDescriptor.GetAttributes(value)[typeof(ImmutableObjectAttribute)].Equals(ImmutableObjectAttribute.Yes);
				TypeConverter typeConverter = parentAccessor.Converter;
				bool arePropertiesSupported = false;
				if (typeConverter != null) {
					ITypeDescriptorContext context = parentAccessor as ITypeDescriptorContext;
					if (typeConverter.GetCreateInstanceSupported(context)) isImmutable = true;
					// Only this flag is kept from the converter; it decides whether properties are
					// listed, not which ones.
					arePropertiesSupported = typeConverter.GetPropertiesSupported(context);
				}

				// Check for expandability
				if (!valueType.IsPrimitive) {
					switch (options.PropertyExpandability) {
						case PropertyGridPropertyExpandability.None:
							arePropertiesSupported = false;
							break;
						case PropertyGridPropertyExpandability.ForceSimple:
							// A missing or base TypeConverter enables listing; a specialized
							// converter's answer stands.
							if ((typeConverter == null) || (typeConverter.GetType() == typeof(TypeConverter))) arePropertiesSupported = true;
							break;
						case PropertyGridPropertyExpandability.ForceAlways:
							// Lists properties even when the converter reports no support; None
							// above hides them instead.
							arePropertiesSupported = true;
							break;
					}
				}

				if (arePropertiesSupported) propertyInfos = valueType.GetProperties(bindingFlags);
			}
			else propertyInfos = valueType.GetProperties(bindingFlags);
			// Computed once per value so every property uses the same descriptor choice.
			bool isDependencyObject = typeof(DependencyObject).IsAssignableFrom(valueType);

			// Returns null rather than an empty list when there is nothing to show.
			if ((propertyInfos == null) || (propertyInfos.Length == 0)) return null;

			// Create the property list
			List<IPropertyDataAccessor> result = new List<IPropertyDataAccessor>(propertyInfos.Length);
			foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos) {
				if (!IsBrowsable(propertyInfo, options.BrowsableAttributes)) continue;
				PropertyDescriptor propertyDescriptor = CreateReflectionPropertyDescriptor(valueType, propertyInfo, isDependencyObject);
				if (propertyDescriptor == null) continue;

				if (isImmutable) result.Add(new ImmutablePropertyDescriptorDataAccessor(parentAccessor, propertyDescriptor));
				else result.Add(new PropertyDescriptorDataAccessor(parentAccessor, value, propertyDescriptor));
			}

			return result;
		}

	}
}
