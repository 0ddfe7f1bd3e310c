using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {

	/// <summary>Represents a property item within a property grid.</summary>
	public class PropertyGridPropertyItem : PropertyGridItem, IPropertyDataAccessor {

		// Dependency properties

		/// <summary>Identifies the <see cref="CanReset"/> dependency property.</summary>
		public static readonly DependencyProperty CanResetProperty = DependencyProperty.Register("CanReset", typeof(bool?), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.OnPropertyChanged("CanReset");
		}, delegate(DependencyObject dependencyObject, object newValue) {
			if (newValue == null) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				if ((propertyItem.Value != null) && (propertyItem.DefaultValue != null))
					return !propertyItem.Value.Equals(propertyItem.DefaultValue);
				return (propertyItem.Value != null) || (propertyItem.DefaultValue != null);
			}
			return newValue;
		}));

		/// <summary>Identifies the <see cref="Category"/> dependency property.</summary>
		public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register("Category", typeof(string), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <see cref="DefaultValue"/> dependency property.</summary>
		public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(object), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.CoerceValue(CanResetProperty);
			propertyItem.CoerceValue(IsModifiedProperty);
			propertyItem.OnPropertyChanged("DefaultValue");
		}));

		/// <summary>Identifies the <see cref="IsLimitedToStandardValues"/> dependency property.</summary>
		public static readonly DependencyProperty IsLimitedToStandardValuesProperty = DependencyProperty.Register("IsLimitedToStandardValues", typeof(bool?), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.OnPropertyChanged("IsLimitedToStandardValues");
		}, delegate(DependencyObject dependencyObject, object newValue) {
			if (newValue == null) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				System.ComponentModel.TypeConverter converter = null;
				if (propertyItem.Value != null)
					converter = System.ComponentModel.TypeDescriptor.GetConverter(propertyItem.Value);
				else if (propertyItem.ValueType != null)
					converter = System.ComponentModel.TypeDescriptor.GetConverter(propertyItem.ValueType);
				if ((converter != null) && (converter.GetStandardValuesSupported())) return converter.GetStandardValuesExclusive();
				return false;
			}
			return newValue;
		}));

		/// <summary>Identifies the <see cref="IsModified"/> dependency property.</summary>
		public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register("IsModified", typeof(bool?), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.OnPropertyChanged("IsModified");
		}, delegate(DependencyObject dependencyObject, object newValue) {
			if (newValue == null) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				if (propertyItem.DefaultValue != null)
					return (propertyItem.Value != null) ? !propertyItem.DefaultValue.Equals(propertyItem.Value) : false;
				return (propertyItem.Value != null);
			}
			return newValue;
		}));

		/// <summary>Identifies the <see cref="IsReadOnly"/> dependency property.</summary>
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(false, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.OnPropertyChanged("IsReadOnly");
		}));

		/// <summary>Identifies the <see cref="NameTemplate"/> dependency property.</summary>
		public static readonly DependencyProperty NameTemplateProperty = DependencyProperty.Register("NameTemplate", typeof(DataTemplate), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <see cref="NameTemplateSelector"/> dependency property.</summary>
		public static readonly DependencyProperty NameTemplateSelectorProperty = DependencyProperty.Register("NameTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <see cref="StandardValues"/> dependency property.</summary>
		public static readonly DependencyProperty StandardValuesProperty = DependencyProperty.Register("StandardValues", typeof(IEnumerable), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.OnPropertyChanged("StandardValues");
		}, delegate(DependencyObject dependencyObject, object newValue) {
			if (newValue == null) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				System.ComponentModel.TypeConverter converter = (propertyItem.Value != null) ? System.ComponentModel.TypeDescriptor.GetConverter(propertyItem.Value) : ((propertyItem.ValueType != null) ? System.ComponentModel.TypeDescriptor.GetConverter(propertyItem.ValueType) : null);
				if (converter != null) {
					if (!converter.GetStandardValuesSupported()) return null;
					System.Collections.ICollection collection = converter.GetStandardValues();
					if ((collection!= null) && (collection.Count > 0)) {
						object[] standardValues = new object[collection.Count];
						collection.CopyTo(standardValues, 0);
						return standardValues;
					}
				}
				return null;
			}
			return newValue;
		}));

		/// <summary>Identifies the <see cref="Value"/> dependency property.</summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.CoerceValue(CanResetProperty);
			propertyItem.CoerceValue(IsLimitedToStandardValuesProperty);
			propertyItem.CoerceValue(IsModifiedProperty);
			propertyItem.CoerceValue(StandardValuesProperty);
			propertyItem.CoerceValue(ValueNameProperty);
			propertyItem.CoerceValue(ValueTypeProperty);
			((IPropertyDataAccessor)propertyItem).Refresh();
		}));

		/// <summary>Identifies the <see cref="ValueName"/> dependency property.</summary>
		public static readonly DependencyProperty ValueNameProperty = DependencyProperty.Register("ValueName", typeof(string), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.CoerceValue(DisplayNameProperty);
			propertyItem.OnPropertyChanged("ValueName");
		}, delegate(DependencyObject dependencyObject, object newValue) {
			if (newValue == null) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				if (propertyItem.Value != null) {
					System.Windows.Data.BindingExpression bindingExpression = propertyItem.GetBindingExpression(ValueProperty);
					if ((bindingExpression != null) && (bindingExpression.ParentBinding != null) && (bindingExpression.ParentBinding.Path != null))
						return bindingExpression.ParentBinding.Path.Path;
				}
				return null;
			}
			return newValue;
		}));

		/// <summary>Identifies the <see cref="ValueTemplate"/> dependency property.</summary>
		public static readonly DependencyProperty ValueTemplateProperty = DependencyProperty.Register("ValueTemplate", typeof(DataTemplate), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <see cref="ValueTemplateSelector"/> dependency property.</summary>
		public static readonly DependencyProperty ValueTemplateSelectorProperty = DependencyProperty.Register("ValueTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the <see cref="ValueType"/> dependency property.</summary>
		public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register("ValueType", typeof(Type), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
			propertyItem.CoerceValue(IsLimitedToStandardValuesProperty);
			propertyItem.CoerceValue(StandardValuesProperty);
			propertyItem.OnPropertyChanged("ValueType");
		}, delegate(DependencyObject dependencyObject, object newValue) {
			if (newValue == null) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				return (propertyItem.Value != null) ? propertyItem.Value.GetType() : null;
			}
			return newValue;
		}));

		// Cached delegates
		private static Converter<PropertyGridPropertyItem, string> cachedConverter;

		/// <summary>Initializes the <see cref="PropertyGridPropertyItem"/> class.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static PropertyGridPropertyItem() {
			DisplayNameProperty.OverrideMetadata(typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, delegate(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				propertyItem.OnPropertyChanged("DisplayName");
			}, delegate(DependencyObject dependencyObject, object newValue) {
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)dependencyObject;
				return newValue ?? propertyItem.ValueName;
			}));
		}

		#region CanReset

		/// <summary>Gets or sets whether the property can be reset.</summary>
		public virtual bool? CanReset {
			get { return (bool?)this.GetValue(CanResetProperty); }
			set { this.SetValue(CanResetProperty, value); }
		}

		/// <summary>Gets whether the property can be reset.</summary>
		bool IPropertyDataAccessor.CanReset {
			get { return (this.CanReset == true); }
		}

		#endregion

		#region Category

		/// <summary>Gets or sets the logical category of the property.</summary>
		public virtual string Category {
			get { return (string)this.GetValue(CategoryProperty); }
			set { this.SetValue(CategoryProperty, value); }
		}

		/// <summary>Returns the logical category of the property.</summary>
		/// <returns>The logical category of the property.</returns>
		string IPropertyDataAccessor.Category {
			get {
				if (cachedConverter == null) {
					cachedConverter = delegate(PropertyGridPropertyItem target) {
						return target.Category;
					};
				}
				Converter<PropertyGridPropertyItem, string> converter = cachedConverter;

				// Ensure we are running on the UI thread
				if (this.Dispatcher.CheckAccess()) {
					return converter(this);
				}
				else {
					return (string)this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, converter, this);
				}
			}
		}

		#endregion

		#region Converter

		/// <summary>Gets the converter to use for processing the value.</summary>
		/// <returns>The converter to use for the value.</returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		System.ComponentModel.TypeConverter IPropertyDataAccessor.Converter {
			get {
				Converter<PropertyGridPropertyItem, System.ComponentModel.TypeConverter> converter = delegate(PropertyGridPropertyItem target) {
					object value = Value;
					if (value != null) {
						return System.ComponentModel.TypeDescriptor.GetConverter(value);
					}
					else {
						System.Type valueType = this.ValueType;
						if (valueType != null) {
							return System.ComponentModel.TypeDescriptor.GetConverter(valueType);
						}
					}
					return null;
				};

				// Ensure we are running on the UI thread
				if (this.Dispatcher.CheckAccess()) return converter(this);
				else {
					return (System.ComponentModel.TypeConverter)this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, converter, this);
				}
			}
		}

		#endregion

		#region DefaultValue

		/// <summary>Gets or sets the default value of the property.</summary>
		public virtual object DefaultValue {
			get { return this.GetValue(DefaultValueProperty); }
			set { this.SetValue(DefaultValueProperty, value); }
		}

		#endregion

		#region IsLimitedToStandardValues

		/// <summary>Gets or sets whether the <see cref="Value"/> is limited to one of the <see cref="StandardValues"/>.</summary>
		public virtual bool? IsLimitedToStandardValues {
			get { return (bool?)this.GetValue(IsLimitedToStandardValuesProperty); }
			set { this.SetValue(IsLimitedToStandardValuesProperty, value); }
		}

		/// <summary>Returns whether the <see cref="Value"/> is limited to one of the <see cref="StandardValues"/>.</summary>
		/// <returns>
		/// Whether the <see cref="Value"/> is limited to one of the <see cref="StandardValues"/>.
		/// </returns>
		bool IPropertyDataAccessor.IsLimitedToStandardValues {
			get { return (this.IsLimitedToStandardValues == true); }
		}

		#endregion

		#region IsMergable

		/// <summary>Gets whether the property can be merged with other properties.</summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public bool IsMergable {
			get { return false; }
		}

		#endregion

		#region IsModified

		/// <summary>Gets or sets whether the property is modified.</summary>
		public virtual bool? IsModified {
			get { return (bool?)this.GetValue(IsModifiedProperty); }
			set { this.SetValue(IsModifiedProperty, value); }
		}

		/// <summary>Gets whether the property is modified.</summary>
		bool IPropertyDataAccessor.IsModified {
			get { return (this.IsModified == true); }
		}

		#endregion

		#region IsReadOnly

		/// <summary>Gets or sets whether the property is read-only.</summary>
		public virtual bool IsReadOnly {
			get { return (bool)this.GetValue(IsReadOnlyProperty); }
			set { this.SetValue(IsReadOnlyProperty, value); }
		}

		#endregion

		#region NameTemplate

		/// <summary>Gets or sets the <see cref="DataTemplate"/> to use for the name.</summary>
		public virtual DataTemplate NameTemplate {
			get { return (DataTemplate)this.GetValue(NameTemplateProperty); }
			set { this.SetValue(NameTemplateProperty, value); }
		}

		/// <summary>Gets the template key for the name.</summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public object NameTemplateKey {
			get { return null; }
		}

		#endregion

		#region NameTemplateSelector

		/// <summary>Gets or sets the <see cref="DataTemplateSelector"/> to use for the name.</summary>
		public virtual DataTemplateSelector NameTemplateSelector {
			get { return (DataTemplateSelector)this.GetValue(NameTemplateSelectorProperty); }
			set { this.SetValue(NameTemplateSelectorProperty, value); }
		}

		#endregion

		#region Parent

		/// <summary>Gets the parent accessor.</summary>
		/// <returns>The parent accessor.</returns>
		IPropertyDataAccessor IPropertyDataAccessor.Parent {
			get { return null; }
		}

		#endregion

		#region Refresh

		/// <summary>
		/// Invalidates the properties for the target, forcing an update of the value, category,
		/// converter, etc.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void IPropertyDataAccessor.Refresh() {
			this.OnPropertyChanged("Category");
			this.OnPropertyChanged("Converter");
			this.OnPropertyChanged("Value");
		}

		#endregion

		#region StandardValues

		/// <summary>Gets or sets the standard values from which the value can be chosen.</summary>
		public virtual IEnumerable StandardValues {
			get { return (IEnumerable)this.GetValue(StandardValuesProperty); }
			set { this.SetValue(StandardValuesProperty, value); }
		}

		/// <summary>Returns a collection of standard values that are applicable.</summary>
		/// <returns>A collection of standard values or null if there are no applicable values.</returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		IEnumerable<string> IPropertyDataAccessor.StandardValuesAsStrings {
			get {
				IEnumerable standardValues = this.StandardValues;
				if (standardValues != null) {
					List<string> valuesAsStrings = new List<string>();
					foreach(object value in standardValues) {
						string valueAsString = this.GetValueAsString(value);
						if (valueAsString != null) valuesAsStrings.Add(valueAsString);
					}
					return (valuesAsStrings.Count > 0) ? valuesAsStrings : null;
				}
				return null;
			}
		}

		#endregion

		#region Target

		/// <summary>Returns the object that the property exists on.</summary>
		/// <returns>The object that the property exists on.</returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		object IPropertyDataAccessor.Target {
			get { return null; }
		}

		#endregion

		#region Value

		/// <summary>Gets or sets the value of the property.</summary>
		public virtual object Value {
			get { return this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		/// <summary>Gets or sets the string value of the property.</summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IPropertyDataAccessor.ValueAsString {
			get { return this.GetValueAsString(this.Value); }
			set { this.Value = this.GetValueAsValue(value); }
		}

		/// <summary>Gets the value of the property.</summary>
		public object[] Values {
			get { return new object[] { this.Value }; }
		}

		/// <summary>Converts the specified string to a value using the current converter.</summary>
		/// <param name="value">The string to convert.</param>
		/// <returns>The converted value, or null if it cannot be converted.</returns>
		private object GetValueAsValue(string value) {
			System.ComponentModel.TypeConverter converter = ((IPropertyDataAccessor)this).Converter;
			if ((converter != null) && (converter.CanConvertFrom(typeof(string))))
				return converter.ConvertFrom(value);
			return null;
		}

		/// <summary>Converts the specified value to a string using the current converter.</summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>The string for the value, or null if the value is null.</returns>
		private string GetValueAsString(object value) {
			System.ComponentModel.TypeConverter converter = ((IPropertyDataAccessor)this).Converter;
			if ((converter != null) && (converter.CanConvertTo(typeof(string))))
				return (string)converter.ConvertTo(value, typeof(string));
			return (value != null) ? value.ToString() : null;
		}

		#endregion

		#region ValueName

		/// <summary>Gets or sets the name of the value.</summary>
		public virtual string ValueName {
			get { return (string)this.GetValue(ValueNameProperty); }
			set { this.SetValue(ValueNameProperty, value); }
		}

		#endregion

		#region ValueTemplate

		/// <summary>Gets or sets the <see cref="DataTemplate"/> to use for the value.</summary>
		public virtual DataTemplate ValueTemplate {
			get { return (DataTemplate)this.GetValue(ValueTemplateProperty); }
			set { this.SetValue(ValueTemplateProperty, value); }
		}

		/// <summary>Gets the template key for the value.</summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public object ValueTemplateKey {
			get { return null; }
		}

		#endregion

		#region ValueTemplateSelector

		/// <summary>Gets or sets the <see cref="DataTemplateSelector"/> to use for the value.</summary>
		public virtual DataTemplateSelector ValueTemplateSelector {
			get { return (DataTemplateSelector)this.GetValue(ValueTemplateSelectorProperty); }
			set { this.SetValue(ValueTemplateSelectorProperty, value); }
		}

		#endregion

		#region ValueType

		/// <summary>Gets or sets the type of the value.</summary>
		public virtual Type ValueType {
			get { return (Type)this.GetValue(ValueTypeProperty); }
			set { this.SetValue(ValueTypeProperty, value); }
		}

		#endregion

		#region Reset

		/// <summary>Resets the property to its <see cref="DefaultValue"/>.</summary>
		public virtual void Reset() {
			this.Value = this.DefaultValue;
		}

		#endregion
	}
}
