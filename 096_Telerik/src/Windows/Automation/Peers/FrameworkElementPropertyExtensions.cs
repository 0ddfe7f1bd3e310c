using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The properties that elements report to automation in their item status.
    /// </summary>
    public static class FrameworkElementPropertyExtensions
    {
        /// <summary>
        /// Name, enabled, focus and visibility of the element; none for a null element.
        /// </summary>
        public static List<PropertyValuePair> ListFrameworkElementProperties(this FrameworkElement element)
        {
            var properties = new List<PropertyValuePair>();
            if (element != null)
            {
                properties.Add(new PropertyValuePair("Name", element.Name));
                properties.Add(new PropertyValuePair("IsEnabled", element.IsEnabled));
                properties.Add(new PropertyValuePair("IsFocused", element.IsFocused));
                properties.Add(new PropertyValuePair("Visibility", element.Visibility));
            }
            return properties;
        }

        /// <summary>
        /// The control properties and the content of a content control.
        /// </summary>
        public static List<PropertyValuePair> ListContentControlProperties(this ContentControl control)
        {
            var properties = control.ListControlProperties();
            if (control != null)
            {
                properties.Add(new PropertyValuePair("Content", control.Content));
            }
            return properties;
        }

        /// <summary>
        /// The control properties and the number of items of an items control.
        /// </summary>
        public static List<PropertyValuePair> ListItemsControlProperties(this ItemsControl control)
        {
            var properties = control.ListControlProperties();
            if (control != null)
            {
                properties.Add(new PropertyValuePair("ItemsCount", control.Items.Count));
            }
            return properties;
        }

        /// <summary>
        /// The content control properties and the header of a headered content control.
        /// </summary>
        public static List<PropertyValuePair> ListHeaderedContentControlProperties(this HeaderedContentControl control)
        {
            var properties = control.ListContentControlProperties();
            if (control != null)
            {
                properties.Add(new PropertyValuePair("Header", control.Header));
            }
            return properties;
        }

        /// <summary>
        /// The control properties, the header and the number of items of a headered items control.
        /// </summary>
        public static List<PropertyValuePair> ListHeaderedItemsControlProperties(this HeaderedItemsControl control)
        {
            var properties = control.ListControlProperties();
            if (control != null)
            {
                properties.Add(new PropertyValuePair("Header", control.Header));
                properties.Add(new PropertyValuePair("ItemsCount", control.Items.Count));
            }
            return properties;
        }
    }
}
