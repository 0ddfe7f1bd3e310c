namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System.Collections.Specialized;
    using System.Windows;

    /// <summary>
    /// ContextualGroupCollection class.
    /// </summary>
    public class ContextualGroupCollection : FreezableCollection<RadRibbonContextualGroup>
    {
        /// <summary>
        /// Raised when groups are added, removed or replaced.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)this).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)this).CollectionChanged -= value; }
        }
    }
}
