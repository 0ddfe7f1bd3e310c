using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a base class for all standard value, property and miscellaneous data accessors.
	/// </summary>
	public abstract class DataAccessorBase : IDataAccessor, IDisposable, INotifyPropertyChanged
	{
		#region PropertyChanged Event
		
		private PropertyChangedEventHandler fPropertyChanged;
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		/// <remarks>This event is only raised for changes initiated within this data accessor and not external property changes.</remarks>
		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.fPropertyChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.fPropertyChanged -= value; }
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler handler = fPropertyChanged; // Thread safety
			if (handler != null) handler(this, e);
		}
		#endregion

		#region Public Properties and Methods

		/// <summary>
		/// Gets the description for the accessor.
		/// </summary>
		/// <value>The description for the accessor.</value>
		public abstract string Description
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has been disposed.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
		protected bool IsDisposed { get; private set; }

		/// <summary>
		/// Gets the display name for the accessor.
		/// </summary>
		/// <value>The display name for the accessor.</value>
		public abstract string DisplayName
		{
			get;
		}

		/// <summary>
		/// Gets the sorting importance for the accessor.
		/// </summary>
		/// <value>The sorting importance for the accessor.</value>
		public abstract PropertyGridSortImportance SortImportance
		{
			get;
		}

		#endregion

		#region Finalizer, Dispose, and Dispose(bool)

		/// <summary>
		///  Finalizes an instance of the <see cref="DataAccessorBase"/> class.
		/// </summary>
		~DataAccessorBase()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Disposes of any internal references and unregisters event handlers to reduce the likelihood of memory leaks.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes of any internal references and unregisters event handlers to reduce the likelihood of memory leaks.
		/// </summary>
		/// <param name="disposing">
		/// 	<c>true</c> if the object is being disposed; <c>false</c> if the object is being finalized.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			this.IsDisposed = true;
		}
		#endregion
	}
}
