using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Provides the base class for an <see cref="IPropertyDataAccessor"/> that applies caching to each property.
	/// </summary>
	public abstract class CachedPropertyDataAccessorBase : PropertyDataAccessorBase {

		private enum Flags {

			// Cached property values
			Category,
			Converter,
			Description,
			DisplayName,
			IsLimitedToStandardValues,
			IsMergable,
			IsModified,
			IsReadOnly,
			NameTemplate,
			NameTemplateKey,
			NameTemplateSelector,
			SortImportance,
			StandardValues,
			StandardValuesAsStrings,
			Value,
			ValueAsString,
			ValueName,
			Values,
			ValueTemplate,
			ValueTemplateKey,
			ValueTemplateSelector,
			ValueType,

		}

		private string category;
		private TypeConverter converter;
		private string description;
		private string displayName;
		private bool isLimitedToStandardValues;
		private bool isMergable = true;
		private bool isModified;
		private bool isReadOnly;
		private DataTemplate nameTemplate;
		private object nameTemplateKey;
		private DataTemplateSelector nameTemplateSelector;
		private PropertyGridSortImportance sortImportance = PropertyGridSortImportance.Properties;
		private System.Collections.IEnumerable standardValues;
		private IEnumerable<string> standardValuesAsStrings;
		private object value;
		private string valueAsString;
		private string valueName;
		private object[] values;
		private System.Windows.DataTemplate valueTemplate;
		private object valueTemplateKey;
		private DataTemplateSelector valueTemplateSelector;
		private Type valueType;
		private System.Collections.BitArray flags = new System.Collections.BitArray(64);
		
		/// <summary>
		/// Gets the category of the property.
		/// </summary>
		/// <value>
		/// The category of the property.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override string Category {
			get {
				if (!this.flags.Get((int)Flags.Category)) {
					this.category = this.CategoryInternal;
					this.flags.Set((int)Flags.Category, true);
				}
				return this.category;
			}
		}
		
		/// <summary>
		/// Returns the category of the property.
		/// </summary>
		protected virtual string CategoryInternal {
			get { return null; }
		}
		
		/// <summary>
		/// Gets the <see cref="TypeConverter"/> to apply.
		/// </summary>
		/// <value>
		/// The <see cref="TypeConverter"/> used to convert the value to it string representation.
		/// </value>
		public override TypeConverter Converter {
			get {
				if (!this.flags.Get((int)Flags.Converter)) {
					this.converter = this.ConverterInternal;
					this.flags.Set((int)Flags.Converter, true);
				}
				return this.converter;
			}
		}
		
		/// <summary>
		/// Returns the <see cref="TypeConverter"/> to apply.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		protected virtual TypeConverter ConverterInternal {
			get {
				object value = this.Value;
				if (value != null) return TypeDescriptor.GetConverter(value);
				Type type = this.ValueType;
				if (type != null) return TypeDescriptor.GetConverter(type);
				return null;
			}
		}
		
		/// <summary>
		/// Converts the specified string to a value.
		/// </summary>
		/// <param name="value">The string value to convert.</param>
		/// <returns>
		/// The converted value.
		/// </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="converter")]
		protected virtual object ConvertFromString(string value) {
			TypeConverter converter = this.Converter;
			if ((converter != null) && converter.CanConvertFrom(this as ITypeDescriptorContext, typeof(string)))
				return converter.ConvertFrom(this as ITypeDescriptorContext, null, value);
			return null;
		}
		
		/// <summary>
		/// Converts the specified value to a string.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string value.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="converter")]
		protected virtual string ConvertToString(object value) {
			TypeConverter converter = this.Converter;
			ITypeDescriptorContext context = this as ITypeDescriptorContext;

			if (converter != null) {
				bool success = false;
				bool needsInstanceContext = false;
				if ((converter is KeyConverter) || 
					(converter is ModifierKeysConverter) || 
					(converter is MouseActionConverter) || 
					(converter is GeometryConverter) || 
					(converter is MouseGestureConverter) || 
					(converter is BrushConverter) || 
					(converter is KeyGestureConverter) || 
					(converter is InputScopeNameConverter) || 
					(converter is FontFamilyConverter) || 
					(converter is ImageSourceConverter) || 
					(converter is TransformConverter) || 
					(converter is PathFigureCollectionConverter)) needsInstanceContext = true;
				else {
					try {
						success = converter.CanConvertTo(context, typeof(string));
					}
					catch (ArgumentException) { needsInstanceContext = true; }
					catch { }
				}
				if (needsInstanceContext && !success) {
					try {
                        CustomTypeDescriptorContext instanceContext = new CustomTypeDescriptorContext() { Container = context == null ? null : context.Container, Instance = value, PropertyDescriptor = context == null ? null : context.PropertyDescriptor };
						success = converter.CanConvertTo(instanceContext, typeof(string));
					}
					catch { }
				}
				if (success) {
					try {
						return (string)converter.ConvertTo(context, null, value, typeof(string));
					}
					catch { }
				}
			}

			if (value == null) return null;
			return value.ToString();
		}

		/// <summary>
		/// Gets the description of the property.
		/// </summary>
		/// <value>
		/// The description of the property.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override string Description {
			get {
				if (!this.flags.Get((int)Flags.Description)) {
					this.description = this.DescriptionInternal;
					this.flags.Set((int)Flags.Description, true);
				}
				return this.description;
			}
		}

		/// <summary>
		/// Returns the description of the property.
		/// </summary>
		protected virtual string DescriptionInternal {
			get { return null; }
		}

		/// <summary>
		/// Gets the name to render in the grid.
		/// </summary>
		/// <value>
		/// The name to render in the grid.
		/// </value>
		public override string DisplayName {
			get {
				if (!this.flags.Get((int)Flags.DisplayName)) {
					this.displayName = this.DisplayNameInternal;
					this.flags.Set((int)Flags.DisplayName, true);
				}
				return this.displayName;
			}
		}

		/// <summary>
		/// Returns the name to render in the grid.
		/// </summary>
		protected virtual string DisplayNameInternal {
			get { return this.ValueName; }
		}
		
		/// <summary>
		/// Gets a value indicating whether values must be standard values only.
		/// </summary>
		/// <value>
		/// <c>True</c> if the value must be a standard value only; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// If the value is <c>true</c>, then editing must be as a drop-down list or other form of limited value selection.
		/// </remarks>
		public override bool IsLimitedToStandardValues {
			get {
				if (!this.flags.Get((int)Flags.IsLimitedToStandardValues)) {
					this.isLimitedToStandardValues = this.IsLimitedToStandardValuesInternal;
					this.flags.Set((int)Flags.IsLimitedToStandardValues, true);
				}
				return this.isLimitedToStandardValues;
			}
		}

		/// <summary>
		/// Returns a value indicating whether values must be standard values only.
		/// </summary>
		/// <value>
		/// <c>True</c> if the value must be a standard value only; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// If the value is <c>true</c>, then editing must be as a drop-down list or other form of limited value selection.
		/// </remarks>
		protected abstract bool IsLimitedToStandardValuesInternal { get; }

		/// <summary>
		/// Gets a value indicating whether multiple values that can be edited together are cached.
		/// </summary>
		/// <value>
		/// <c>True</c> if the values can be merged; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// The default value is <c>true</c>.
		/// </remarks>
		public override bool IsMergable {
			get {
				if (!this.flags.Get((int)Flags.IsMergable)) {
					this.isMergable = this.IsMergableInternal;
					this.flags.Set((int)Flags.IsMergable, true);
				}
				return this.isMergable;
			}
		}

		/// <summary>
		/// Returns a value indicating whether multiple values that can be edited together are cached.
		/// </summary>
		/// <value>
		/// <c>True</c> if the values can be merged; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// If this value returns <c>false</c>, multiple values cannot be edited at once.  If this returns <c>true</c>, multiple values can be edited as a group.
		/// </remarks>
		protected abstract bool IsMergableInternal { get; }

		/// <summary>
		/// Gets a value indicating whether the property is modified.
		/// </summary>
		/// <value>
		/// <c>True</c> if the property is modified; otherwise, <c>false</c>.
		/// </value>
		public override bool IsModified {
			get {
				if (!this.flags.Get((int)Flags.IsModified)) {
					this.isModified = this.IsModifiedInternal;
					this.flags.Set((int)Flags.IsModified, true);
				}
				return this.isModified;
			}
		}
		
		/// <summary>
		/// Returns a value indicating whether the property is modified.
		/// </summary>
		/// <value>
		/// <c>True</c> if the property is modified; otherwise, <c>false</c>.
		/// </value>
		protected abstract bool IsModifiedInternal { get; }
		
		/// <summary>
		/// Gets a value indicating whether the property is read only.
		/// </summary>
		/// <value>
		/// <c>True</c> if the property is read only; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// The default value is <c>false</c>.
		/// </remarks>
		public override bool IsReadOnly {
			get {
				if (!this.flags.Get((int)Flags.IsReadOnly)) {
					this.isReadOnly = this.IsReadOnlyInternal;
					this.flags.Set((int)Flags.IsReadOnly, true);
				}
				return this.isReadOnly;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the property is read only.
		/// </summary>
		/// <value>
		/// <c>True</c> if the property is read only; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// The default value is <c>false</c>.
		/// </remarks>
		protected abstract bool IsReadOnlyInternal { get; }

		/// <summary>
		/// Gets the name data template.
		/// </summary>
		/// <value>
		/// The name data template.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override System.Windows.DataTemplate NameTemplate {
			get {
				if (!this.flags.Get((int)Flags.NameTemplate)) {
					this.nameTemplate = this.NameTemplateInternal;
					this.flags.Set((int)Flags.NameTemplate, true);
				}
				return this.nameTemplate;
			}
		}
		
		/// <summary>
		/// Returns the name data template.
		/// </summary>
		/// <value>
		/// The name data template.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		protected virtual DataTemplate NameTemplateInternal {
			get { return null; }
		}

		/// <summary>
		/// Gets the name data template key.
		/// </summary>
		/// <value>
		/// The name data template key.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override object NameTemplateKey {
			get {
				if (!this.flags.Get((int)Flags.NameTemplateKey)) {
					this.nameTemplateKey = this.NameTemplateKeyInternal;
					this.flags.Set((int)Flags.NameTemplateKey, true);
				}
				return this.nameTemplateKey;
			}
		}

		/// <summary>
		/// Returns the name data template key.
		/// </summary>
		/// <value>
		/// The name data template key.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		protected virtual object NameTemplateKeyInternal {
			get { return null; }
		}
		
		/// <summary>
		/// Gets the name data template selector.
		/// </summary>
		/// <value>
		/// The name data template selector.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override DataTemplateSelector NameTemplateSelector {
			get {
				if (!this.flags.Get((int)Flags.NameTemplateSelector)) {
					this.nameTemplateSelector = this.NameTemplateSelectorInternal;
					this.flags.Set((int)Flags.NameTemplateSelector, true);
				}
				return this.nameTemplateSelector;
			}
		}
		
		/// <summary>
		/// Returns the name data template selector.
		/// </summary>
		/// <value>
		/// The name data template selector.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		protected virtual DataTemplateSelector NameTemplateSelectorInternal {
			get { return null; }
		}

		/// <summary>
		/// Called when the value returned from <see cref="IsEnabled"/> should be recalculated.
		/// </summary>
		protected void OnCanResetChanged() {
			this.OnPropertyChanged("IsEnabled");
		}
		
		/// <summary>
		/// Called when <see cref="IsModified"/> changes.
		/// </summary>
		protected void OnIsModifiedChanged() {
			this.flags.Set((int)Flags.IsModified, false);
			this.OnPropertyChanged("IsModified");
		}

		/// <summary>
		/// Called when the <see cref="Value"/> of the property has changed.
		/// </summary>
		public virtual void OnValueChanged() {
			this.flags.Set((int)Flags.Value, false);
			this.flags.Set((int)Flags.ValueAsString, false);
			this.OnPropertyChanged("Value");
			this.OnPropertyChanged("ValueAsString");
			this.OnValuesChanged();

			var parent = this.Parent;
			if (parent != null) {
				if (this.ShouldNotifyParent) parent.Refresh();
			}
		}

		/// <summary>
		/// Called when the values returned from <see cref="Value"/> and <see cref="Values"/> should be recalculated.
		/// </summary>
		protected void OnValuesChanged() {
			this.flags.Set((int)Flags.Values, false);
			this.OnPropertyChanged("Values");
		}
		
		/// <summary>
		/// Gets the parent object that owns the accessor.
		/// </summary>
		/// <value>
		/// The parent object that owns the accessor.
		/// </value>
		/// <remarks>
		/// The default value is <c>Null</c>.
		/// </remarks>
		public override IPropertyDataAccessor Parent {
			get { return null; }
		}
		
		/// <summary>
		/// Updates references and data bindings for the property.
		/// </summary>
		public override void Refresh() {
			this.OnValueChanged();
		}

		/// <summary>
		/// Gets a value indicating whether the parent should be notified after a change to the property changes.
		/// </summary>
		/// <value>
		/// <c>True</c> if the parent should be notified; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// The default value is <c>false</c>.  The implementation should override this and typically return <c>true</c> when the property is part of an immutable struct.
		/// </remarks>
		protected virtual bool ShouldNotifyParent {
			get { return false; }
		}
		
		/// <summary>
		/// Gets the sort importance of the property relative to others being sorted.
		/// </summary>
		/// <value>
		/// The sort importance of the property relative to others being sorted.
		/// </value>
		/// <remarks>
		/// The default value is <see cref="PropertyGridSortImportance.Properties"/>.
		/// </remarks>
		public override PropertyGridSortImportance SortImportance {
			get {
				if (!this.flags.Get((int)Flags.SortImportance)) {
					this.sortImportance = this.SortImportanceInternal;
					this.flags.Set((int)Flags.SortImportance, true);
				}
				return this.sortImportance;
			}
		}
		
		/// <summary>
		/// Returns the sort importance of the property relative to others being sorted.
		/// </summary>
		protected virtual PropertyGridSortImportance SortImportanceInternal {
			get { return PropertyGridSortImportance.Properties; }
		}

		/// <summary>
		/// Gets the standard values applicable to the property.
		/// </summary>
		/// <value>
		/// The standard values applicable to the property.
		/// </value>
		/// <remarks>
		/// If the value is <c>null</c>, there are no standard values.
		/// </remarks>
		public override System.Collections.IEnumerable StandardValues {
			get {
				if (!this.flags.Get((int)Flags.StandardValues)) {
					this.standardValues = this.StandardValuesInternal;
					this.flags.Set((int)Flags.StandardValues, true);
				}
				return this.standardValues;
			}
		}
		
		/// <summary>
		/// Returns the standard values applicable to the property.
		/// </summary>
		/// <value>
		/// The standard values applicable to the property.
		/// </value>
		/// <remarks>
		/// If the value is <c>null</c>, there are no standard values.
		/// </remarks>
		protected virtual System.Collections.IEnumerable StandardValuesInternal {
			get { return null; }
		}
		
		/// <summary>
		/// Gets the standard values that can be applied to the property as strings.
		/// </summary>
		/// <value>
		/// The standard values that can be applied to the property as strings.
		/// </value>
		/// <remarks>
		/// If the value is <c>null</c>, there are no standard values.
		/// </remarks>
		public override IEnumerable<string> StandardValuesAsStrings {
			get {
				if (!this.flags.Get((int)Flags.StandardValuesAsStrings)) {
					this.standardValuesAsStrings = this.StandardValuesAsStringsInternal;
					this.flags.Set((int)Flags.StandardValuesAsStrings, true);
				}
				return this.standardValuesAsStrings;
			}
		}

		/// <summary>
		/// Returns the standard values that can be applied to the property as strings.
		/// </summary>
		/// <value>
		/// The standard values that can be applied to the property as strings.
		/// </value>
		/// <remarks>
		/// If the value is <c>null</c>, there are no standard values.
		/// </remarks>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="standardValues")]
		protected virtual IEnumerable<string> StandardValuesAsStringsInternal {
			get {
				System.Collections.IEnumerable standardValues = this.StandardValuesInternal;
				if (standardValues != null) {
					List<string> result = new List<string>();
					foreach (object standardValue in standardValues) {
						string value = this.ConvertToString(standardValue);
						if (value != null) result.Add(value);
					}
					if (result.Count > 0) return result;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets/sets the value of the property.
		/// </summary>
		/// <value>
		/// The value of the property.
		/// </value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		public override object Value {
			get {
				if (!this.flags.Get((int)Flags.Value)) {
					this.value = this.ValueInternal;
					this.flags.Set((int)Flags.Value, true);
				}
				return this.value;
			}
			set { 
				this.ValueInternal = value; 
				this.OnValueChanged(); 
				this.OnIsModifiedChanged(); 
			}
		}

		/// <summary>
		/// Gets/sets the underlying value of the property.
		/// </summary>
		/// <value>
		/// The underlying value of the property.
		/// </value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		protected abstract object ValueInternal { get; set; }

		/// <summary>
		/// Gets a <see cref="string"/> that represents the <see cref="Value"/> of the property.
		/// </summary>
		/// <value>
		/// The string value of the property.
		/// </value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		public override string ValueAsString {
			get {
				if (!this.flags.Get((int)Flags.ValueAsString)) {
					this.valueAsString = this.ValueAsStringInternal;
					this.flags.Set((int)Flags.ValueAsString, true);
				}
				return this.valueAsString;
			}
			set { 
				this.ValueAsStringInternal = value; 
				this.OnValueChanged(); 
				this.OnIsModifiedChanged(); 
			}
		}
		
		/// <summary>
		/// Returns a <see cref="string"/> that represents the <see cref="Value"/> of the property.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="value")]
		protected virtual string ValueAsStringInternal {
			get { return this.ConvertToString(this.ValueInternal); }
			set { this.ValueInternal = this.ConvertFromString(value); }
		}

		/// <summary>
		/// Gets the descriptive value name.
		/// </summary>
		/// <value>
		/// The descriptive value name.
		/// </value>
		public override string ValueName {
			get {
				if (!this.flags.Get((int)Flags.ValueName)) {
					this.valueName = this.ValueNameInternal;
					this.flags.Set((int)Flags.ValueName, true);
				}
				return this.valueName;
			}
		}

		/// <summary>
		/// Gets a descriptive name to reference the value in general terms.
		/// </summary>
		/// <value>A descriptive name to reference the value in general terms.</value>
		protected abstract string ValueNameInternal { get; }

		/// <summary>
		/// Gets/sets the values of the property.
		/// </summary>
		/// <value>
		/// The values of the property.
		/// </value>
		public override object[] Values {
			get {
				if (!this.flags.Get((int)Flags.Values)) {
					this.values = this.ValuesInternal;
					this.flags.Set((int)Flags.Values, true);
				}
				return this.values;
			}
		}
		
		/// <summary>
		/// Gets/sets the values of the property.
		/// </summary>
		/// <value>
		/// The values of the property.
		/// </value>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		protected virtual object[] ValuesInternal {
			get { return new object[] { this.Value }; }
		}
		
		/// <summary>
		/// Gets the value data template.
		/// </summary>
		/// <value>
		/// The value data template.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override System.Windows.DataTemplate ValueTemplate {
			get {
				if (!this.flags.Get((int)Flags.ValueTemplate)) {
					this.valueTemplate = this.ValueTemplateInternal;
					this.flags.Set((int)Flags.ValueTemplate, true);
				}
				return this.valueTemplate;
			}
		}
		
		/// <summary>
		/// Returns the value data template.
		/// </summary>
		/// <value>
		/// The value data template.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		protected virtual DataTemplate ValueTemplateInternal {
			get { return null; }
		}

		/// <summary>
		/// Gets the value data template key.
		/// </summary>
		/// <value>
		/// The value data template key.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override object ValueTemplateKey {
			get {
				if (!this.flags.Get((int)Flags.ValueTemplateKey)) {
					this.valueTemplateKey = this.ValueTemplateKeyInternal;
					this.flags.Set((int)Flags.ValueTemplateKey, true);
				}
				return this.valueTemplateKey;
			}
		}

		/// <summary>
		/// Returns the value data template key.
		/// </summary>
		/// <value>
		/// The value data template key.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		protected virtual object ValueTemplateKeyInternal {
			get { return null; }
		}
		
		/// <summary>
		/// Gets the value data template selector.
		/// </summary>
		/// <value>
		/// The value data template selector.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		public override DataTemplateSelector ValueTemplateSelector {
			get {
				if (!this.flags.Get((int)Flags.ValueTemplateSelector)) {
					this.valueTemplateSelector = this.ValueTemplateSelectorInternal;
					this.flags.Set((int)Flags.ValueTemplateSelector, true);
				}
				return this.valueTemplateSelector;
			}
		}
		
		/// <summary>
		/// Returns the value data template selector.
		/// </summary>
		/// <value>
		/// The value data template selector.
		/// </value>
		/// <remarks>
		/// The default value is <c>null</c>.
		/// </remarks>
		protected virtual DataTemplateSelector ValueTemplateSelectorInternal {
			get { return null; }
		}

		/// <summary>
		/// Gets the type of the value for the property.
		/// </summary>
		/// <value>
		/// The type of the value for the property.
		/// </value>
		public override Type ValueType {
			get {
				if (!this.flags.Get((int)Flags.ValueType)) {
					this.valueType = this.ValueTypeInternal;
					this.flags.Set((int)Flags.ValueType, true);
				}
				return this.valueType;
			}
		}

		/// <summary>
		/// Returns the type of the value for the property.
		/// </summary>
		/// <value>
		/// The type of the value for the property.
		/// </value>
		protected abstract Type ValueTypeInternal { get; }
	}
}
