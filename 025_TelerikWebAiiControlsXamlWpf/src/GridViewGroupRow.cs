/*
 * Models a grid group row: its expanded state, its index among its siblings, the data rows and
 * nested group rows it holds, and expand or collapse by clicking its header toggle button. Element
 * lookup runs from PART_GroupExpanderGrid to the "Content" border, then to its StackPanel, then to
 * PART_GridViewVirtualizingPanel. Each of these lookups runs again on every access. Rows recurses
 * through nested group rows, so with nested groups only the innermost data rows are collected.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using System.Linq;
using StackPanel = ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using Grid = ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: GridViewGroupRow

	public class GridViewGroupRow : Control, IGridViewGroupRow
	{
		#region Xaml Tag Name

		#endregion

		#region Automation Properties

		private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));

		#endregion

		#region Fields

		/// <summary>
		/// Both lists are rebuilt on every read of their property and then returned; they are never
		/// reused as a cache.
		/// </summary>
		private List<GridViewRow> rows;
		private IList<GridViewGroupRow> groupRows;

		#endregion

		#region Buttons

		#endregion

		#region Ctors

		public GridViewGroupRow()
		{

		}

		#endregion

		#region Public Methods

		#endregion

		#region Private Methods

		#endregion

		#region IGridViewGroupRow Implementation

		void IGridViewGroupRow.Expand()
		{
			Expand();
		}

		void IGridViewGroupRow.Collapse()
		{
			Collapse();
		}

		void IGridViewGroupRow.Toggle()
		{
			Toggle();
		}

		bool IGridViewGroupRow.IsExpanded
		{
			get { return IsExpanded; }
			set { IsExpanded = value; }
		}

		IList<IGridViewRow> IGridViewGroupRow.Rows
		{
			get { return Rows.Select(r => (IGridViewRow)r).ToList(); }
		}

		IList<IGridViewGroupRow> IGridViewGroupRow.GroupRows
		{
			get { return GroupRows.Select(r => (IGridViewGroupRow)r).ToList(); }
		}

		int IGridViewGroupRow.Index
		{
			get { return Index; }
		}

		#endregion

		#region Properties

		public bool IsExpanded
		{
			get { return (bool)GetProperty(isExpandedProperty); }
			// The setter writes the automation property directly and does not click the toggle
			// button.
			set { SetProperty(isExpandedProperty, value); }
		}

		public IList<GridViewRow> Rows
		{
			get
			{
				// Nested group rows take precedence: rows are gathered from them recursively, and
				// no direct data-row children are added in this branch. GroupRows is evaluated
				// twice here, and each evaluation scans the panel again. Example: child groups
				// holding 3 and 2 rows give 5 rows, in group order.
				if (GroupRows.Count > 0)
				{
					rows = new List<GridViewRow>();
					foreach (var groupRow in GroupRows)
					{
						rows.AddRange(groupRow.Rows);
					}
					return rows;
				}
				rows = new List<GridViewRow>();
				// VirtualizingPanel is null when the stack panel has no children, and the result
				// is then an empty list.
				if (VirtualizingPanel != null)
				{
					foreach (var child in VirtualizingPanel.Children)
					{
						// Children are matched by their lowercase XAML tag with an exact,
						// case-sensitive comparison.
						if ("gridviewrow".Equals(child.XamlTag))
						{
							rows.Add(child.CastAs<GridViewRow>());
						}
					}
				}
				return rows;
			}
		}

		public IList<GridViewGroupRow> GroupRows
		{
			get
			{
				groupRows = new List<GridViewGroupRow>();
				if (VirtualizingPanel != null)
				{
					foreach (var child in VirtualizingPanel.Children)
					{
						if ("gridviewgrouprow".Equals(child.XamlTag))
						{
							groupRows.Add(child.CastAs<GridViewGroupRow>());
						}
					}
				}
				return groupRows;
			}
		}

		public int Index
		{
			get { return AbsoluteSiblingTagIndex; }
		}

		private ToggleButton ToggleButton
		{
			get { return Grid.Find.ByName<ToggleButton>("HeaderButton"); }
		}

		private FrameworkElement VirtualizingPanel
		{
			get
			{
				StackPanel expander = Border.Find.ByType<StackPanel>();
				// Returns null without searching when the stack panel is empty. Rows and GroupRows
				// both turn that null into an empty list.
				if (expander.Children.Count <= 0)
				{
					return null;
				}
				return expander.Find.ByName("PART_GridViewVirtualizingPanel");
			}
		}

		private Grid Grid
		{
			get { return Find.ByName<Grid>("PART_GroupExpanderGrid"); }
		}

		private Border Border
		{
			get { return Grid.Find.ByName<Border>("Content"); }
		}
		#endregion

		#region Action Methods

		public void Expand()
		{
			// Clicks only when the row is collapsed. Calling Expand on a row that is already
			// expanded throws InvalidOperationException instead of doing nothing.
			if (!IsExpanded)
			{
				Toggle();
			}
			else
			{
				throw new InvalidOperationException("RadGroupRow is not collapsed so cannot be expanded!");
			}
		}

		public void Collapse()
		{
			if (IsExpanded)
			{
				Toggle();
			}
			else
			{
				throw new InvalidOperationException("RadGroupRow is not expanded so cannot be collapsed!");
			}
		}

		public void Toggle()
		{
			// Makes no state check, so each call flips whatever state the row is currently in.
			ToggleButton.User.Click();
		}

		#endregion
	}
	#endregion
}
