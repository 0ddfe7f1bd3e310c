using System.Windows;
using System.ComponentModel;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Helps setting the Dependency Property value.
	/// </summary>
	public class DesignerPropertiesHelper
	{
		/// <summary>
		/// Gets the is in design tool property.
		/// </summary>
		/// <param name="element">The dependency object element on which to get the property.</param>
		/// <returns>A new sample value.</returns>
		public static bool GetIsInDesignTool(DependencyObject element)
		{
			// Returns the framework's design-mode flag.
			return DesignerProperties.GetIsInDesignMode(element);
		}
	}
}
