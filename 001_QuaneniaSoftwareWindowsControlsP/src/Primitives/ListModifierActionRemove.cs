using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an action that removes a value from the list.
	/// </summary>
	/// <typeparam name="T">The type of item in the list.</typeparam>
	[ContentProperty("Item")]
	public class ListModifierActionRemove<T> : ListModifierActionBase<T>
	{
		private T fItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionRemove&lt;T&gt;"/> class.
		/// </summary>
		public ListModifierActionRemove()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionRemove&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="item">The item of the action.</param>
		public ListModifierActionRemove(T item)
		{
			this.Item = item;
		}

		/// <summary>
		/// Gets or sets the item of the action.
		/// </summary>
		/// <value>The item of the action.</value>
		public T Item
		{
			get { return this.fItem;  }
			set { this.fItem = value;  }
		}

		/// <summary>
		/// Performs the action.
		/// </summary>
		protected internal override void PerformAction(System.Collections.Generic.IList<T> parent)
		{
			parent.Remove(this.Item);
		}
	}
}
