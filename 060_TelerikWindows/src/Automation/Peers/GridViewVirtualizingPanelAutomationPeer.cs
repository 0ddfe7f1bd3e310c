/*
 * Exposes the grid's virtualizing panel to UI Automation as a Custom element outside the content
 * view. Through Items it gives access to the item list of the panel's ItemsControl.
 */
using System.Collections;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
	/// <summary>
	/// Represents the automation peer for <see cref="GridViewVirtualizingPanel"/>.
	/// </summary>
	public class GridViewVirtualizingPanelAutomationPeer : FrameworkElementAutomationPeer
	{
		private readonly GridViewVirtualizingPanel ownerPanel;

		internal IList Items
		{
			get
			{
				return ownerPanel.ItemsControl.Items;
			}
		}

		public GridViewVirtualizingPanelAutomationPeer(GridViewVirtualizingPanel owner) :
			base(owner)
		{
			this.ownerPanel = owner;
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// Returns an empty class name when there is no owner instead of throwing.
		/// </summary>
		protected override string GetClassNameCore()
		{
			if (this.Owner != null)
			{
				return this.Owner.GetType().Name;
			}
			else
			{
				return string.Empty;
			}
		}

		protected override bool IsContentElementCore()
		{
			return false;
		}
	}
}
