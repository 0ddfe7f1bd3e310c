using System.Collections.Generic;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an action that clears a list.
	/// </summary>
	/// <typeparam name="T">The type of item in the list.</typeparam>
	public class ListModifierActionClear<T> : ListModifierActionBase<T>
	{
		/// <summary>
		/// Performs the action.
		/// </summary>
		protected internal override void PerformAction(IList<T> parent)
		{
			parent.Clear();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionClear&lt;T&gt;"/> class.
		/// </summary>
		public ListModifierActionClear() { }
	}
}
