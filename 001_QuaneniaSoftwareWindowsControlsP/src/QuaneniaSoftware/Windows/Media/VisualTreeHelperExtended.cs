using System;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Media {

	/// <summary>
	/// Provides helper methods for the visual tree.
	/// </summary>
	public static class VisualTreeHelperExtended {

		/// <summary>
		/// Returns the nearest ancestor of an element that is of the specified type.
		/// </summary>
		/// <param name="obj">The element to start from; it is not tested itself.</param>
		/// <param name="type">The type (class or interface) to look for.</param>
		/// <returns>The ancestor found, or <c>null</c>.</returns>
		public static object GetAncestor(DependencyObject obj, Type type) {
			return (obj != null) ? GetCurrentOrAncestor(GetParent(obj), type) : null;
		}

		/// <summary>
		/// Returns the element itself or its nearest ancestor that is of the specified type.
		/// An element also stands for the data it shows: its <see cref="FrameworkElement.DataContext"/> is tested after it.
		/// </summary>
		/// <param name="obj">The element to start from.</param>
		/// <param name="type">The type (class or interface) to look for.</param>
		/// <returns>The element, data or ancestor found, or <c>null</c>.</returns>
		public static object GetCurrentOrAncestor(DependencyObject obj, Type type) {
			if (type == null)
				throw new ArgumentNullException("type");
			for (DependencyObject current = obj; current != null; current = GetParent(current)) {
				if (type.IsInstanceOfType(current))
					return current;
				FrameworkElement element = current as FrameworkElement;
				if ((element != null) && (type.IsInstanceOfType(element.DataContext)))
					return element.DataContext;
			}
			return null;
		}

		private static DependencyObject GetParent(DependencyObject obj) {
			if ((obj is Visual) || (obj is System.Windows.Media.Media3D.Visual3D)) {
				DependencyObject parent = VisualTreeHelper.GetParent(obj);
				if (parent != null)
					return parent;
			}
			return LogicalTreeHelper.GetParent(obj);
		}
	}
}
