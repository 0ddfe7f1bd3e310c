using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a collection that is used to hold <see cref="ViewDefinitionBase"/> instances.
    /// </summary>
    public class ViewDefinitionCollection : FreezableCollection<ViewDefinitionBase>
    {
    }
}
