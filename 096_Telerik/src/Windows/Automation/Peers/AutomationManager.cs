namespace Telerik.Windows.Automation.Peers
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// How much the controls expose to UI automation.
    /// </summary>
    public enum AutomationMode
    {
        Disabled,
        Off,
        Basic,
        Advanced,
        Enhanced,
        Full,
        FrameworkOnly,
        Custom,
        Native,
        Peers,
        Semantic,
        Test,
        Testing,
        Raw,
        Enabled,
        Explicit,
        AutomationPeersForAll,
        AutomationAndEye,
        Embedded,
        ContentOnly,
        TestStudio
    }

    /// <summary>
    /// The automation mode of all the suite's controls (Advanced unless set otherwise).
    /// </summary>
    public static class AutomationManager
    {
        static AutomationManager()
        {
            AutomationMode = AutomationMode.Advanced;
        }

        public static AutomationMode AutomationMode { get; set; }
    }

    /// <summary>
    /// A property name and value that a peer reports in its item status.
    /// </summary>
    public class PropertyValuePair
    {
        public PropertyValuePair(string propertyName, object value)
        {
            this.PropertyName = propertyName;
            this.Value = value;
        }

        public string PropertyName { get; private set; }

        public object Value { get; private set; }
    }

    public static class PropertyValuePairExtensions
    {
        /// <summary>
        /// The properties every control reports; none for a null control.
        /// </summary>
        public static List<PropertyValuePair> ListControlProperties(this Control control)
        {
            var properties = new List<PropertyValuePair>();
            if (control != null)
            {
                properties.Add(new PropertyValuePair("Name", control.Name));
                properties.Add(new PropertyValuePair("IsEnabled", control.IsEnabled));
                properties.Add(new PropertyValuePair("IsFocused", control.IsFocused));
                properties.Add(new PropertyValuePair("Visibility", control.Visibility));
            }
            return properties;
        }

        /// <summary>
        /// The control properties and the range (Minimum, Maximum, Value) of a range control.
        /// </summary>
        public static List<PropertyValuePair> ListRangeBaseControlProperties(this System.Windows.Controls.Primitives.RangeBase control)
        {
            var properties = ListControlProperties(control);
            if (control != null)
            {
                properties.Add(new PropertyValuePair("Minimum", control.Minimum));
                properties.Add(new PropertyValuePair("Maximum", control.Maximum));
                properties.Add(new PropertyValuePair("Value", control.Value));
            }
            return properties;
        }

        /// <summary>
        /// The control properties and the selection of a selector.
        /// </summary>
        public static List<PropertyValuePair> ListSelectorProperties(this System.Windows.Controls.Primitives.Selector control)
        {
            var properties = ListControlProperties(control);
            if (control != null)
            {
                properties.Add(new PropertyValuePair("SelectedIndex", control.SelectedIndex));
                properties.Add(new PropertyValuePair("SelectedItem", control.SelectedItem));
                properties.Add(new PropertyValuePair("SelectedValue", control.SelectedValue));
                properties.Add(new PropertyValuePair("SelectedValuePath", control.SelectedValuePath));
                properties.Add(new PropertyValuePair("DisplayMemberPath", control.DisplayMemberPath));
            }
            return properties;
        }

        /// <summary>
        /// The control properties and the selected state of a list item.
        /// </summary>
        public static List<PropertyValuePair> ListListBoxItemProperties(this ListBoxItem item)
        {
            var properties = ListControlProperties(item);
            if (item != null)
            {
                properties.Add(new PropertyValuePair("IsSelected", item.IsSelected));
                properties.Add(new PropertyValuePair("Content", item.Content));
            }
            return properties;
        }

        /// <summary>
        /// Appends a property name and value.
        /// </summary>
        public static void Add(this List<PropertyValuePair> pairs, string propertyName, object value)
        {
            pairs.Add(new PropertyValuePair(propertyName, value));
        }

        /// <summary>
        /// "Name:Value;" for each pair, in order.
        /// </summary>
        public static string Serialize(this IEnumerable<PropertyValuePair> pairs)
        {
            return string.Concat(pairs.Select(p => string.Format(CultureInfo.InvariantCulture, "{0}:{1};", p.PropertyName, p.Value)));
        }
    }
}
