/*
 * Default SelectStyle returns null. The oriented selectors fall back to it when they have no style
 * to give.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public abstract class ScheduleViewStyleSelector
    {
        public virtual Style SelectStyle(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            return null;
        }
    }
}
