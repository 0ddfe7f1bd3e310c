using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>Represents a property.</summary>
	public class CategoryEditorProperty {

		private string name;
		private Type type;

		/// <summary>Initializes a new instance of the <see cref="CategoryEditorProperty"/> class.</summary>
		public CategoryEditorProperty() {
		}

		/// <summary>Initializes a new instance of the <see cref="CategoryEditorProperty"/> class.</summary>
		/// <param name="name">The name of the property match.</param>
		/// <param name="type">The type of the property match.</param>
		public CategoryEditorProperty(string name, Type type) {
			PropertyName = name;
			PropertyType = type;
		}

		/// <summary>Gets or sets the name of the property.</summary>
		/// <value>A <see cref="String"/> object.</value>
		public string PropertyName {
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>Gets or sets the type of the property.</summary>
		/// <value>A <see cref="Type"/> object.</value>
		public Type PropertyType {
			get { return this.type; }
			set { this.type = value; }
		}
	}

}
