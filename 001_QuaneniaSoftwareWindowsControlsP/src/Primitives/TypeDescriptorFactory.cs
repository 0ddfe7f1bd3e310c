/*
 * Builds the property rows for a value by asking the component model for its property descriptors
 * and wrapping each one in a data accessor. For a top-level value (no parent accessor) the
 * descriptors come straight from TypeDescriptor. For a nested value they come from the parent
 * accessor's type converter, which the expandability option may drop or replace with a shared
 * expandable converter. The descriptors are then filtered for attached and inherited properties,
 * and the value's immutability decides which accessor type wraps each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Provides a mechanism for building <see cref="IPropertyDataAccessor"/> objects using the <see cref="TypeDescriptor"/> class methods.
	/// </summary>
	public class TypeDescriptorFactory : DataFactory {

		#region Fields
		
		/// <summary>
		/// Shared converter used when expandability forces sub-properties to be shown;
		/// ExpandableObjectConverter reports property support and returns the value's
		/// TypeDescriptor properties.
		/// </summary>
		private static ExpandableObjectConverter defaultExpandableObjectConverter = new ExpandableObjectConverter();
		#endregion

		#region DataFactory Overrides

		/// <summary>
		/// Returns a list of <see cref="IPropertyDataAccessor"/> objects that represent the specified value.
		/// </summary>
		/// <param name="value">The value object.</param>
		/// <param name="options">The options used in creating the data factory.</param>
		/// <returns>A list of <see cref="IPropertyDataAccessor"/> objects.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override IList<IPropertyDataAccessor> GetProperties(object value, DataFactoryOptions options) {
			if (value == null) return null;

			Type valueType = value.GetType();
			IPropertyDataAccessor parentAccessor = options.ParentAccessor as IPropertyDataAccessor;
			
			bool isImmutable = false;
			PropertyDescriptorCollection propertyDescriptors = null;
			if (parentAccessor != null) {
				// The AttributeCollection indexer returns the default ImmutableObjectAttribute
				// (No) when none is declared, so Equals never runs on null here.
				isImmutable = TypeDescriptor.GetAttributes(value)[typeof(ImmutableObjectAttribute)].Equals(ImmutableObjectAttribute.Yes);
				TypeConverter typeConverter = parentAccessor.Converter;
				ITypeDescriptorContext context = null;
				if (typeConverter != null) {
					// Create an ITypeDescriptorContext
					context = parentAccessor as ITypeDescriptorContext;
					// A converter that can create new instances also marks the value immutable,
					// which selects ImmutablePropertyDescriptorDataAccessor for every row below.
					if (typeConverter.GetCreateInstanceSupported(context)) isImmutable = true;
				}

				// Check for expandability
				if (!valueType.IsPrimitive) {
					// Primitive types skip this switch and keep the parent accessor's converter as
					// it is.
					PropertyGridPropertyExpandability expandability = options.PropertyExpandability;
					switch (expandability) {
						// With no converter, no descriptors are fetched and the method returns
						// null, so the value shows no sub-properties.
						case PropertyGridPropertyExpandability.None:
							typeConverter = null;
							break;
						case PropertyGridPropertyExpandability.ForceSimple:
							// Only a missing or plain base TypeConverter is replaced; a
							// specialized converter keeps its own answer. For example, a class
							// with no custom converter gets the expandable converter.
							if ((typeConverter == null) || (typeConverter.GetType() == typeof(TypeConverter))) typeConverter = defaultExpandableObjectConverter;
							break;
						case PropertyGridPropertyExpandability.ForceAlways:
							// Any converter that does not support properties is replaced, so every
							// non-primitive value becomes expandable.
							if ((typeConverter == null) || (!typeConverter.GetPropertiesSupported(context))) typeConverter = defaultExpandableObjectConverter;
							break;
					}
				}

				// Get properties
				if ((typeConverter != null) && (typeConverter.GetPropertiesSupported(context))) propertyDescriptors = typeConverter.GetProperties(context, value, options.BrowsableAttributes);
			}
			else propertyDescriptors = TypeDescriptor.GetProperties(value, options.BrowsableAttributes);

			// Returns null rather than an empty list when there is nothing to show.
			if ((propertyDescriptors == null) || (propertyDescriptors.Count == 0)) return null;

			// Create the property list
			List<IPropertyDataAccessor> result = new List<IPropertyDataAccessor>(propertyDescriptors.Count);
			foreach (PropertyDescriptor propertyDescriptor in propertyDescriptors) {
				if (propertyDescriptor == null) continue;

				// Skip attached properties unless they are browsable
				if (!options.AreAttachedPropertiesBrowsable) {
					// FromProperty returns null for plain CLR descriptors, so only
					// dependency-property descriptors can be recognized as attached.
					DependencyPropertyDescriptor dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(propertyDescriptor);
					if ((dependencyPropertyDescriptor != null) && (dependencyPropertyDescriptor.IsAttached)) continue;
				}

				// Skip inherited properties when they are not browsable
				bool? areInheritedPropertiesBrowsable = options.AreInheritedPropertiesBrowsable;
				// A null setting means no filtering. False keeps only descriptors whose
				// ComponentType is exactly the runtime type, so a property declared on a base
				// class is skipped.
				if ((areInheritedPropertiesBrowsable.HasValue) && (!areInheritedPropertiesBrowsable.Value)
					&& (propertyDescriptor.ComponentType != null) && (valueType != propertyDescriptor.ComponentType)) continue;

				// Immutable accessors get no reference to value; mutable ones receive it alongside
				// the parent accessor.
				if (isImmutable) result.Add(new ImmutablePropertyDescriptorDataAccessor(parentAccessor, propertyDescriptor));
				else result.Add(new PropertyDescriptorDataAccessor(parentAccessor, value, propertyDescriptor));
			}

			return result;
		}

		#endregion

	}

}
