using System;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an action that sets a value at a specified index.
	/// </summary>
	/// <typeparam name="T">The type of item in the list.</typeparam>
	[ContentProperty("Item")]
	public class ListModifierActionSet<T> : ListModifierActionBase<T>
	{
		private int fIndex;
		private T fItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionSet&lt;T&gt;"/> class.
		/// </summary>
		public ListModifierActionSet()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionSet&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="index">The zero-based index of the element in the collection to set.</param>
		/// <param name="item">The item of the action.</param>
		public ListModifierActionSet(int index, T item)
		{
			this.Index = index;
			this.Item = item;
		}

		/// <summary>
		/// Gets or sets the zero-based index of the element in the collection to set.
		/// </summary>
		/// <value>The zero-based index of the element in the collection to set.</value>
		public int Index
		{
			get { return this.fIndex;  }
			set { this.fIndex = value;  }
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
			parent[this.Index] = this.Item;
		}
	}
}
