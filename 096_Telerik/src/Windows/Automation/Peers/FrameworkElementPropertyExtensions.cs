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
            var list = new List<PropertyValuePair>();
            if (element != null)
            {
                list.Add(new PropertyValuePair("Name", element.Name));
                list.Add(new PropertyValuePair("IsEnabled", element.IsEnabled));
                list.Add(new PropertyValuePair("IsFocused", element.IsFocused));
                list.Add(new PropertyValuePair("Visibility", element.Visibility));
            }
            return list;
        }

        /// <summary>
        /// The control properties and the content of a content control.
        /// </summary>
        public static List<PropertyValuePair> ListContentControlProperties(this ContentControl control)
        {
            var list = control.ListControlProperties();
            if (control != null)
            {
                list.Add(new PropertyValuePair("Content", control.Content));
            }
            return list;
        }

        /// <summary>
        /// The control properties and the number of items of an items control.
        /// </summary>
        public static List<PropertyValuePair> ListItemsControlProperties(this ItemsControl control)
        {
            var list = control.ListControlProperties();
            if (control != null)
            {
                list.Add(new PropertyValuePair("ItemsCount", control.Items.Count));
            }
            return list;
        }

        /// <summary>
        /// The content control properties and the header of a headered content control.
        /// </summary>
        public static List<PropertyValuePair> ListHeaderedContentControlProperties(this HeaderedContentControl control)
        {
            var list = control.ListContentControlProperties();
            if (control != null)
            {
                list.Add(new PropertyValuePair("Header", control.Header));
            }
            return list;
        }

        /// <summary>
        /// The control properties, the header and the number of items of a headered items control.
        /// </summary>
        public static List<PropertyValuePair> ListHeaderedItemsControlProperties(this HeaderedItemsControl control)
        {
            var list = control.ListControlProperties();
            if (control != null)
            {
                list.Add(new PropertyValuePair("Header", control.Header));
                list.Add(new PropertyValuePair("ItemsCount", control.Items.Count));
            }
            return list;
        }
    }
}
