/*
 * Exposes the grid's header row to UI Automation as a Header element that is kept out of the
 * content view and named after its runtime type.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
	/// <summary>
	/// Represents the automation peer for <see cref="GridViewHeaderRow"/>.
	/// </summary>
	public class GridViewHeaderRowAutomationPeer : FrameworkElementAutomationPeer
	{
		public GridViewHeaderRowAutomationPeer(GridViewHeaderRow owner) :
			base(owner)
		{
		}

		/// <summary>
		/// In Testing mode the status is only the row's base control status, with no row-specific
		/// fields. Other modes use the default status.
		/// </summary>
		protected override string GetItemStatusCore()
		{
			if (AutomationManager.AutomationMode == AutomationMode.Testing)
			{
				if (this.Owner is GridViewHeaderRow)
				{
					var baseItemStatusProperties = (this.Owner as GridViewHeaderRow).GetBaseControlItemStatus();

					return baseItemStatusProperties;
				}
				else
				{
					return string.Empty;
				}
			}

			return base.GetItemStatusCore();
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Header;
		}

		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		protected override bool IsContentElementCore()
		{
			return false;
		}
	}
}
