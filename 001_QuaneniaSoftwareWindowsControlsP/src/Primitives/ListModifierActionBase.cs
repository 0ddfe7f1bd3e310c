using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a base class for actions to be performed on a <see cref="ListModifier&lt;T&gt;"/>.
	/// </summary>
	/// <typeparam name="T">The type of item in the list.</typeparam>
	public abstract class ListModifierActionBase<T>
	{
		/// <summary>
		/// Performs the action.
		/// </summary>
		protected internal abstract void PerformAction(IList<T> parent);
	}
}
