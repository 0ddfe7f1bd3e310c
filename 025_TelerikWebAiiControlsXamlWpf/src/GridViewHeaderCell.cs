/*
 * Drives a grid column header in tests by finding its named parts (sort indicator, gripper thumbs,
 * filter controls) and reading its sorting state from the live control. It also performs drags: to
 * the group panel, onto another header's gripper, or sideways to resize. Filter controls are
 * searched with a widened strategy that is put back afterwards. Each drag except Resize ends with
 * Refresh so later reads see the updated tree, and the explicit interface members just forward to
 * the public ones.
 */
using System;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Drawing;
using WpfAutomation = ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class GridViewHeaderCell : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, Telerik.WebAii.Controls.Xaml.IGridViewHeaderCell
	{
		private static AutomationProperty sortingStateProperty = new AutomationProperty("SortingState", typeof(String));

		public int Index
		{
			get
			{
				return this.AbsoluteSiblingTagIndex;
			}
		}

		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Path SortIndicator
		{
			get
			{
				return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>("PART_SortIndicator");
			}
		}

		public string SortingState
		{
			get
			{
				return (string)this.GetProperty(sortingStateProperty);
			}
		}

		public FilteringControl FilteringControl
		{
			get
			{
				return this.Find.ByType<FilteringControl>();
			}
		}

		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb LeftHeaderGripper
		{
			get
			{
				return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("PART_LeftHeaderGripper");
			}
		}

		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb RightHeaderGripper
		{
			get
			{
				return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb>("PART_RightHeaderGripper");
			}
		}

		public WpfAutomation.Control FilteringDropDown
		{
			get
			{
				var strategy = this.Find.Strategy;
				// Widens the search to popups as well as the visual tree; the previous strategy is
				// saved so other lookups through this Find keep their usual scope.
				this.Find.Strategy = FindStrategy.VisualTreeAndPopups;
				try
				{
					return this.Find.ByName<WpfAutomation.Control>("PART_DistinctFilterControl");
				}
				finally
				{
					// Runs even when the lookup throws, so the wider strategy never carries over
					// into later searches.
					this.Find.Strategy = strategy;
				}
			}
		}

		public FieldFilterControl FieldFilterControl
		{
			get
			{
				var strategy = this.Find.Strategy;
				// Same save, widen and restore pattern as FilteringDropDown.
				this.Find.Strategy = FindStrategy.VisualTreeAndPopups;
				try
				{
					return this.Find.ByName<FieldFilterControl>("PART_FieldFilterControl");
				}
				finally
				{
					this.Find.Strategy = strategy;
				}
			}
		}

		public void DragToGroupPanel()
		{
			// Finds the enclosing RadGridView and uses its group panel as the drop target.
			var groupPanel = this.Parent<RadGridView>().GroupPanel;
			this.DragToGroupPanel(groupPanel);
		}

		public void DragToHeaderGripper(int headerCellIndexTarget, HeaderCellThumbName thumbName)
		{            
			// headerCellIndexTarget indexes the parent row's HeaderCells list, which keeps only
			// header-cell children; an out-of-range index throws before any drag.
			var currentHeaderCell = this.Parent<GridViewHeaderRow>().HeaderCells[headerCellIndexTarget];

			switch (thumbName)
			{
				case HeaderCellThumbName.LeftThumb:
					this.User.DragTo(currentHeaderCell.LeftHeaderGripper);
					break;
				case HeaderCellThumbName.RightThumb:
					this.User.DragTo(currentHeaderCell.RightHeaderGripper);
					break;
				// Any other thumb value drags nothing, but the Refresh below still runs.
				default:
					break;
			}
			// Refreshes so this wrapper reflects the tree after the drop.
			this.Refresh();
		}

		public void DragToGroupPanel(FrameworkElement groupPanel)
		{                        
			this.User.DragTo(groupPanel);
			this.Refresh();
		}

		public void Resize(Int32 widthOffset)
		{
			// Grabs the right gripper at its top-left screen corner (a rectangle at (300, 20) puts
			// the mouse at (300, 20)), then calls DragTo with widthOffset horizontally and 0
			// vertically. Unlike the other drags, no Refresh follows.
			Rectangle boudaryRectangle = RightHeaderGripper.GetScreenRectangle();

			this.User.HoverOver(new System.Drawing.Point(boudaryRectangle.Location.X, boudaryRectangle.Location.Y));
			this.User.DragTo(widthOffset, 0);
		}

		#region IGridViewHeaderCell Implementation

		void IGridViewHeaderCell.DragToGroupPanel()
		{
			this.DragToGroupPanel();
		}

		void IGridViewHeaderCell.DragToGroupPanel(FrameworkElement groupPanel)
		{
			this.DragToGroupPanel(groupPanel);
		}

		void IGridViewHeaderCell.DragToHeaderGripper(int headerCellIndexTarget, HeaderCellThumbName thumbName)
		{
			this.DragToHeaderGripper(headerCellIndexTarget, thumbName);
		}

		void IGridViewHeaderCell.Resize(int widthOffset)
		{
			this.Resize(widthOffset);
		}

		int IGridViewHeaderCell.Index
		{
			get
			{
				return this.Index;
			}
		}

		FrameworkElement IGridViewHeaderCell.FilteringDropDown
		{
			get
			{
				return this.FilteringDropDown;
			}
		}

		FrameworkElement IGridViewHeaderCell.FieldFilteringControl
		{
			get
			{
				return this.FieldFilterControl;
			}
		}

		FrameworkElement IGridViewHeaderCell.FilteringControl
		{
			get
			{
				return this.FilteringControl;
			}
		}

		FrameworkElement IGridViewHeaderCell.LeftHeaderGripper
		{
			get
			{
				return this.LeftHeaderGripper;
			}
		}

		FrameworkElement IGridViewHeaderCell.RightHeaderGripper
		{
			get
			{
				return this.RightHeaderGripper;
			}
		}

		FrameworkElement IGridViewHeaderCell.SortIndicator
		{
			get
			{
				return this.SortIndicator;
			}
		}

		string IGridViewHeaderCell.SortingState
		{
			get
			{
				return this.SortingState;
			}
		}

		#endregion
	}
}
