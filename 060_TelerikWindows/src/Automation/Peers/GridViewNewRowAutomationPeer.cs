/*
 * Exposes the grid's new-row placeholder to UI Automation as an invokable Custom element. Invoking
 * it starts an insert on the owning grid. Its children include two extra peers for cancelling and
 * committing the edit, which are created on first use and then reused. The name defaults to
 * "NewRow", and in Testing mode the item status is the row's base control status.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
	/// <summary>
	/// Represents the automation peer for <see cref="GridViewNewRow"/>.
	/// </summary>
	public class GridViewNewRowAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
	{
		/// <summary>
		/// Both are created lazily by GetCancelPeer and GetCommitPeer and kept for this peer's
		/// lifetime, so repeated child queries return the same instances.
		/// </summary>
		private RowCancelEditAutomationPeer cancelEditPeer;
		private RowCommitEditAutomationPeer commitEditPeer;

		public GridViewNewRowAutomationPeer(GridViewNewRow row) : base(row)
		{
			this.OwnerRow = row;
		}

		protected override string GetHelpTextCore()
		{
			return "GridViewNewRow";
		}

		protected override string GetItemStatusCore()
		{
			if (AutomationManager.AutomationMode == AutomationMode.Testing)
			{
				if (this.OwnerRow != null)
				{
					return this.OwnerRow.GetBaseControlItemStatus();
				}
				else
				{
					return string.Empty;
				}
			}

			return base.GetItemStatusCore();
		}

		public GridViewNewRow OwnerRow { get; private set; }

		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		protected override string GetNameCore()
		{
            String automationName = base.GetNameCore();

            if (!string.IsNullOrEmpty(automationName))
            {
                return automationName;
            }

			return "NewRow";
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Invoke)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		private AutomationPeer GetCancelPeer()
		{
			if (this.cancelEditPeer == null)
			{
				this.cancelEditPeer = new RowCancelEditAutomationPeer(this);
			}
			return this.cancelEditPeer;
		}

		private AutomationPeer GetCommitPeer()
		{
			if (this.commitEditPeer == null)
			{
				this.commitEditPeer = new RowCommitEditAutomationPeer(this);
			}
			return this.commitEditPeer;
		}

		/// <summary>
		/// Starts from the default children, or an empty list when there are none. It always
		/// appends the cancel peer and then the commit peer, so they come last in that order.
		/// </summary>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			List<AutomationPeer> childPeers = base.GetChildrenCore();
			if (childPeers == null)
			{
				childPeers = new List<AutomationPeer>();
			}
			childPeers.Add(this.GetCancelPeer());
			childPeers.Add(this.GetCommitPeer());
			return childPeers;
		}

		#region IInvokeProvider Members

		/// <summary>
		/// Does nothing when the row has no grid or the grid is read-only; otherwise it calls
		/// BeginInsert on the grid.
		/// </summary>
		public void Invoke()
		{
			var grid = this.OwnerRow.GridViewDataControl;

			if (grid != null
				&& !grid.IsReadOnly)
			{
				grid.BeginInsert();
			}
		}

		#endregion
	}
}
