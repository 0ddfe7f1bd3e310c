using System.Windows.Controls;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors
{
	/// <summary>
	/// Allows for the modification of the <see cref="BuiltinEditors.PropertyEditors"/> predefined collection.  This type is typically used in XAML.
	/// </summary>
	public class PropertyEditorsModifier : ListModifier<PropertyEditor>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyEditorsModifier"/> class.
		/// </summary>
		public PropertyEditorsModifier()
			: base(BuiltinEditors.PropertyEditors)
		{

		}
	}
}
