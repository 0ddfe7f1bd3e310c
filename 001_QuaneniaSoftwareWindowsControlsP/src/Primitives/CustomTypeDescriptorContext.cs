using System;
using System.ComponentModel;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a custom <see cref="ITypeDescriptorContext"/> instance.
	/// </summary>
	internal sealed class CustomTypeDescriptorContext : ITypeDescriptorContext
	{
		private IContainer container;
		private object instance;
		private PropertyDescriptor propertyDescriptor;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomTypeDescriptorContext"/> class.
		/// </summary>
		public CustomTypeDescriptorContext()
		{
		}

		#endregion

		#region ITypeDescriptorContext Members

		/// <summary>
		/// Gets or sets the container representing this <c>TypeDescriptor</c> request.
		/// </summary>
		/// <returns>
		/// The <c>TypeDescriptor</c> for this particular request.
		/// </returns>
		public IContainer Container
		{
			get { return this.container; }
			set { this.container = value; }
		}

		/// <summary>
		/// Gets or sets the object that is connected with this type descriptor request.
		/// </summary>
		/// <value>The object that invokes the method on the <see cref="TypeConverter"/>.</value>
		public object Instance
		{
			get { return this.instance; }
			set { this.instance = value; }
		}
		
		/// <summary>
		/// Raises the component changed notification.
		/// </summary>
		/// <exception cref="NotSupportedException">N/A - this method is not supported.</exception>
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
		bool ITypeDescriptorContext.OnComponentChanging()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets or sets the <see cref="PropertyDescriptor"/> related to this context.
		/// </summary>
		/// <value>
		/// The <see cref="PropertyDescriptor"/> that describes the given context item; otherwise, null if there is no <c>PropertyDescriptor</c> associated with this context.
		/// </value>
		public PropertyDescriptor PropertyDescriptor
		{
			get { return this.propertyDescriptor; }
			set { this.propertyDescriptor = value; }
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
		object IServiceProvider.GetService(Type serviceType)
		{
			return null;
		}

		#endregion
	}
}
