using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// Represents the node in LayoutControlHierarchy class.
    /// </summary>
    public class LayoutControlHierarchicalNodeProxy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutControlHierarchicalNodeProxy"/> class.
        /// </summary>
        public LayoutControlHierarchicalNodeProxy()
        {
            // Items is created here and has a private setter, so it is never null; children are
            // added to this same collection.
            this.Items = new ObservableCollection<LayoutControlHierarchicalNodeProxy>();
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets type of the original item.
        /// </summary>
        /// <value>The type of the original item.</value>
        public Type OriginalItemType { get; set; }
        /// <summary>
        /// Gets or sets the original item that this node represents in the LayoutControl.
        /// </summary>
        /// <value>The original item.</value>
        public object OriginalItem { get; set; }
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public ObservableCollection<LayoutControlHierarchicalNodeProxy> Items { get; private set; }

        /// <summary>
        /// Path and Id are internal and are not set here, so they stay null until assigned
        /// elsewhere in the assembly.
        /// </summary>
        internal string Path { get; set; }

        internal string Id { get; set; }
    }
}
