using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors
{
	/// <summary>
	/// Represents an action that removes a PropertyEditor from the list.  This type is typically used in XAML.
	/// </summary>
	public class PropertyEditorsModifierActionRemove : ListModifierActionRemove<PropertyEditor>
	{

	}
}
