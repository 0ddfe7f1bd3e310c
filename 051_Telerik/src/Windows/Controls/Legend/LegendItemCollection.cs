using System;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Legend
{
    /// <summary>
    /// The legend items of a chart; reports when a property of one of them changes.
    /// </summary>
    public class LegendItemCollection : ObservableItemCollection<LegendItem>
    {
        public new event EventHandler<LegendItemChangedEventArgs> ItemChanged;

        protected override void OnItemChanged(ItemChangedEventArgs<LegendItem> e)
        {
            base.OnItemChanged(e);

            EventHandler<LegendItemChangedEventArgs> handler = this.ItemChanged;
            if (handler != null)
            {
                handler(this, new LegendItemChangedEventArgs(e.Item, e.PropertyName));
            }
        }
    }

    /// <summary>
    /// Data of <see cref="LegendItemCollection.ItemChanged"/>: the legend item and its changed property.
    /// </summary>
    public class LegendItemChangedEventArgs : ItemChangedEventArgs<LegendItem>
    {
        public LegendItemChangedEventArgs(LegendItem item, string propertyName)
            : base(item, propertyName)
        {
        }
    }
}
