using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.TestingFramework.Wpf
{
    public static class WpfExtensions
    {
        /// <summary>
        /// A new FreezableCollection holding the items, in order.
        /// </summary>
        public static FreezableCollection<T> AsFreezableCollection<T>(this IEnumerable<T> items) where T : DependencyObject
        {
            return new FreezableCollection<T>(items);
        }

        /// <summary>
        /// The nearest ancestor of type T, walking the logical tree (and the visual tree where an
        /// element has no logical parent); the element itself counts when bIncludeSelf is set.
        /// Null when there is none.
        /// </summary>
        public static T FindLogicalParent<T>(this DependencyObject element, bool bIncludeSelf) where T : DependencyObject
        {
            DependencyObject current = bIncludeSelf ? element : GetParent(element);
            while (current != null)
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// The nearest ancestor of type T in the visual tree; the element itself counts when
        /// bIncludeSelf is set. Null when there is none.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject element, bool bIncludeSelf) where T : DependencyObject
        {
            DependencyObject current = bIncludeSelf ? element : (element == null ? null : VisualTreeHelper.GetParent(element));
            while (current != null)
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            DependencyObject parent = LogicalTreeHelper.GetParent(element);
            if (parent == null && (element is Visual || element is System.Windows.Media.Media3D.Visual3D))
            {
                parent = VisualTreeHelper.GetParent(element);
            }
            return parent;
        }
    }
}
