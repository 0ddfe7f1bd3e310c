/*
 * Wraps a group panel cell for tests, reading its sort direction from the live control as a string
 * and ungrouping it by clicking the close button found by name inside the cell; the interface
 * members only forward to these.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class GridViewGroupPanelCell :
		ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl,
		Telerik.WebAii.Controls.Xaml.GridView.GroupPanel.IGridViewGroupPanelCell
	{
		private static AutomationProperty sortDirectionProperty = new AutomationProperty("SortDirection", typeof(System.String));	
		#region Properties
		public string SortDirection
		{
			get
			{
				return (string)this.GetProperty(sortDirectionProperty);
			}
		}

		private Button CloseButton
		{
			get
			{
				return this.Find.ByName<Button>("PART_CloseButton");
			}
		}
		#endregion

		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		public void Close()
		{
			// CloseButton runs a fresh Find on every read, so the click always targets the button
			// as currently found.
			this.CloseButton.User.Click();
		}

		#region IGridViewGroupPanelCell Members

		void IGridViewGroupPanelCell.Close()
		{
			this.Close();
		}

		string IGridViewGroupPanelCell.SortDirection
		{
			get { return this.SortDirection; }
		}

		#endregion
	}
}
