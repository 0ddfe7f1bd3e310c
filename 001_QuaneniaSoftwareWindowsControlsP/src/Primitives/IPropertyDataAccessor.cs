#define CODE_ANALYSIS
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Media;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a property accessor.
	/// </summary>
	public interface IPropertyDataAccessor : IDataAccessor
	{
		/// <summary>
		/// Gets a value indicating whether the property value can be reset.
		/// </summary>
		bool CanReset { get; }

		/// <summary>
		/// Gets the category for the value accessed.
		/// </summary>
		string Category { get; }

		/// <summary>
		/// Gets the type converter.
		/// </summary>
		TypeConverter Converter { get; }

		/// <summary>
		/// Gets a value indicating whether the value can only have one of the standard values.
		/// </summary>
		bool IsLimitedToStandardValues { get; }

		/// <summary>
		/// Gets a value indicating whether merging is supported using the property value.
		/// </summary>
		bool IsMergable { get; }

		/// <summary>
		/// Gets a value indicating whether the property value is different from the default.
		/// </summary>
		bool IsModified { get; }

		/// <summary>
		/// Gets a value indicating whether the underlying property is read-only.
		/// </summary>
		bool IsReadOnly { get; }

		/// <summary>
		/// Gets the template that is applied to the name presenters for the value.
		/// </summary>
		DataTemplate NameTemplate { get; }

		/// <summary>
		/// Gets the <see cref="ResourceDictionary"/> resource key for the template that is applied to the name presenters for the value.
		/// </summary>
		object NameTemplateKey { get; }

		/// <summary>
		/// Gets the template selector, if any, that determines the name presenter template.
		/// </summary>
		DataTemplateSelector NameTemplateSelector { get; }
		/// <summary>
		/// Gets the parent <see cref="IPropertyDataAccessor"/> instance.
		/// </summary>
		IPropertyDataAccessor Parent { get; }
		/// <summary>
		/// Refreshes the instance.
		/// </summary>
		void Refresh();

		/// <summary>
		/// Resets the value to its default.
		/// </summary>
		void Reset();

		/// <summary>
		/// Gets the collection of standard values.
		/// </summary>
		/// <returns>A collection of standard values or null.</returns>
		IEnumerable StandardValues { get; }

		/// <summary>
		/// Gets collection of standard values as a collection of strings.
		/// </summary>
		/// <returns>A collection of standard values or null.</returns>
		IEnumerable<string> StandardValuesAsStrings { get; }

		/// <summary>
		/// Gets the owning target.
		/// </summary>
		object Target { get; }

		/// <summary>
		/// Gets or sets the value associated with the current instance.
		/// </summary>
		object Value { get; set; }

		/// <summary>
		/// Gets or sets the current instance value as a string.
		/// </summary>
		string ValueAsString { get; set; }

		/// <summary>
		/// Gets the name of the value accessed.
		/// </summary>
		string ValueName { get; }

		/// <summary>
		/// Gets the array of associated values.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		object[] Values { get; }

		/// <summary>
		/// Gets the template that is applied to represent the editor for this property value.
		/// </summary>
		DataTemplate ValueTemplate { get; }

		/// <summary>
		/// Gets the <see cref="ResourceDictionary"/> resource key for the template that is applied to represent the editor for this property value.
		/// </summary>
		object ValueTemplateKey { get; }

		/// <summary>
		/// Gets the template selector, if any, that determines the editor presenter template.
		/// </summary>
		DataTemplateSelector ValueTemplateSelector { get; }

		/// <summary>
		/// Gets the type of the value accessed.
		/// </summary>
		Type ValueType { get; }
	}
}
