using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The properties that every element (not only controls) reports to automation in its item status.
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
    }
}
