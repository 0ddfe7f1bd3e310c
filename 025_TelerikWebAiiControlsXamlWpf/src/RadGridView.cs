/*
 * Adds grouping and search actions to the grid data control. It groups by dragging a header cell
 * to the group panel, closes group panel items, expands and collapses group rows by index or group
 * header rows by header text, and opens and uses the search panel. Each action ends with Refresh
 * so that later reads see the changed tree. Group rows and group header rows are found on every
 * read by scanning the virtualizing panel's direct children by XAML tag. Rows flattens the data
 * rows of the group rows when any exist, and otherwise falls back to the base rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: RadGridView

	public class RadGridView : GridViewDataControl, IRadGridView
	{
		#region Xaml Tag Name
		#endregion

		#region Automation Properties
		#endregion

		#region Fields

		/// <summary>
		/// These fields only hold the latest scan; each read of the matching property replaces
		/// them.
		/// </summary>
		private List<GridViewRow> rows;
		private List<GridViewGroupRow> groupRows;
		private List<GroupHeaderRow> groupHeaderRows;
		#endregion

		#region Buttons
		#endregion

		#region Ctors
		#endregion

		#region Public Methods

		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			// Clears the last group-row list when a new reference is assigned. GroupRows rebuilds
			// it on the next read in any case.
			groupRows = null;
		}


		public void GroupBy(int headerCellIndex)
		{
			// The index refers to a header cell. Refresh runs afterwards so that the rows
			// regrouped by the drag are read again.
			HeaderRow.DragHeaderCellToGroupPanel(headerCellIndex);
			Refresh();
		}

		public void GroupPanelItemClose(int groupPanelItemIndex)
		{
			GroupPanel.Items[groupPanelItemIndex].Close();
			Refresh();
		}

		public void ExpandGroupRow(int rowIndex)
		{
			// rowIndex indexes the top-level group rows from a new scan, not data rows. An index
			// outside that list throws ArgumentOutOfRangeException, and an expanded row makes
			// Expand throw.
			GroupRows[rowIndex].Expand();
			Refresh();
		}

		public void CollapseGroupRow(int rowIndex)
		{
			GroupRows[rowIndex].Collapse();
			Refresh();
		}
	
		public void ExpandGroupHeaderRow(string header)
		{
			// Takes the first header row whose Header matches exactly, with case counted. When
			// none matches, nothing is clicked but Refresh still runs.
			var groupRow = GroupHeaderRows.Where(g => g.Header == header).FirstOrDefault();
			if (groupRow != null)
			{
				groupRow.Expand();
			}
			Refresh();
		}
   
		public void CollapseGroupHeaderRow(string header)
		{
			var groupRow = GroupHeaderRows.Where(g => g.Header == header).FirstOrDefault();
			if (groupRow != null)
			{
				groupRow.Collapse();
			}
			Refresh();
		}

		public void OpenSearchPanel()
		{
			// Focus is set first so that the Ctrl+F key press goes to the grid.
			SetFocus();
			KeyPress(KeyBoard.KeysFromString("Ctrl+F"), 10, 10, 1);
			// Waits until no motion is detected before refreshing, so the search panel is read
			// after the UI has settled.
			Wait.ForNoMotion(200, 100, 5000);
			Refresh();
		}

		public void Search(string textToSearch, bool clickFirst = true, bool simulateRealUser = true, bool shouldPressEnter = false)
		{
			// Opens the panel only when it is hidden, so repeated searches do not send Ctrl+F
			// again.
			if (!SearchPanel.IsVisible)
			{
				OpenSearchPanel();
			}
			SearchPanel.Search(textToSearch, clickFirst, simulateRealUser, shouldPressEnter);
			Refresh();
		}

		#endregion

		#region Properties

		public override IList<GridViewRow> Rows
		{
			get
			{
				// GroupRows is read twice here, and each read refreshes and scans the virtualizing
				// panel. Each group's Rows recurses into nested groups, so the result holds the
				// innermost data rows in group order.
				if (GroupRows.Count > 0)
				{
					rows = new List<GridViewRow>();
					foreach (var groupRow in GroupRows)
					{
						rows.AddRange(groupRow.Rows);
					}
					return rows;
				}
				// With no group rows, the lookup of the base class is used unchanged.
				return base.Rows;
			}
		}

		public IList<GridViewGroupRow> GroupRows
		{
			get
			{
				// Refreshes the panel before the scan so that its children match the current tree.
				// GroupHeaderRows does not refresh first.
				VirtualizingPanel.Refresh();
				groupRows = new List<GridViewGroupRow>();
				foreach (var child in VirtualizingPanel.Children)
				{
					if ("gridviewgrouprow".Equals(child.XamlTag))
					{
						groupRows.Add(child.CastAs<GridViewGroupRow>());
					}
				}
				return groupRows;
			}
		}

		public IList<GroupHeaderRow> GroupHeaderRows
		{
			get
			{
				groupHeaderRows = new List<GroupHeaderRow>();
				// Only direct children tagged groupheaderrow are taken; header rows nested deeper
				// are not found.
				foreach (var child in VirtualizingPanel.Children)
				{
					if ("groupheaderrow".Equals(child.XamlTag))
					{
						groupHeaderRows.Add(child.CastAs<GroupHeaderRow>());
					}
				}
				return groupHeaderRows;
			}
		}

		public GridViewGroupPanel GroupPanel
		{
			get { return Find.ByName<GridViewGroupPanel>("PART_GroupPanel"); }
		}

		public GridViewSearchPanel SearchPanel
		{
			get { return Find.ByName<GridViewSearchPanel>("PART_SearchPanel"); }
		}

		#endregion

		#region Action Methods
		#endregion

		#region Event Subscription Methods

		#endregion

		#region Sync Methods
		#endregion
		
		#region Client Validation Methods

		#endregion

		#region Server Validation Methods

		#endregion

		#region Privates

		#endregion

		#region IRadGridView Members

		void IRadGridView.ExpandGroupRow(int rowIndex)
		{
			ExpandGroupRow(rowIndex);
		}

		void IRadGridView.CollapseGroupRow(int rowIndex)
		{
			CollapseGroupRow(rowIndex);
		}

		void IRadGridView.GroupPanelItemClose(int groupPanelItemIndex)
		{
			GroupPanelItemClose(groupPanelItemIndex);
		}

		void IRadGridView.ExpandGroupHeaderRow(string header)
		{
			ExpandGroupHeaderRow(header);
		}

		void IRadGridView.CollapseGroupHeaderRow(string header)
		{
			CollapseGroupHeaderRow(header);
		}

		List<IGridViewGroupRow> IRadGridView.GroupRows
		{
			// Each interface read builds a new list from a new scan.
			get { return GroupRows.Select(r => (IGridViewGroupRow)r).ToList(); }
		}

		List<IGroupHeaderRow> IRadGridView.GroupHeaderRows
		{
			get { return GroupHeaderRows.Select(r => (IGroupHeaderRow)r).ToList(); }
		}

		IGridViewGroupPanel IRadGridView.GroupPanel
		{
			get { return GroupPanel; }
		}

		#endregion
	}
	#endregion
}
