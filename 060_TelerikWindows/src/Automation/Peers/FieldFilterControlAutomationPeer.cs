/*
 * Exposes a FieldFilterControl to UI Automation as a Custom control with fixed help text and
 * fallback names. An explicitly set automation name or id always wins. Otherwise the id is derived
 * from the owner's column. In Testing mode the item status serialises the column and the control's
 * base status.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
	/// <summary>
	/// Represents the automation peer for <see cref="FieldFilterControl"/>.
	/// </summary>
	public class FieldFilterControlAutomationPeer : FrameworkElementAutomationPeer
	{
	    public FieldFilterControlAutomationPeer(FieldFilterControl owner) : base(owner)
	    {
	    }

	    internal FieldFilterControl OwnerFieldFilterControl
	    {
	        get { return (FieldFilterControl)this.Owner; }
	    }

	    protected override string GetHelpTextCore()
		{
			return "FieldFilterControl";
		}

		protected override string GetNameCore()
		{
			String automationName = base.GetNameCore();

			if (!string.IsNullOrEmpty(automationName))
			{
				return automationName;
			}

			return "FieldFilterControl";
		}

		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		/// <summary>
		/// An explicitly set id wins. Otherwise a column with UniqueName "Price" yields
		/// "Price_FieldFilterControl", and with no column the base result is returned again.
		/// </summary>
		protected override string GetAutomationIdCore()
		{
			string automationId = base.GetAutomationIdCore();

			if (!string.IsNullOrEmpty(automationId))
			{
				return automationId;
			}

		    var gridViewColumn = OwnerFieldFilterControl.Column;
		    if (gridViewColumn != null)
		    {
		        return string.Format("{0}_FieldFilterControl", gridViewColumn.UniqueName);
		    }

		    return base.GetAutomationIdCore();
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// In Testing mode the status is the column's ToString, a "!#" separator, then the
		/// control's base item status. It is empty when there is no column, and other modes use the
		/// default status.
		/// </summary>
		protected override string GetItemStatusCore()
		{
			if (AutomationManager.AutomationMode == AutomationMode.Testing)
			{
				if (this.OwnerFieldFilterControl != null && this.OwnerFieldFilterControl.Column != null)
				{
				    string baseOwnerProperties = string.Format("{0}!#", OwnerFieldFilterControl.Column != null ? OwnerFieldFilterControl.Column.ToString() : string.Empty);

				    string retVal = string.Format("{0}{1}", baseOwnerProperties, this.OwnerFieldFilterControl.GetBaseControlItemStatus());

					return retVal;
				}
				else
				{
					return string.Empty;
				}
			}

			return base.GetItemStatusCore();
		}
	}
}
