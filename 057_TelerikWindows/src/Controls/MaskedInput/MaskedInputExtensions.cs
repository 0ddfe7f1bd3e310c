namespace Telerik.Windows.Controls.MaskedInput.Extensions
{
    /// <summary>
    /// Where the caret goes when the sign of a number is toggled.
    /// </summary>
    public enum SelectionStartOnSignChanged
    {
        Default,
        Zero,
        AlwaysShowOnRight
    }
}

namespace Telerik.Windows.Controls.MaskedInput
{
    using System.Windows;
    using Telerik.Windows.Controls.MaskedInput.Extensions;

    /// <summary>
    /// Settings of the masked inputs that are set as attached properties: null values, the minus
    /// sign on null and zero, the limits that stop a sign toggle, the caret after a sign toggle.
    /// </summary>
    public static class MaskedInputExtensions
    {
        public static readonly DependencyProperty AllowNullProperty =
            DependencyProperty.RegisterAttached("AllowNull", typeof(bool), typeof(MaskedInputExtensions), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowMinusOnZeroValueProperty =
            DependencyProperty.RegisterAttached("AllowMinusOnZeroValue", typeof(bool), typeof(MaskedInputExtensions), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowMinusOnNullValueProperty =
            DependencyProperty.RegisterAttached("AllowMinusOnNullValue", typeof(bool), typeof(MaskedInputExtensions), new PropertyMetadata(false));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.RegisterAttached("Minimum", typeof(object), typeof(MaskedInputExtensions), new PropertyMetadata(null));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.RegisterAttached("Maximum", typeof(object), typeof(MaskedInputExtensions), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectionStartOnSignChangedProperty =
            DependencyProperty.RegisterAttached("SelectionStartOnSignChanged", typeof(SelectionStartOnSignChanged), typeof(MaskedInputExtensions), new PropertyMetadata(SelectionStartOnSignChanged.Default));

        public static bool GetAllowNull(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowNullProperty);
        }

        public static void SetAllowNull(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowNullProperty, value);
        }

        public static bool GetAllowMinusOnZeroValue(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowMinusOnZeroValueProperty);
        }

        public static void SetAllowMinusOnZeroValue(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowMinusOnZeroValueProperty, value);
        }

        public static bool GetAllowMinusOnNullValue(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowMinusOnNullValueProperty);
        }

        public static void SetAllowMinusOnNullValue(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowMinusOnNullValueProperty, value);
        }

        public static object GetMinimum(DependencyObject obj)
        {
            return obj.GetValue(MinimumProperty);
        }

        public static void SetMinimum(DependencyObject obj, object value)
        {
            obj.SetValue(MinimumProperty, value);
        }

        public static object GetMaximum(DependencyObject obj)
        {
            return obj.GetValue(MaximumProperty);
        }

        public static void SetMaximum(DependencyObject obj, object value)
        {
            obj.SetValue(MaximumProperty, value);
        }

        public static void SetSelectionStartOnSignChanged(DependencyObject obj, SelectionStartOnSignChanged value)
        {
            obj.SetValue(SelectionStartOnSignChangedProperty, value);
        }
    }
}
