using System;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Provides data for the RadPropertyGrid.CurrentItemChanged event.
    /// </summary>
    public class PropertyGridItemChangedEventArgs:EventArgs
    {
        /// <summary>
        /// ShouldUpdateContent starts as true, so handlers must set it to false to keep the
        /// presenter from refreshing its content for the new item.
        /// </summary>
        public PropertyGridItemChangedEventArgs(object oldItem, object newItem)
        {
            this.OldItem = oldItem;
            this.NewItem = newItem;
            this.ShouldUpdateContent = true;
        }

        /// <summary>
        /// Gets the new item.
        /// </summary>
        public object NewItem { get; private set; }

        /// <summary>
        /// Gets the old item.
        /// </summary>
        public object OldItem { get; private set; }

        /// <summary>
        /// Gets or sets whether the presenter content should be updated.
        /// </summary>
        public bool ShouldUpdateContent { get; set; }
    }
}
