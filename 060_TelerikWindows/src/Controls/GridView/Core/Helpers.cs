using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Compares doubles with a tolerance that grows with their size (the grid assembly's own
    /// internal copy, as the schedule view keeps one).
    /// </summary>
    internal static class DoubleUtil
    {
        internal const double Epsilon = 0.000001;

        public static bool AreClose(double value1, double value2)
        {
            if (value1 == value2)
            {
                return true;
            }

            double tolerance = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * Epsilon;
            double difference = value1 - value2;
            return -tolerance < difference && tolerance > difference;
        }

        public static bool GreaterThan(double value1, double value2)
        {
            return value1 > value2 && !AreClose(value1, value2);
        }

        public static bool LessThan(double value1, double value2)
        {
            return value1 < value2 && !AreClose(value1, value2);
        }

        public static bool LessThanOrClose(double value1, double value2)
        {
            return value1 < value2 || AreClose(value1, value2);
        }

        public static bool IsNaN(double value)
        {
            return double.IsNaN(value);
        }

        public static bool AreClose(Size size1, Size size2)
        {
            return AreClose(size1.Width, size2.Width) && AreClose(size1.Height, size2.Height);
        }

        public static bool AreClose(Vector vector1, Vector vector2)
        {
            return AreClose(vector1.X, vector2.X) && AreClose(vector1.Y, vector2.Y);
        }
    }

    /// <summary>
    /// Boxed booleans shared by property metadata.
    /// </summary>
    internal static class BooleanBoxes
    {
        internal static readonly object TrueBox = true;
        internal static readonly object FalseBox = false;
    }

    /// <summary>
    /// Shows the wait cursor while a long operation runs.
    /// </summary>
    internal static class CursorManager
    {
        public static void PerformTimeConsumingOperation(FrameworkElement element, Action operation)
        {
            Cursor previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                operation();
            }
            finally
            {
                Mouse.OverrideCursor = previous;
            }
        }
    }

    /// <summary>
    /// A mark the virtualizing panel puts on containers it keeps during a layout pass.
    /// </summary>
    internal static class MarkDecorator
    {
        public static readonly DependencyProperty MarkedProperty =
            DependencyProperty.RegisterAttached("Marked", typeof(bool), typeof(MarkDecorator), new PropertyMetadata(false));

        public static bool GetMarked(DependencyObject element)
        {
            return (bool)element.GetValue(MarkedProperty);
        }

        public static void SetMarked(DependencyObject element, bool value)
        {
            element.SetValue(MarkedProperty, value);
        }
    }

    /// <summary>
    /// Reads a property path of an item, or a binding's value for an item, outside the visual tree.
    /// </summary>
    internal static class BindingExpressionHelper
    {
        /// <summary>
        /// A reader of the path (dotted property names) for items of the type.
        /// </summary>
        public static Func<object, object> CreateGetValueFunc(Type itemType, string propertyPath)
        {
            if (string.IsNullOrEmpty(propertyPath))
            {
                return item => item;
            }

            string[] names = propertyPath.Split('.');
            return item =>
            {
                object value = item;
                foreach (string name in names)
                {
                    if (value == null)
                    {
                        return null;
                    }

                    PropertyDescriptor property = TypeDescriptor.GetProperties(value)[name];
                    value = property != null ? property.GetValue(value) : null;
                }

                return value;
            };
        }

        /// <summary>
        /// The value the binding gives for the item as its source.
        /// </summary>
        public static object GetValue(object item, Binding binding)
        {
            return ObjectDataBinder.GetValue(item, binding);
        }
    }

    /// <summary>
    /// Evaluates a binding or a property path against an item by binding a scratch element to it.
    /// </summary>
    internal static class ObjectDataBinder
    {
        private static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(object), typeof(ObjectDataBinder), new PropertyMetadata(null));

        public static object GetValue(object item, string propertyPath)
        {
            return GetValue(item, new Binding(propertyPath ?? string.Empty));
        }

        public static object GetValue(object item, Binding binding)
        {
            if (binding == null)
            {
                return null;
            }

            var binder = new FrameworkElement { DataContext = item };
            var copy = new Binding
            {
                Path = binding.Path,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                ConverterCulture = binding.ConverterCulture,
                StringFormat = binding.StringFormat,
                Mode = BindingMode.OneTime
            };
            BindingOperations.SetBinding(binder, ValueProperty, copy);
            object value = binder.GetValue(ValueProperty);
            BindingOperations.ClearBinding(binder, ValueProperty);
            return value;
        }
    }

    /// <summary>
    /// The measure data a virtualizing panel passed down to the element or its nearest ancestor.
    /// </summary>
    internal static class MeasureExtensions
    {
        public static MeasureData FindMeasureData(DependencyObject element)
        {
            for (DependencyObject current = element; current != null; current = VisualTreeHelper.GetParent(current))
            {
                MeasureData data = GridViewVirtualizingPanel.GetMeasureData(current);
                if (data != null)
                {
                    return data;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Splits clipboard text into rows (by line) and cells (by tab); a trailing empty line ends
    /// the text rather than adding an empty row.
    /// </summary>
    internal static class ClipboardHelper
    {
        public static List<List<string>> ParseStringToTabSeparatedValues(string text)
        {
            var rows = new List<List<string>>();
            if (string.IsNullOrEmpty(text))
            {
                return rows;
            }

            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            int count = lines.Length > 1 && lines[lines.Length - 1].Length == 0 ? lines.Length - 1 : lines.Length;
            for (int i = 0; i < count; i++)
            {
                rows.Add(lines[i].Split('\t').ToList());
            }

            return rows;
        }
    }

    /// <summary>
    /// Listens to a property descriptor's value changes of one item without the descriptor
    /// keeping the listener alive; disposing the subscription stops it.
    /// </summary>
    internal static class PropertyDescriptorValueChangedWeakEvent
    {
        public static IDisposable Subscribe(PropertyDescriptor descriptor, object item, Action<PropertyDescriptor, object> handler)
        {
            return new Subscription(descriptor, item, handler);
        }

        private sealed class Subscription : IDisposable
        {
            private readonly PropertyDescriptor descriptor;
            private readonly WeakReference item;
            private readonly WeakReference handler;
            private EventHandler forwarder;

            public Subscription(PropertyDescriptor descriptor, object item, Action<PropertyDescriptor, object> handler)
            {
                this.descriptor = descriptor;
                this.item = new WeakReference(item);
                this.handler = new WeakReference(handler);
                this.forwarder = this.OnValueChanged;
                descriptor.AddValueChanged(item, this.forwarder);
            }

            public void Dispose()
            {
                object target = this.item.Target;
                if (this.forwarder != null && target != null)
                {
                    this.descriptor.RemoveValueChanged(target, this.forwarder);
                }

                this.forwarder = null;
            }

            private void OnValueChanged(object sender, EventArgs e)
            {
                var action = this.handler.Target as Action<PropertyDescriptor, object>;
                if (action != null)
                {
                    action(this.descriptor, sender);
                }
                else
                {
                    this.Dispose();
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Which parts of the grid a property change goes on to.
    /// </summary>
    internal static class GridViewPropertyUpdater
    {
        public static bool ShouldUpdateCells(UpdateTarget target)
        {
            return (target & UpdateTarget.Cells) != 0;
        }

        public static bool ShouldUpdateColumnCollection(UpdateTarget target)
        {
            return (target & UpdateTarget.ColumnCollection) != 0;
        }

        public static bool ShouldUpdateColumnHeaders(UpdateTarget target)
        {
            return (target & UpdateTarget.ColumnHeaders) != 0;
        }

        public static bool ShouldUpdateColumnHeadersPresenter(UpdateTarget target)
        {
            return (target & UpdateTarget.ColumnHeadersPresenter) != 0;
        }

        public static bool ShouldUpdateColumns(UpdateTarget target)
        {
            return (target & UpdateTarget.Columns) != 0;
        }

        /// <summary>
        /// Rows and what they hold: cells, cells presenters and row headers.
        /// </summary>
        public static bool ShouldUpdateRowSubtree(UpdateTarget target)
        {
            return (target & (UpdateTarget.Rows | UpdateTarget.Cells | UpdateTarget.CellsPresenter | UpdateTarget.RowHeaders)) != 0;
        }

        /// <summary>
        /// Nothing is cached between property changes, so there is nothing to forget.
        /// </summary>
        public static void ClearPropertyUpdateMap()
        {
        }

        /// <summary>
        /// How far right of its row the cells panel of the cell or header starts.
        /// </summary>
        public static double GetParentCellsPanelHorizontalOffset(IProvideGridViewColumn columnContainer)
        {
            var cell = columnContainer as GridViewCellBase;
            if (cell == null || cell.ParentRow == null)
            {
                return 0;
            }

            var panel = cell.OwnerPanel ?? VisualTreeHelper.GetParent(cell) as UIElement;
            return panel != null && panel.IsDescendantOf(cell.ParentRow) ? panel.TranslatePoint(new Point(), cell.ParentRow).X : 0;
        }
    }

    public enum GroupingActionRequestType
    {
        Sort,
        Remove
    }

    /// <summary>
    /// Stands for a null row item at its position, so it can key dictionaries and sets.
    /// </summary>
    internal sealed class NullItem
    {
        public NullItem(int index)
        {
            this.Index = index;
        }

        public int Index { get; private set; }

        public override bool Equals(object obj)
        {
            NullItem other = obj as NullItem;
            return other != null && other.Index == this.Index;
        }

        public override int GetHashCode()
        {
            return this.Index;
        }
    }
}

namespace Telerik.Windows.Data.Selection
{
    /// <summary>
    /// How a selection changes for an input: not at all, only extended, or the least change that
    /// also extends it.
    /// </summary>
    public enum SelectionModificationOptions
    {
        None,
        ExtendOnly,
        MinimallyModifyAndExtend
    }
}
