// Stands in for the visual-tree helper of the WPF control suite, which can't be had here.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
	public static class ChildrenOfTypeExtensions
	{
		/// <summary>
		/// Every descendant of the element in the visual tree that is a T, depth first in child
		/// order.
		/// </summary>
		public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
		{
			int count = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < count; i++)
			{
				var child = VisualTreeHelper.GetChild(element, i);
				if (child is T)
				{
					yield return (T)child;
				}

				foreach (var descendant in ChildrenOfType<T>(child))
				{
					yield return descendant;
				}
			}
		}
	}
}
