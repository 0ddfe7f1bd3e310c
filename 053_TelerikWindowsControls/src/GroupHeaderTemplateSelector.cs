/*
 * Chooses a group header template from the active view's orientation, crossing them over. A
 * horizontal view gets VerticalTemplate and a vertical view gets HorizontalTemplate. Any other
 * value falls back to the base selector, which returns null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class GroupHeaderTemplateSelector : ScheduleViewDataTemplateSelector
    {
		public GroupHeaderTemplateSelector()
        {
		}

        public DataTemplate HorizontalTemplate { get; set; }

        public DataTemplate VerticalTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            switch (activeViewDefinition.GetOrientation())
            {
                case Orientation.Horizontal:
                    return this.VerticalTemplate;
                case Orientation.Vertical:
                    return this.HorizontalTemplate;
            }

            return base.SelectTemplate(item, container, activeViewDefinition);
        }
    }
}
