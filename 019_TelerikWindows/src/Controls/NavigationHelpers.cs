using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    internal static class NavigationElementExtensions
    {
        /// <summary>
        /// The transform from the element to the root of its visual tree.
        /// </summary>
        internal static GeneralTransform TransformToScreenRoot(this UIElement element)
        {
            Visual root = element;
            for (DependencyObject parent = VisualTreeHelper.GetParent(element); parent is Visual; parent = VisualTreeHelper.GetParent(parent))
            {
                root = (Visual)parent;
            }

            return element.TransformToAncestor(root);
        }
    }
}
