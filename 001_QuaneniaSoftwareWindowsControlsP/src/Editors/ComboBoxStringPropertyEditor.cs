using System;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {

	/// <summary>Represents an editor for combo box properties with strings as underlying data.</summary>
	public class ComboBoxStringPropertyEditor : PropertyEditor {

		#region Public Properties
		/// <summary>Gets or sets the template used to draw the value element of a property editor.</summary>
		/// <value>A <see cref="DataTemplate"/> object.</value>
		public override DataTemplate ValueTemplate {
			// SEE http://support.microsoft.com/kb/931557
			get { return null; }
			set { }
		}

		/// <summary>Gets or sets the template key used to draw the value element of a property editor.</summary>
		/// <value>An <see cref="Object"/> object.</value>
		public override object ValueTemplateKey {
			get { return BuiltinEditors.ComboBoxStringValueTemplateKey; }
		}

		/// <summary>Gets or sets the <see cref="System.Windows.Controls.DataTemplateSelector"/> used to draw the value element of a property editor.</summary>
		/// <value>A <see cref="System.Windows.Controls.DataTemplateSelector"/> object.</value>
		public override System.Windows.Controls.DataTemplateSelector ValueTemplateSelector {
			// SEE http://support.microsoft.com/kb/931557
			get { return null; }
			set { }
		}
		#endregion
	}

}
