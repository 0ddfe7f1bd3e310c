/*
 * Chooses between two DataTemplates for tick marks: major ticks get MajorTickTemplate and every
 * other tick type gets MinorTickTemplate.
 */
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class TickTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Either template may be left unset, in which case the selector returns null for that kind
        /// of tick.
        /// </summary>
        public System.Windows.DataTemplate MinorTickTemplate { get; set; }

        public System.Windows.DataTemplate MajorTickTemplate { get; set; }

        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            TickData data = item as TickData;

            if (data.Type == TickType.Major)
            {
                return this.MajorTickTemplate;
            }

            return this.MinorTickTemplate;
        }
    }
}
