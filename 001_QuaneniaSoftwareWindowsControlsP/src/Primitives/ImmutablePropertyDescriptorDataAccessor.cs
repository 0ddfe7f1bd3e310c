using System;
using System.Collections;
using System.ComponentModel;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Provides a base implementation for a <see cref="PropertyDescriptor"/>-driven data accessor for an immutable object item.
	/// </summary>
	public class ImmutablePropertyDescriptorDataAccessor : PropertyDescriptorDataAccessorBase
	{

		// Fields
		private IPropertyDataAccessor parent;
		private PropertyDescriptor propertyDescriptor;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImmutablePropertyDescriptorDataAccessor"/> class.
		/// </summary>
		/// <param name="parent">A <see cref="IPropertyDataAccessor"/> that represents the parent.</param>
		/// <param name="propertyDescriptor">The <see cref="PropertyDescriptor"/> instance used to provide information about the item within this accessor.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="propertyDescriptor"/> is null.</exception>
		public ImmutablePropertyDescriptorDataAccessor(IPropertyDataAccessor parent, PropertyDescriptor propertyDescriptor)
		{
			// Validate the parameters
			if (parent == null) throw new ArgumentNullException("parent");
			if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");

			// Set local members
			this.parent = parent;
			this.propertyDescriptor = propertyDescriptor;

			// Hook property changed events on the parent if it supports it
			INotifyPropertyChanged notifyParentObject = parent as INotifyPropertyChanged;
			if (notifyParentObject != null)
				notifyParentObject.PropertyChanged += new PropertyChangedEventHandler(this.OnParentPropertyChanged);
		}

		/// <summary>
		/// Releases the unmanaged resources used by this instance and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (!this.IsDisposed)
			{
				// Unhook parent property changed events
				INotifyPropertyChanged notifyParentObject = this.parent as INotifyPropertyChanged;
				if (notifyParentObject != null)
					notifyParentObject.PropertyChanged -= new PropertyChangedEventHandler(this.OnParentPropertyChanged);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets the <see cref="PropertyDescriptor"/> instance used to provide information about the item within this accessor.
		/// </summary>
		/// <value>The <see cref="PropertyDescriptor"/> instance used to provide information about the item within this accessor.</value>
		public override PropertyDescriptor PropertyDescriptor
		{
			get { return this.propertyDescriptor; }
		}

		/// <summary>
		/// Gets the <see cref="IPropertyDataAccessor"/> that represents the parent.
		/// </summary>
		/// <value>The <see cref="IPropertyDataAccessor"/> that represents the parent.</value>
		public override IPropertyDataAccessor Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// Gets the target instance on which this accessor allows data access.
		/// </summary>
		/// <value>The target instance on which this accessor allows data access.</value>
		public override object Target
		{
			get { return this.Parent.Value; }
		}

		/// <summary>
		/// Gets or sets the value the accessor provides access to.
		/// </summary>
		/// <value>The value the accessor provides access to.</value>
		protected override object ValueInternal
		{
			get
			{
				return this.PropertyDescriptor.GetValue(this.Target);
			}
			set
			{
				// Get the converter
				TypeConverter converter = this.Converter;
				if (converter != null)
				{
					if ((value != null) && converter.CanConvertFrom(this, value.GetType()))
						value = converter.ConvertFrom(this, null, value);
				}

				// Get the parent converter, which is used to recreate the immutable parent object
				TypeConverter parentConverter = this.Parent.Converter;
				if (parentConverter == null)
					return;

				// Collect the property values of the parent, substituting the new value
				ITypeDescriptorContext parentContext = this.Parent as ITypeDescriptorContext;
				PropertyDescriptorCollection properties = parentConverter.GetProperties(parentContext, this.Target);
				IDictionary propertyValues = new Hashtable(properties.Count);
				for (int index = 0; index < properties.Count; index++)
				{
					if ((this.ValueName != null) && this.ValueName.Equals(properties[index].Name))
						propertyValues[properties[index].Name] = value;
					else
						propertyValues[properties[index].Name] = properties[index].GetValue(this.Target);
				}

				// Replace the parent value with a new instance
				this.Parent.Value = parentConverter.CreateInstance(parentContext, propertyValues);
			}
		}

		/// <summary>
		/// Handles when a property changes on the parent object.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">A <see cref="PropertyChangedEventArgs"/> that contains event data.</param>
		private void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Value")
			{
				this.OnIsModifiedChanged();
				this.OnValueChanged();
			}
		}
	}
}
