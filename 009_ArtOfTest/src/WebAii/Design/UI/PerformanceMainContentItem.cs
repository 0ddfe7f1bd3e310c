/*
 * Describes one entry of a selector hub. Title, Description and ImageSource are plain
 * auto-properties that raise no change notification, while Content is backed by a registered
 * dependency property so it can take bindings and styles.
 */
using ArtOfTest.WebAii.Design.UI;
using System.Windows;
using System.Windows.Media;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// SelectorHubItem class for the PerformanceMainContent.
    /// </summary>
    [System.Diagnostics.DebuggerDisplayAttribute(
    "Title={Title} IsEnabled={IsEnabled} IsSelected={IsSelected}")]
    public class PerformanceMainContentItem : SelectorHubItem
    {
        public string Title
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public ImageSource ImageSource
        {
            get;
            set;
        }

        public object Content
        {
            get
            {
                return base.GetValue(ContentProperty);
            }
            set
            {
                base.SetValue(ContentProperty, value);
            }
        }

        /// <summary>
        /// Registered with no metadata, so Content defaults to null; the Content wrapper above only
        /// forwards to GetValue and SetValue on this property.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
           DependencyProperty.Register("Content", typeof(object), typeof(PerformanceMainContentItem));
    }
}
