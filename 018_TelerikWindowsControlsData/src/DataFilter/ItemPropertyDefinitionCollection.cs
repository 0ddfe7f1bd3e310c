/*
 * Gives item property definitions their own collection type, which adds nothing to the observable
 * base.
 */
namespace Telerik.Windows.Controls.Data.DataFilter
{
    public class ItemPropertyDefinitionCollection : Telerik.Windows.Data.ObservableItemCollection<ItemPropertyDefinition>
    {
        public ItemPropertyDefinitionCollection()
        {
        }
    }
}
