using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a base class for types that modify existing lists.
	/// </summary>
	/// <typeparam name="T">The type of item in the list.</typeparam>
	[ContentProperty("Actions")]
	public class ListModifier<T>
	{
		private ListModifierActionCollection<T> fActions;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifier&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="parent">The list that the modifier works on.</param>
		/// <exception cref="ArgumentNullException"><paramref name="parent"/> is <c>null</c>.</exception>
		public ListModifier(IList<T> parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			this.Actions = new ListModifierActionCollection<T>(parent);
		}

		/// <summary>
		/// Gets or sets the actions that modify the list.
		/// </summary>
		/// <value>A <see cref="ListModifierActionCollection&lt;T&gt;"/> instance.</value>
		public ListModifierActionCollection<T> Actions
		{
			get { return this.fActions;  }
			private set { this.fActions = value;  }
		}
	}
}
