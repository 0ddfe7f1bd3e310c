/*
 * Base template selector for the schedule view; it returns no template unless a subclass overrides
 * SelectTemplate.
 */
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class ScheduleViewDataTemplateSelector
    {
        public ScheduleViewDataTemplateSelector()
        {
        }

        public virtual DataTemplate SelectTemplate(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            return null;
        }
    }
}
