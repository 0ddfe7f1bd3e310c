using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Telerik.Windows.Controls.Helpers;

namespace System.Windows.Controls.Helpers
{
    /// <summary>
    /// The bindings of an editor: found on the element and its logical (or visual) children, and
    /// copied so that a copy can be set with another update trigger.
    /// </summary>
    internal static class ValidationUtil
    {
        /// <summary>
        /// A binding with the same source, path, conversion, formatting and validation settings.
        /// </summary>
        internal static Binding CloneBinding(Binding binding)
        {
            if (binding == null)
            {
                return null;
            }

            var clone = new Binding
            {
                Path = binding.Path,
                XPath = binding.XPath,
                Mode = binding.Mode,
                UpdateSourceTrigger = binding.UpdateSourceTrigger,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                ConverterCulture = binding.ConverterCulture,
                StringFormat = binding.StringFormat,
                FallbackValue = binding.FallbackValue,
                TargetNullValue = binding.TargetNullValue,
                NotifyOnValidationError = binding.NotifyOnValidationError,
                NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
                NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
                ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
                ValidatesOnExceptions = binding.ValidatesOnExceptions,
                ValidatesOnNotifyDataErrors = binding.ValidatesOnNotifyDataErrors,
                BindsDirectlyToSource = binding.BindsDirectlyToSource,
            };

            if (binding.Source != null)
            {
                clone.Source = binding.Source;
            }
            else if (binding.RelativeSource != null)
            {
                clone.RelativeSource = binding.RelativeSource;
            }
            else if (binding.ElementName != null)
            {
                clone.ElementName = binding.ElementName;
            }

            foreach (ValidationRule rule in binding.ValidationRules)
            {
                clone.ValidationRules.Add(rule);
            }

            return clone;
        }

        /// <summary>
        /// The bindings set on <paramref name="element"/> and the elements below it (through the
        /// visual tree when <paramref name="visualTree"/> is set, and the logical tree when
        /// <paramref name="logicalTree"/> is), not entering elements of <paramref name="stopTypes"/>;
        /// with <paramref name="twoWay"/> only those that write back to their source; bindings
        /// resolved to another item than <paramref name="dataItem"/> are left out.
        /// </summary>
        internal static List<BindingInfo> GetBindingInfo(FrameworkElement element, object dataItem, bool twoWay, bool visualTree, bool logicalTree, Type[] stopTypes)
        {
            var result = new List<BindingInfo>();
            var visited = new HashSet<DependencyObject>();
            var pending = new Stack<DependencyObject>();
            pending.Push(element);
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Pop();
                if (!visited.Add(current) || (current != element && stopTypes.Any(t => t.IsInstanceOfType(current))))
                {
                    continue;
                }

                var frameworkElement = current as FrameworkElement;
                if (frameworkElement != null)
                {
                    LocalValueEnumerator values = frameworkElement.GetLocalValueEnumerator();
                    while (values.MoveNext())
                    {
                        DependencyProperty property = values.Current.Property;
                        BindingExpression expression = BindingOperations.GetBindingExpression(frameworkElement, property);
                        if (expression == null || (expression.DataItem != null && dataItem != null && !Equals(expression.DataItem, dataItem)))
                        {
                            continue;
                        }

                        BindingMode mode = expression.ParentBinding.Mode;
                        bool writesBack = mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource
                            || (mode == BindingMode.Default && property.GetMetadata(frameworkElement) is FrameworkPropertyMetadata metadata && metadata.BindsTwoWayByDefault);
                        if (!twoWay || writesBack)
                        {
                            result.Add(new BindingInfo(expression, property, frameworkElement));
                        }
                    }
                }

                if (logicalTree)
                {
                    foreach (DependencyObject child in LogicalTreeHelper.GetChildren(current).OfType<DependencyObject>())
                    {
                        pending.Push(child);
                    }
                }

                if (visualTree && (current is System.Windows.Media.Visual || current is System.Windows.Media.Media3D.Visual3D))
                {
                    for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(current); i++)
                    {
                        pending.Push(System.Windows.Media.VisualTreeHelper.GetChild(current, i));
                    }
                }
            }

            return result;
        }
    }
}
