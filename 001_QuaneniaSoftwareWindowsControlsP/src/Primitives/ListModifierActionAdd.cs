using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an action that adds a value to the list.
	/// </summary>
	/// <typeparam name="T">The type of item in the list.</typeparam>
	[ContentProperty("Item")]
	public class ListModifierActionAdd<T> : ListModifierActionBase<T>
	{
		private T fItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionAdd&lt;T&gt;"/> class.
		/// </summary>
		public ListModifierActionAdd()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionAdd&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="item">The item of the action.</param>
		public ListModifierActionAdd(T item)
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
			parent.Add(this.Item);
		}
	}
}
