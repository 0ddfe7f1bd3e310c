/*
 * Exposes a grid header cell to UI Automation as a HeaderItem that can be invoked to sort and that
 * reports resizability through the Transform pattern. Name and automation id share one fallback
 * chain: an explicit name, then the column's string header, then a label built from the display
 * index. Building the child list also labels the filter editor found among the cell's descendants,
 * so it gets a stable name and id. In Testing mode the item status serialises sorting and
 * filtering state ahead of the base control status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Filtering.Editors;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
	/// <summary>
	/// Represents the automation peer for <see cref="GridViewHeaderCell"/>.
	/// </summary>
	public class GridViewHeaderCellAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider, ITransformProvider
    {
		internal GridViewHeaderCell OwnerCell { get; private set; }

		public GridViewHeaderCellAutomationPeer(GridViewHeaderCell owner) :
			base(owner)
		{
			this.OwnerCell = owner;
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.HeaderItem;
		}

		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		protected override string GetHelpTextCore()
		{
			return "GridViewHeaderCell";
		}

		protected override string GetNameCore()
		{
			string automationName = base.GetNameCore();

			if (!string.IsNullOrEmpty(automationName))
			{
				return automationName;
			}

			return GetHeaderString();
		}

		protected override string GetAutomationIdCore()
		{
			string automationId = base.GetAutomationIdCore();

			if (!string.IsNullOrEmpty(automationId))
			{
				return automationId;
			}

			// Falls back to the name, so without an explicit id the id and the name are the same
			// string.
			return this.GetNameCore();
		}

		/// <summary>
		/// Non-string headers are ignored: a column at DisplayIndex 3 whose Header is a TextBlock
		/// yields "HeaderCell_3". With no column, the base name is used.
		/// </summary>
		private string GetHeaderString()
		{
			if (this.OwnerCell.Column != null)
			{
				object header = this.OwnerCell.Column.Header;
				string headerString = header as string;

				if (!string.IsNullOrEmpty(headerString))
				{
					return headerString;
				}

				return string.Format("HeaderCell_{0}", this.OwnerCell.Column.DisplayIndex);
			}

			return base.GetNameCore();
		}

		protected override string GetItemStatusCore()
		{
			if (AutomationManager.AutomationMode == AutomationMode.Testing)
			{
				if (this.OwnerCell != null)
				{
					// Four "!#"-terminated fields in fixed order: content, filter control
					// visibility, filtering UI visibility and sorting state. The base control
					// status is appended after them.
					string headerOwnerProperties = string.Format("{0}!#{1}!#{2}!#{3}!#",
						this.OwnerCell.Content != null ? this.OwnerCell.Content.ToString() : string.Empty,
						this.OwnerCell.FieldFilterControlVisibility.ToString(),
						this.OwnerCell.FilteringUIVisibility.ToString(),
						this.OwnerCell.SortingState.ToString()
						);

					string retVal = string.Format("{0}{1}", headerOwnerProperties, this.OwnerCell.GetBaseControlItemStatus());

					return retVal;
				}
				else
				{
					return string.Empty;
				}
			}

			return base.GetItemStatusCore();
		}
        /// <summary>
        /// Before returning the default children, names the first filter editor among descendants
        /// whose DataContext is a FieldFilterControlViewModel. Only one kind is labeled, checked in
        /// this order: string editor, date-time picker, TextBox, combo box. For DisplayIndex 2, a
        /// string editor gets the name and id "FilterStringEditor_2".
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            if (OwnerCell != null && OwnerCell.Column != null)
            {
                int columnName = OwnerCell.Column.DisplayIndex;

                StringFilterEditor dtp = this.OwnerCell.ChildrenOfType<StringFilterEditor>().FirstOrDefault(c => c.DataContext is FieldFilterControlViewModel);
                RadDateTimePicker dtc = this.OwnerCell.ChildrenOfType<RadDateTimePicker>().FirstOrDefault(c => c.DataContext is FieldFilterControlViewModel);
                TextBox txtDef = this.OwnerCell.ChildrenOfType<TextBox>().FirstOrDefault(c => c.DataContext is FieldFilterControlViewModel);
                RadComboBox cmbDef = this.OwnerCell.ChildrenOfType<RadComboBox>().FirstOrDefault(c => c.DataContext is FieldFilterControlViewModel);

                if (dtp != null)
                {
                    string name = string.Format("FilterStringEditor_{0}", columnName);
                    AutomationProperties.SetName(dtp, name);
                    AutomationProperties.SetAutomationId(dtp, name);
                }
                else if (dtc != null)
                {
                    string name = string.Format("FilterDateTimeEditor_{0}", columnName);
                    AutomationProperties.SetName(dtc, name);
                    AutomationProperties.SetAutomationId(dtc, name);
                }
                else if (txtDef != null)
                {
                    string name = string.Format("FilterTextBoxEditor_{0}", columnName);
                    AutomationProperties.SetName(txtDef, name);
                    AutomationProperties.SetAutomationId(txtDef, name);
                }
                else if (cmbDef != null)
                {
                    string name = string.Format("FilterComboBoxEditor_{0}", columnName);
                    AutomationProperties.SetName(cmbDef, name);
                    AutomationProperties.SetAutomationId(cmbDef, name);
                }
            }            

            return base.GetChildrenCore();
        }

		public override object GetPattern(PatternInterface patternInterface)
		{
			// Invoke is offered only when the column can sort and the grid lets users sort
			// columns; otherwise the request goes to the base implementation. Transform is always
			// offered.
			if (patternInterface == PatternInterface.Invoke &&
				this.OwnerCell.Column.CanSort() &&
				this.OwnerCell.ParentRow.GridViewDataControl.CanUserSortColumns)
			{
				return this;
			}

			if (patternInterface == PatternInterface.Transform)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		private bool CanResize()
		{
			// Resizable only when a column exists and reports IsResizable; this feeds
			// ITransformProvider.CanResize.
			return this.OwnerCell.Column != null && this.OwnerCell.Column.IsResizable;
		}

		/// <summary>
		/// Keeps the header cell out of the content view of the automation tree.
		/// </summary>
		protected override bool IsContentElementCore()
		{
			return false;
		}

		#region IInvokeProvider Members

		/// <summary>
		/// Asks the cell to sort its column through RequestSort, passing false.
		/// </summary>
		void IInvokeProvider.Invoke()
		{
			this.OwnerCell.RequestSort(false);
		}

		#endregion

		#region ITransformProvider Members

		/// <summary>
		/// Moving and rotating are never reported as possible; only resizing depends on the column.
		/// </summary>
		bool ITransformProvider.CanMove
		{
			get { return false; }
		}

		bool ITransformProvider.CanResize
		{
			get { return CanResize(); }
		}

		bool ITransformProvider.CanRotate
		{
			get { return false; }
		}

		void ITransformProvider.Move(double x, double y)
		{
		}

		void ITransformProvider.Resize(double width, double height)
		{
		}

		void ITransformProvider.Rotate(double degrees)
		{
		}

        #endregion
    }
}
