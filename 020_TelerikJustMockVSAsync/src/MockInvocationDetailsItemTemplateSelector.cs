/*
 * Picks the item template for mock invocation details: ArgumentsTemplate for items asking for the
 * custom template, DefaultTemplate otherwise.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.JustMock.VS.Async
{
    public class MockInvocationDetailsItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var mockInvocationDetailsItem = item as DebugWindow.MockInvocationDetailsItem;

            if (mockInvocationDetailsItem != null && mockInvocationDetailsItem.UseCustomTemplate)
            {
                return this.ArgumentsTemplate;
            }

            // Null items and items of any other type also get the default template.
            return this.DefaultTemplate;
        }

        public DataTemplate ArgumentsTemplate { get; set; }

        public DataTemplate DefaultTemplate { get; set; }
    }
}
