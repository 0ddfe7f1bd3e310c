/*
 * Small helpers: applying a style only when it changes, finding an element's templated parent
 * through a temporary binding, reading ReadOnlyAttribute from a member, and working out an
 * enumerable's item type.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Collections;
using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    internal static class Extensions
    {
        /// <summary>
        /// Private attached property that GetTemplatedParent uses only as a binding target; its
        /// value is cleared after each use.
        /// </summary>
        private static readonly DependencyProperty TemplatedParentInternalProperty =
            DependencyProperty.RegisterAttached("TemplatedParentInternal", typeof(Control), typeof(Extensions), new PropertyMetadata(null));

        /// <summary>
        /// A null style clears the local value so the default style applies again. A non-null style
        /// with no TargetType is ignored and the current style is kept. A style equal to the
        /// current one does nothing.
        /// </summary>
        public static void SetStyleWithType(this FrameworkElement element, Style style)
        {         
            if (element.Style != style)
            {
                if (style == null)
                {
                    element.ClearValue(FrameworkElement.StyleProperty);
                }
                else if (style.TargetType != null)
                {
                    element.Style = style;
                }
            }
        }

        public static Control GetTemplatedParent(this FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }

            // The value is read right after binding with the TemplatedParent relative source, then
            // cleared, so nothing stays set on the element. The result is null when the binding
            // yields no Control.
            element.SetBinding(TemplatedParentInternalProperty, new Binding { RelativeSource = new RelativeSource { Mode = RelativeSourceMode.TemplatedParent } });
            var parent = element.GetValue(TemplatedParentInternalProperty) as Control;
            element.ClearValue(TemplatedParentInternalProperty);
            return parent;
        }

        internal static bool GetIsReadOnly(this MemberInfo memberInfo)
        {
            if (memberInfo != null)
            {
                // Passing true also finds the attribute on inherited members. Only the first
                // attribute found is used.
                object[] attributes = memberInfo.GetCustomAttributes(typeof(ReadOnlyAttribute), true);
                if (attributes != null && attributes.Length > 0)
                {
                    ReadOnlyAttribute descriptionAttribute = attributes[0] as ReadOnlyAttribute;
                    return descriptionAttribute.IsReadOnly;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the declared element type first. When that is missing or object, it uses the
        /// runtime type of the first element. For example, when the declared type comes back as
        /// object and the first item is a string, the result is String. The result is null for an
        /// empty list, or when the first item is null and no declared type was found.
        /// </summary>
        internal static Type GetItemType(this IEnumerable list)
        {
            Type listType = list.GetType();
            Type itemType = null;

            if (TypeHelper.IsEnumerableType(listType))
            {
                itemType = TypeHelper.GetEnumerableItemType(listType);
            }

            if (itemType == null || itemType == typeof(object))
            {
                IEnumerator e = list.GetEnumerator();
                if (e.MoveNext() && e.Current != null)
                {
                    itemType = e.Current.GetType();
                }
            }

            return itemType;
        }
    }
}
