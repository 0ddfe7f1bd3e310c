/*
 * Extends a grid row for tree list views. It adds the read-only IsExpandable and Level values from
 * automation properties, the toggle button named PART_ExpandButton, and a cell panel found as
 * TreeListCellsPanel inside DataCellsPanel. ExpandCollapse clicks that button when it exists, so
 * each call flips the row between its two states. The interface members forward to these members.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: TreeListViewRow

	public class TreeListViewRow : GridViewRow, ITreeListViewRow
	{
		#region Xaml Tag Name
		#endregion

		#region Automation Properties

		private static AutomationProperty isExpandableProperty = new AutomationProperty("IsExpandable", typeof(bool));

		private static AutomationProperty levelProperty = new AutomationProperty("Level", typeof(int));
		#endregion

		#region Fields
		#endregion

		#region Buttons
		#endregion

		#region Ctors



		#endregion

		#region Public Methods
		#endregion

		#region Properties

		public bool IsExpandable
		{
			get { return (bool)GetProperty(isExpandableProperty); }
		}

		public int Level
		{
			// The remote "Level" value is cast to int, so a missing or non-int value throws when
			// read.
			get { return (int)GetProperty(levelProperty); }
		}

		public ToggleButton ExpandButton
		{
			get { return Find.ByName<ToggleButton>("PART_ExpandButton"); }
		}

		protected override FrameworkElement CellPanel
		{
			// Overrides the base cell panel so that cells are read from the panel found by the
			// type name TreeListCellsPanel.
			get { return DataCellsPanel.Find.ByType("TreeListCellsPanel"); }
		}

		#endregion

		#region Action Methods

		public void ExpandCollapse()
		{
			// ExpandButton searches again on each access, so the null check and the click look up
			// the button separately. A row without the button is left unchanged.
			if (ExpandButton != null)
			{
				ExpandButton.User.Click();
			}
		}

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

		#region ITreeListViewRow Implementation

		void ITreeListViewRow.ExpandCollapse()
		{
			ExpandCollapse();
		}

		bool ITreeListViewRow.IsExpandable
		{
			get { return IsExpandable; }
		}

		int ITreeListViewRow.Level
		{
			get { return Level; }
		}

		IToggleButton ITreeListViewRow.ExpandButton
		{
			get { return ExpandButton; }
		}

		#endregion
	}
	#endregion
}
