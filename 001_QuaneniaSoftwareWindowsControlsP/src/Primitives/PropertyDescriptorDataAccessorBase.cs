using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Provides a base implementation for a <see cref="PropertyDescriptor"/>-driven data accessor.
	/// </summary>
	public abstract class PropertyDescriptorDataAccessorBase : CachedPropertyDataAccessorBase, IDataErrorInfo, ITypeDescriptorContext
	{

		/// <summary>
		/// Gets the <see cref="PropertyDescriptor"/> instance used to provide information about the item within this accessor.
		/// </summary>
		/// <value>The <see cref="PropertyDescriptor"/> instance used to provide information about the item within this accessor.</value>
		public abstract PropertyDescriptor PropertyDescriptor { get; }

		#region IDataErrorInfo Members

		/// <summary>
		/// Gets an error message indicating what is wrong with this object.
		/// </summary>
		/// <value>
		/// An error message indicating what is wrong with this object. The default is an empty string ("").
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IDataErrorInfo.Error
		{
			get
			{
				IDataErrorInfo instanceAsDataErrorInfo = this.Target as IDataErrorInfo;
				if (instanceAsDataErrorInfo != null)
					return instanceAsDataErrorInfo.Error;

				return null;
			}
		}

		/// <summary>
		/// Gets the error message for the property with the given name.
		/// </summary>
		/// <returns>
		/// The error message for the property. The default is an empty string ("").
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IDataErrorInfo.this[string columnName]
		{
			get
			{
				IDataErrorInfo instanceAsDataErrorInfo = this.Target as IDataErrorInfo;
				if ((instanceAsDataErrorInfo != null) && (ValueName == columnName))
					return instanceAsDataErrorInfo[this.ValueName];

				return null;
			}
		}

		#endregion

		#region IServiceProvider Members

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>
		/// A service object of type service type.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		object IServiceProvider.GetService(Type serviceType)
		{
			return null;
		}

		#endregion

		#region ITypeDescriptorContext Members

		/// <summary>
		/// Gets the container representing this <c>TypeDescriptor</c> request.
		/// </summary>
		/// <returns>
		/// The <c>TypeDescriptor</c> for this particular request.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		IContainer ITypeDescriptorContext.Container
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the object that is connected with this type descriptor request.
		/// </summary>
		/// <value>The object that invokes the method on the <see cref="TypeConverter"/>.</value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		object ITypeDescriptorContext.Instance
		{
			get { return this.Target; }
		}

		/// <summary>
		/// Raises the component changed notification.
		/// </summary>
		/// <exception cref="NotSupportedException">N/A - this method is not supported.</exception>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void ITypeDescriptorContext.OnComponentChanged()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Raises the component changing notification.
		/// </summary>
		/// <returns>
		/// true if this object can be changed; otherwise, false.
		/// </returns>
		/// <exception cref="NotSupportedException">N/A - this method is not supported.</exception>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool ITypeDescriptorContext.OnComponentChanging()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the <see cref="PropertyDescriptor"/> related to this context.
		/// </summary>
		/// <value>
		/// The <see cref="PropertyDescriptor"/> that describes the given context item; otherwise, null if there is no <c>PropertyDescriptor</c> associated with this context.
		/// </value>
		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
		{
			get { return this.PropertyDescriptor; }
		}

		#endregion

		/// <summary>
		/// Gets a value indicating whether this instance can reset.
		/// </summary>
		/// <value>
		/// true if this instance can reset; otherwise, false.
		/// </value>
		public override bool CanReset
		{
			get
			{
				return this.PropertyDescriptor.CanResetValue(this.Target);
			}
		}

		/// <summary>
		/// Gets the category of the item within this accessor.
		/// </summary>
		/// <value>The category of the item within this accessor.</value>
		protected override string CategoryInternal
		{
			get { return this.PropertyDescriptor.Category; }
		}

		/// <summary>
		/// Gets the <see cref="TypeConverter"/> used to convert the value.
		/// </summary>
		/// <value>The <see cref="TypeConverter"/> used to convert the value.</value>
		protected override TypeConverter ConverterInternal
		{
			get { return this.PropertyDescriptor.Converter ?? TypeDescriptor.GetConverter(this.ValueType); }
		}

		/// <summary>
		/// Gets the description of the item within this accessor.
		/// </summary>
		/// <value>The description of the item within this accessor.</value>
		protected override string DescriptionInternal
		{
			get { return this.PropertyDescriptor.Description; }
		}

		/// <summary>
		/// Gets the display name of the item within this accessor.
		/// </summary>
		/// <value>The display name of the item within this accessor.</value>
		protected override string DisplayNameInternal
		{
			get
			{
				string result = this.PropertyDescriptor.DisplayName;
				if (((System.ComponentModel.ParenthesizePropertyNameAttribute)this.PropertyDescriptor.Attributes[typeof(ParenthesizePropertyNameAttribute)]).NeedParenthesis)
					result = "(" + result + ")";
				return result;
			}
		}

		/// <summary>
		/// Gets whether the value allows only a few possible values.
		/// </summary>
		/// <value>Whether the value allows only a few possible values.</value>
		protected override bool IsLimitedToStandardValuesInternal
		{
			get 
			{ 
				TypeConverter converter = this.PropertyDescriptor.Converter;
				if (converter == null)
					return false;

				return converter.GetStandardValuesExclusive(this);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the item within this accessor is mergable.
		/// </summary>
		/// <value>Whether the item within this accessor is mergable.</value>
		protected override bool IsMergableInternal
		{
			get
			{
				MergablePropertyAttribute attribute = this.PropertyDescriptor.Attributes[typeof(MergablePropertyAttribute)] as MergablePropertyAttribute;
				return attribute.IsDefaultAttribute();
			}
		}

		/// <summary>
		/// Gets a value indicating whether the value has been modified from its default.
		/// </summary>
		/// <value>Whether the value has been modified from its default.</value>
		protected override bool IsModifiedInternal
		{
			get { return this.PropertyDescriptor.ShouldSerializeValue(this.Target); }
		}

		/// <summary>
		/// Gets a value indicating whether the item within this accessor is read-only.
		/// </summary>
		/// <value>Whether the item within this accessor is read-only.</value>
		protected override bool IsReadOnlyInternal
		{
			get { return this.PropertyDescriptor.IsReadOnly; }
		}

		/// <summary>
		/// Gets a template to use for the accessor name.
		/// </summary>
		/// <value>A template to use for the accessor name.</value>
		protected override DataTemplate NameTemplateInternal
		{
			get 
			{ 
				PropertyEditor editor = this.PropertyDescriptor.GetEditor(typeof(PropertyEditor)) as PropertyEditor;
				if (editor == null)
					return null;

				return editor.NameTemplate;
			}
		}

		/// <summary>
		/// Gets a resource key for a template to use for the accessor name.
		/// </summary>
		/// <value>A resource key for a template to use for the accessor name.</value>
		protected override object NameTemplateKeyInternal
		{
			get 
			{ 
				PropertyEditor editor = this.PropertyDescriptor.GetEditor(typeof(PropertyEditor)) as PropertyEditor;
				if (editor == null)
					return null;

				return editor.NameTemplateKey;
			}
		}

		/// <summary>
		/// Gets a template selector for a template to use for the accessor name.
		/// </summary>
		/// <value>A template selector for a template to use for the accessor name.</value>
		protected override DataTemplateSelector NameTemplateSelectorInternal
		{
			get 
			{ 
				PropertyEditor editor = this.PropertyDescriptor.GetEditor(typeof(PropertyEditor)) as PropertyEditor;
				if (editor == null)
					return null;

				return editor.NameTemplateSelector;
			}
		}

		/// <summary>
		/// Resets the accessor to its default value.
		/// </summary>
		public override void Reset()
		{
			// Reset the instance
			this.PropertyDescriptor.ResetValue(this.Target);

			// Raise change notifications
			this.OnCanResetChanged();
			this.OnIsModifiedChanged();
			this.OnValueChanged();
		}

		/// <summary>
		/// Gets a value indicating whether the parent should raise a PropertyChanged event when the value has changed.
		/// </summary>
		/// <value>Whether the parent should raise a PropertyChanged event when the value has changed.</value>
		protected override bool ShouldNotifyParent
		{
			get
			{
				NotifyParentPropertyAttribute attribute = this.PropertyDescriptor.Attributes[typeof(NotifyParentPropertyAttribute)] as NotifyParentPropertyAttribute;
				return !attribute.IsDefaultAttribute();
			}
		}

		/// <summary>
		/// Gets an <see cref="IEnumerable"/> instance containing members from which to select the value of the item within this accessor.
		/// </summary>
		/// <value>An <see cref="IEnumerable"/> instance containing members from which to select the value of the item within this accessor.</value>
		protected override IEnumerable StandardValuesInternal
		{
			get
			{ 
				// Get the converter
				TypeConverter converter = this.Converter;
				if ((converter != null) && (converter.GetStandardValuesSupported(this)))
				{
					// Retrieve standard values from the type converter
					ICollection standardValues = converter.GetStandardValues(this);
					if ((standardValues != null) && (standardValues.Count > 0))
					{
						object[] result = new object[standardValues.Count];
						standardValues.CopyTo(result, 0);
						return result;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the name of the value.
		/// </summary>
		/// <value>The name of the value.</value>
		protected override string ValueNameInternal
		{
			get { return this.PropertyDescriptor.Name ?? string.Empty; }
		}

		/// <summary>
		/// Gets a template to use for the accessor value.
		/// </summary>
		/// <value>A template to use for the accessor value.</value>
		protected override DataTemplate ValueTemplateInternal
		{
			get 
			{ 
				PropertyEditor editor = this.PropertyDescriptor.GetEditor(typeof(PropertyEditor)) as PropertyEditor;
				if (editor == null)
					return null;

				return editor.ValueTemplate;
			}
		}

		/// <summary>
		/// Gets a resource key for a template to use for the accessor value.
		/// </summary>
		/// <value>A resource key for a template to use for the accessor value.</value>
		protected override object ValueTemplateKeyInternal
		{
			get 
			{ 
				PropertyEditor editor = this.PropertyDescriptor.GetEditor(typeof(PropertyEditor)) as PropertyEditor;
				if (editor == null)
					return null;

				return editor.ValueTemplateKey;
			}
		}

		/// <summary>
		/// Gets a template selector for a template to use for the accessor value.
		/// </summary>
		/// <value>A template selector for a template to use for the accessor value.</value>
		protected override DataTemplateSelector ValueTemplateSelectorInternal
		{
			get 
			{ 
				PropertyEditor editor = this.PropertyDescriptor.GetEditor(typeof(PropertyEditor)) as PropertyEditor;
				if (editor == null)
					return null;

				return editor.ValueTemplateSelector;
			}
		}

		/// <summary>
		/// Gets the <see cref="Type"/> of the value the accessor provides access to.
		/// </summary>
		/// <value>The <see cref="Type"/> of the value the accessor provides access to.</value>
		protected override Type ValueTypeInternal
		{
			get { return this.PropertyDescriptor.PropertyType; }
		}
	}
}
