using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual tree only; null if none.
        /// </summary>
        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return (T)parent;
        }

        /// <summary>
        /// The element's ancestors, nearest first (visual parent first, else logical parent).
        /// </summary>
        public static IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            for (DependencyObject parent = GetParentObject(element); parent != null; parent = GetParentObject(parent))
            {
                yield return parent;
            }
        }

        /// <summary>
        /// The first visual descendant of type T (depth first); null if none.
        /// </summary>
        public static T FindChildByType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.ChildrenOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The generated containers of the items control's items that are of type T, in item order.
        /// </summary>
        public static IEnumerable<T> GetContainers<T>(this ItemsControl itemsControl) where T : DependencyObject
        {
            for (int index = 0; index < itemsControl.Items.Count; index++)
            {
                T container = itemsControl.ItemContainerGenerator.ContainerFromIndex(index) as T;
                if (container != null)
                {
                    yield return container;
                }
            }
        }
    }
}
