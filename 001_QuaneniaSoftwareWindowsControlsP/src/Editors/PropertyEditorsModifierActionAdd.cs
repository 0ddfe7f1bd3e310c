using System.Windows.Controls;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors
{
	/// <summary>
	/// Represents an action that adds a PropertyEditor to the list.  This type is typically used in XAML.
	/// </summary>
	public class PropertyEditorsModifierActionAdd : ListModifierActionAdd<PropertyEditor>
	{

	}
}
