using System;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a style to be applied.
	/// </summary>
	public class PropertyEditorStyle
	{
		private object fKey;
		private Style fStyle;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyEditorStyle"/> class.
		/// </summary>
		public PropertyEditorStyle()
		{
		}

		/// <summary>
		/// Gets or sets the key that references the style.
		/// </summary>
		/// <value>An <see cref="Object"/> representing the key.</value>
		public object Key
		{
			get { return this.fKey; }
			set { this.fKey = value; }
		}

		/// <summary>
		/// Gets or sets the style to be applied.
		/// </summary>
		/// <value>A <see cref="Style"/> to apply.</value>
		public Style Style
		{
			get { return this.fStyle; }
			set { this.fStyle = value; }
		}
	}
}
