/*
 * Exposes a grid data row to UI Automation as a DataItem whose children describe the row's
 * content. The child list starts with the data item peer, taken from or generated by the owning
 * grid's peer. Cell peers follow, each given row and column coordinates, then the details
 * presenter, the frozen columns splitter, the toggle button and any default children not yet
 * included. Automation ids come from the item's position in the grid's Items, and Testing mode
 * serialises row state into the item status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
	/// <summary>
	/// Represents the automation peer for <see cref="GridViewRow"/>.
	/// </summary>
	public class GridViewRowAutomationPeer : FrameworkElementAutomationPeer
	{
		/// <summary>
		/// Set during GetChildrenCore by FindDataItemAutomationPeer and read by
		/// CreateCellAutomationPeer for the cell row index, so it reflects the last child query.
		/// </summary>
		private DataItemAutomationPeer dataItemAutomationPeer;
		public GridViewRowAutomationPeer(GridViewRow owner) : base(owner)
		{
		}

		internal GridViewRow OwnerGridViewRow
		{
			get { return (GridViewRow)this.Owner; }
		}

		/// <summary>
		/// Looks up the grid's existing peer with FromElement, which does not create one. The
		/// result is null when the row has no grid or no such peer exists yet.
		/// </summary>
		internal virtual GridViewDataControlAutomationPeer OwnerDataControlPeer
		{
			get
			{
				GridViewDataControlAutomationPeer ownerDataControlPeer = null;
				var ownerDataControl = this.OwnerGridViewRow.GridViewDataControl;
				if (ownerDataControl != null)
				{
					ownerDataControlPeer = UIElementAutomationPeer.FromElement(ownerDataControl) as GridViewDataControlAutomationPeer;
				}
				return ownerDataControlPeer;
			}
		}

		protected override string GetHelpTextCore()
		{
			return "GridViewRow";
		}

		/// <summary>
		/// Fallback order: explicit name, then the bound item's ToString, then the literal
		/// "GridViewRow".
		/// </summary>
		protected override string GetNameCore()
		{
			String automationName = base.GetNameCore();

			if (!string.IsNullOrEmpty(automationName))
			{
				return automationName;
			}

			if (this.OwnerGridViewRow != null && this.OwnerGridViewRow.Item != null)
			{
				return this.OwnerGridViewRow.Item.ToString();
			}

			return "GridViewRow";
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.DataItem;
		}

		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		protected override string GetAutomationIdCore()
		{
			string automationId = base.GetAutomationIdCore();

			if (!string.IsNullOrEmpty(automationId))
			{
				return automationId;
			}

			// Uses the item's position in the grid's Items: the third item gives "Row_2", and an
			// item not found there gives "Row_-1".
			if (this.OwnerGridViewRow.GridViewDataControl != null)
			{
				return string.Format("Row_{0}", this.OwnerGridViewRow.GridViewDataControl.Items.IndexOf(this.OwnerGridViewRow.Item));
			}

			return base.GetAutomationIdCore();
		}

		/// <summary>
		/// In Testing mode the row's properties from GetBaseItemStatusProperties come first, then
		/// the base control status. Outside Testing the default status is returned.
		/// </summary>
		protected override string GetItemStatusCore()
		{
			if (AutomationManager.AutomationMode == AutomationMode.Testing)
			{
				if (this.OwnerGridViewRow != null)
				{
					var baseItemStatusProperties = this.GetBaseItemStatusProperties();

					return string.Format("{0}{1}", baseItemStatusProperties, this.OwnerGridViewRow.GetBaseControlItemStatus());
				}
				else
				{
					return string.Empty;
				}
			}

			return base.GetItemStatusCore();
		}

		/// <summary>
		/// Builds fourteen "!#"-terminated fields in a fixed order. Null brushes and an unset
		/// DetailsVisibility become empty fields rather than being skipped, so each value keeps its
		/// position.
		/// </summary>
		protected string GetBaseItemStatusProperties()
		{
			StringBuilder baseStatus = new StringBuilder();
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.ActionOnLostFocus.ToString()));
		    baseStatus.Append(string.Format("{0}!#", (OwnerGridViewRow.DetailsVisibility.HasValue ? OwnerGridViewRow.DetailsVisibility.ToString() : string.Empty)));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.DisplayVisualCues.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.HasHierarchy.ToString()));
		    baseStatus.Append(string.Format("{0}!#", (OwnerGridViewRow.HorizontalGridLinesBrush != null ? OwnerGridViewRow.HorizontalGridLinesBrush.ToString() : string.Empty)));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.HorizontalGridLinesWidth.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.HorizontalOffset.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.IndentLevel.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.IsExpandable.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.IsExpanded.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.IsInEditMode.ToString()));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.IsValid.ToString()));
		    baseStatus.Append(string.Format("{0}!#", (OwnerGridViewRow.VerticalGridLinesBrush != null ? OwnerGridViewRow.VerticalGridLinesBrush.ToString() : string.Empty)));
		    baseStatus.Append(string.Format("{0}!#", OwnerGridViewRow.VerticalGridLinesWidth.ToString()));

			return baseStatus.ToString();
		}

		protected override List<AutomationPeer> GetChildrenCore()
		{
			List<AutomationPeer> childPeers = new List<AutomationPeer>();
			
			// Must run before the cell loop, because CreateCellAutomationPeer reads the data item
			// peer stored here to set each cell's RowIndex.
			this.FindDataItemAutomationPeer(childPeers);

			for (int i = 0; i < this.OwnerGridViewRow.Cells.Count; i++)
			{
			    // The loop index becomes the cell's Column, so Column counts positions in Cells.
			    AutomationPeer peerCreated = CreateCellAutomationPeer(this.OwnerGridViewRow.Cells[i], i);
                if (peerCreated != null)
			    {
			        childPeers.Add(peerCreated);
			    }
			}

			if ((this.OwnerGridViewRow != null) && (this.OwnerGridViewRow.DetailsPresenter != null))
			{
			    AutomationPeer peerCreated = UIElementAutomationPeer.CreatePeerForElement(this.OwnerGridViewRow.DetailsPresenter);
			    if (peerCreated != null)
			    {
			        childPeers.Add(peerCreated);
			    }			    
			}
		    var frozenColumnsSplitter = this.OwnerGridViewRow.ChildrenOfType<FrozenColumnsSplitter>().FirstOrDefault();
            if (frozenColumnsSplitter != null)
            {
                AutomationPeer peerCreated = UIElementAutomationPeer.CreatePeerForElement(frozenColumnsSplitter);
                if (peerCreated != null)
                {
                    childPeers.Add(peerCreated);
                }
            }
		    var ownerGridViewRowToogle = this.OwnerGridViewRow.ChildrenOfType<GridViewToggleButton>().FirstOrDefault();
		    if (ownerGridViewRowToogle != null)
		    {
		        AutomationPeer peerCreated = UIElementAutomationPeer.CreatePeerForElement(ownerGridViewRowToogle);
		        if (peerCreated != null)
		        {
		            childPeers.Add(peerCreated);
		        }
		    }

			// Default children are appended last and only when not already present, so a peer
			// added above is not listed twice.
			AddChildPeersIfMissing(childPeers, base.GetChildrenCore());
			return childPeers;
		}

		/// <summary>
		/// Prefers the peer cached in the grid peer's CachedPeers for this row's item and generates
		/// one only on a miss. Nothing is added when there is no grid peer or when no peer results.
		/// </summary>
		private void FindDataItemAutomationPeer(List<AutomationPeer> childPeers)
		{
			var gridPeer = this.OwnerDataControlPeer;

			if (gridPeer != null)
			{						 
				if (this.OwnerGridViewRow != null)
				{
				    dataItemAutomationPeer = gridPeer.CachedPeers.FindPeer(this.OwnerGridViewRow.Item);
                    if (dataItemAutomationPeer == null)
                    {
                        dataItemAutomationPeer = gridPeer.GeneratePeerForDataItem(this.OwnerGridViewRow.Item);
                    }
				}

                if (dataItemAutomationPeer!= null)
                {
                    childPeers.Add(dataItemAutomationPeer);
                }
			}
		}

		/// <summary>
		/// Either list being null leaves the children unchanged; duplicates are detected with
		/// List.Contains.
		/// </summary>
		private static void AddChildPeersIfMissing(List<AutomationPeer> childPeers, List<AutomationPeer> basePeers)
		{
			if (basePeers != null && childPeers != null)
			{
				foreach (var peer in basePeers)
				{
					if (!childPeers.Contains(peer))
					{
						childPeers.Add(peer);
					}
				}
			}
		}

        /// <summary>
        /// The cast requires the cell's peer to be a GridViewCellAutomationPeer. Coordinates are
        /// set only when the grid's peer exists: RowIndex is the data item's ItemIndex, or -1
        /// without one, Column is the cell position, and both spans are 0.
        /// </summary>
        protected virtual AutomationPeer CreateCellAutomationPeer(UIElement owner, int column)
        {
            GridViewCellAutomationPeer gridViewCell = (GridViewCellAutomationPeer)UIElementAutomationPeer.CreatePeerForElement(owner);

            if ((this.OwnerDataControlPeer != null) && (gridViewCell != null))
            {
                gridViewCell.RowIndex = dataItemAutomationPeer != null ? dataItemAutomationPeer.ItemIndex : -1;
                gridViewCell.Column = column;
                gridViewCell.ColumnSpan = 0;
                gridViewCell.RowSpan = 0;
            }

            return gridViewCell;
        }

    }
}
