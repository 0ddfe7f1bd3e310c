using System;
using QuaneniaSoftware.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors
{
	/// <summary>
	/// A collection of <see cref="PropertyEditor"/> objects.
	/// </summary>
	public class PropertyEditorCollection : DeferrableObservableCollection<PropertyEditor>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyEditorCollection"/> class.
		/// </summary>
		public PropertyEditorCollection()
			: base()
		{

		}

		/// <summary>
		/// Removes the <see cref="PropertyEditor"/> objects with the specified matching criteria.
		/// </summary>
		/// <param name="name">The name of the property or <c>null</c>.</param>
		/// <param name="type">The type of the property or <c>null</c>.</param>
		private void RemoveByCriteria(string name, Type type)
		{
			for (int index = this.Count - 1; index >= 0; index--)
			{
				PropertyEditor temp = this[index];
				if ((temp != null) && ((name == null) || (temp.PropertyName == name)) && ((type == null) || (temp.PropertyType == type)))
					this.RemoveAt(index);
			}
		}

		/// <summary>
		/// Returns the PropertyEditor whose <see cref="PropertyEditor.PropertyName"/> matches the specified name and specified type that best matches.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <returns>The PropertyEditor or <c>null</c>.</returns>
		public PropertyEditor GetNameEditor(string name, Type type)
		{
			PropertyEditor result = null;
			int resultOrder = int.MaxValue;
			foreach (PropertyEditor temp in this)
			{
				if (temp != null)
					if ((temp.NameTemplate != null) || (temp.NameTemplateKey != null) || (temp.NameTemplateSelector != null))
					{
						int tempOrder = temp.GetMatchOrder(name, type);
						if ((tempOrder <= resultOrder) && (tempOrder < int.MaxValue))
						{
							resultOrder = tempOrder;
							result = temp;
						}
					}
			}

			return result;
		}

		/// <summary>
		/// Returns the PropertyEditor whose <see cref="PropertyEditor.PropertyName"/> matches the specified name and specified type that best matches.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <returns>The PropertyEditor or <c>null</c>.</returns>
		public PropertyEditor GetValueEditor(string name, Type type)
		{
			PropertyEditor result = null;
			int resultOrder = int.MaxValue;
			foreach (PropertyEditor temp in this)
			{
				if (temp != null)
					if ((temp.ValueTemplate != null) || (temp.ValueTemplateKey != null) || (temp.ValueTemplateSelector != null))
					{
						int tempOrder = temp.GetMatchOrder(name, type);
						if ((tempOrder <= resultOrder) && (tempOrder < int.MaxValue))
						{
							resultOrder = tempOrder;
							result = temp;
						}
					}
			}

			return result;
		}

		/// <summary>
		/// Removes the <see cref="PropertyEditor"/> objects with the specified name.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="name"/> is <c>null</c>.</exception>
		public void Remove(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			this.RemoveByCriteria(name, null);
		}

		/// <summary>
		/// Removes the <see cref="PropertyEditor"/> objects with the specified type.
		/// </summary>
		/// <param name="type">The type of the property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is <c>null</c>.</exception>
		public void Remove(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			this.RemoveByCriteria(null, type);
		}

		/// <summary>
		/// Removes the PropertyEditor whose <see cref="PropertyEditor.PropertyName"/> matches the specified name and specified type.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="name"/> is <c>null</c>.-or-<paramref name="type"/> is <c>null</c>.</exception>
		public void Remove(string name, Type type)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			if (type == null)
				throw new ArgumentNullException("type");

			this.RemoveByCriteria(name, type);
		}
	}
}
