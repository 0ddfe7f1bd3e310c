/*
 * Models a group header row: its expanded state, its nesting level, its header text, and expand or
 * collapse by clicking the HeaderButton inside PART_GroupExpanderGrid. Expand and Collapse read
 * IsExpanded before clicking and throw InvalidOperationException when the row is already in the
 * requested state. Toggle clicks without any check. RadGridView finds these rows by comparing
 * their Header text exactly.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Grid = ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: GroupHeaderRow

	public class GroupHeaderRow : Control, IGroupHeaderRow
	{
		#region Xaml Tag Name

		#endregion

		#region Automation Properties

		private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));

		/// <summary>
		/// Level is read and written as an int through the remote "Level" property.
		/// </summary>
		private static AutomationProperty levelProperty = new AutomationProperty("Level", typeof(int));

		#endregion

		#region Fields
		#endregion

		#region Buttons
		#endregion

		#region Ctors

		public GroupHeaderRow()
		{

		}

		#endregion

		#region Public Methods
		#endregion

		#region Private Methods
		#endregion

		#region IGroupHeaderRow Implementation

		void IGroupHeaderRow.Expand()
		{
			Expand();
		}

		void IGroupHeaderRow.Collapse()
		{
			Collapse();
		}

		void IGroupHeaderRow.Toggle()
		{
			Toggle();
		}

		bool IGroupHeaderRow.IsExpanded
		{
			get { return IsExpanded; }
			set { IsExpanded = value; }
		}

		int IGroupHeaderRow.Level
		{
			get { return Level; }
			set { Level = value; }
		}

		#endregion

		#region Properties

		public bool IsExpanded
		{
			get { return (bool)GetProperty(isExpandedProperty); }
			set { SetProperty(isExpandedProperty, value); }
		}

		public int Level
		{
			get { return (int)GetProperty(levelProperty); }
			set { SetProperty(levelProperty, value); }
		}

		public string Header
		{
			// Reads only the first TextBlock in the row's subtree, so the header is whatever text
			// that block shows.
			get { return Find.ByType<TextBlock>().Text; }
		}

		private ToggleButton ToggleButton
		{
			get { return Grid.Find.ByName<ToggleButton>("HeaderButton"); }
		}

		private Grid Grid
		{
			get { return Find.ByName<Grid>("PART_GroupExpanderGrid"); }
		}
		#endregion

		#region Action Methods

		public void Expand()
		{
			// Example: when IsExpanded is false, one click is made; when it is true, an exception
			// is thrown and nothing is clicked.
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
			// Each call clicks once, so calling it twice leaves the row as it started.
			ToggleButton.User.Click();
		}

		#endregion
	}
	#endregion
}
