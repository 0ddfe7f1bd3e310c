using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer of a grid: a data grid whose children are the peers of its data items,
    /// kept per item so that a realized row and its item share one peer.
    /// </summary>
    public abstract partial class GridViewDataControlAutomationPeer : FrameworkElementAutomationPeer
    {
        protected GridViewDataControlAutomationPeer(GridViewDataControl owner)
            : base(owner)
        {
            this.CachedPeers = new DataItemPeerCache(this);
        }

        internal DataItemPeerCache CachedPeers { get; private set; }

        /// <summary>
        /// The peer of an item (kept for later), at its index in the grid's items.
        /// </summary>
        internal DataItemAutomationPeer GeneratePeerForDataItem(object item)
        {
            GridViewDataControl grid = this.OwnerGridViewDataControl;
            return this.CachedPeers.GetOrCreate(item, grid != null ? grid.Items.IndexOf(item) : -1);
        }

        protected GridViewDataControl OwnerGridViewDataControl
        {
            get { return this.Owner as GridViewDataControl; }
        }

        public abstract DataItemAutomationPeer CreateDataItemAutomationPeer(object dataItem);

        public abstract DataItemAutomationPeer CreateDataItemAutomationPeer(object dataItem, int index);

        /// <summary>
        /// The peers of the grid's items, in item order; peers of items seen before are reused.
        /// </summary>
        protected List<AutomationPeer> GetItemPeers()
        {
            var peers = new List<AutomationPeer>();
            GridViewDataControl grid = this.OwnerGridViewDataControl;
            if (grid == null)
            {
                return peers;
            }

            int index = 0;
            foreach (object item in grid.Items)
            {
                peers.Add(this.CachedPeers.GetOrCreate(item, index));
                index++;
            }

            return peers;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return this.GetItemPeers();
        }

        /// <summary>
        /// Peers by data item.
        /// </summary>
        internal class DataItemPeerCache
        {
            private readonly GridViewDataControlAutomationPeer owner;
            private readonly Dictionary<object, DataItemAutomationPeer> peers = new Dictionary<object, DataItemAutomationPeer>();

            public DataItemPeerCache(GridViewDataControlAutomationPeer owner)
            {
                this.owner = owner;
            }

            public DataItemAutomationPeer FindPeer(object item)
            {
                DataItemAutomationPeer peer;
                return item != null && this.peers.TryGetValue(item, out peer) ? peer : null;
            }

            public DataItemAutomationPeer GetOrCreate(object item, int index)
            {
                DataItemAutomationPeer peer = this.FindPeer(item);
                if (peer == null && item != null)
                {
                    peer = this.owner.CreateDataItemAutomationPeer(item, index);
                    this.peers[item] = peer;
                }

                return peer;
            }
        }
    }

    /// <summary>
    /// The peer of a data item of a grid, whether or not its row is realized: what it reports comes
    /// from the peer of the realized row when there is one.
    /// </summary>
    public abstract partial class DataItemAutomationPeer : AutomationPeer
    {
        protected DataItemAutomationPeer(object item, GridViewDataControlAutomationPeer ownerPeer)
            : this(item, ownerPeer, -1)
        {
        }

        protected DataItemAutomationPeer(object item, GridViewDataControlAutomationPeer ownerPeer, int index)
        {
            this.Item = item;
            this.OwnerPeer = ownerPeer;
            this.Index = index;
        }

        public object Item { get; private set; }

        public int Index { get; private set; }

        public GridViewDataControlAutomationPeer OwnerPeer { get; private set; }

        /// <summary>
        /// The peer of the row that shows the item, when it is realized.
        /// </summary>
        protected AutomationPeer ContainerPeer
        {
            get
            {
                GridViewDataControl grid = this.OwnerPeer != null ? this.OwnerPeer.Owner as GridViewDataControl : null;
                UIElement container = grid != null ? grid.ItemContainerGenerator.ContainerFromItem(this.Item) as UIElement : null;
                return container != null ? UIElementAutomationPeer.CreatePeerForElement(container) : null;
            }
        }

        protected override string GetAcceleratorKeyCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetAcceleratorKey() : string.Empty;
        }

        protected override string GetAccessKeyCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetAccessKey() : string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataItem;
        }

        protected override string GetAutomationIdCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetAutomationId() : string.Empty;
        }

        protected override Rect GetBoundingRectangleCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetBoundingRectangle() : Rect.Empty;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetChildren() : null;
        }

        protected override string GetClassNameCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetClassName() : string.Empty;
        }

        protected override Point GetClickablePointCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetClickablePoint() : new Point(double.NaN, double.NaN);
        }

        protected override string GetHelpTextCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetHelpText() : string.Empty;
        }

        protected override string GetItemStatusCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetItemStatus() : string.Empty;
        }

        protected override string GetItemTypeCore()
        {
            return this.Item != null ? this.Item.GetType().Name : string.Empty;
        }

        protected override AutomationPeer GetLabeledByCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetLabeledBy() : null;
        }

        protected override string GetNameCore()
        {
            return this.Item != null ? this.Item.ToString() : string.Empty;
        }

        protected override AutomationOrientation GetOrientationCore()
        {
            return AutomationOrientation.None;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null ? peer.GetPattern(patternInterface) : null;
        }

        protected override bool HasKeyboardFocusCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null && peer.HasKeyboardFocus();
        }

        protected override bool IsContentElementCore()
        {
            return true;
        }

        protected override bool IsControlElementCore()
        {
            return true;
        }

        protected override bool IsEnabledCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer == null || peer.IsEnabled();
        }

        protected override bool IsKeyboardFocusableCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer != null && peer.IsKeyboardFocusable();
        }

        /// <summary>
        /// An item without a realized row is scrolled out of view.
        /// </summary>
        protected override bool IsOffscreenCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            return peer == null || peer.IsOffscreen();
        }

        protected override bool IsPasswordCore()
        {
            return false;
        }

        protected override bool IsRequiredForFormCore()
        {
            return false;
        }

        protected override void SetFocusCore()
        {
            AutomationPeer peer = this.ContainerPeer;
            if (peer != null)
            {
                peer.SetFocus();
            }
        }
    }

    /// <summary>
    /// The peer of a data item of a RadGridView.
    /// </summary>
    public class GridViewDataItemAutomationPeer : DataItemAutomationPeer
    {
        public GridViewDataItemAutomationPeer(object item, GridViewDataControlAutomationPeer ownerPeer)
            : base(item, ownerPeer)
        {
        }

        public GridViewDataItemAutomationPeer(object item, GridViewDataControlAutomationPeer ownerPeer, int index)
            : base(item, ownerPeer, index)
        {
        }
    }
}
