/*
 * Models one item in a grid's group panel: its panel cells, the opacity of its connecting line,
 * the visibility of its insertion point, and a Close action. The two visual values are automation
 * properties read from and written to the live element. Cells runs a new search each time it is
 * read. Close acts on the first GridViewGroupPanelCell inside the item, and the explicit interface
 * method forwards to that same Close.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Visibility = ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: GridViewGroupPanelItem

	public class GridViewGroupPanelItem : FrameworkElement, IGridViewGroupPanelItem
	{
		#region Xaml Tag Name



		#endregion

		#region Automation Properties

		private static AutomationProperty connectingLineOpacityProperty = new AutomationProperty("ConnectingLineOpacity", typeof(double));

		private static AutomationProperty insertionPointVisibilityProperty = new AutomationProperty("InsertionPointVisibility", typeof(Visibility));

		#endregion

		#region Fields

		/// <summary>
		/// Only written and returned by Cells; each read overwrites it, so it never holds an older
		/// result.
		/// </summary>
		private IList<GridViewGroupPanelCell> cells;

		#endregion

		#region Buttons

		#endregion

		#region Ctors

		public GridViewGroupPanelItem()
		{

		}

		#endregion

		#region Public Methods

		#endregion

		#region Private Methods

		#endregion

		#region IGridViewGroupPanelItem Implementation

		#endregion

		#region Properties

		public IList<GridViewGroupPanelCell> Cells
		{
			get
			{
				// The search runs on every access, so the list shows the cells present at the
				// moment of the read.
				cells = Find.AllByType<GridViewGroupPanelCell>();
				return cells;
			}
		}

		public double ConnectingLineOpacity
		{
			get { return (double)GetProperty(connectingLineOpacityProperty); }
			set { SetProperty(connectingLineOpacityProperty, value); }
		}

		public Visibility InsertionPointVisibility
		{
			get { return (Visibility)GetProperty(insertionPointVisibilityProperty); }
			set { SetProperty(insertionPointVisibilityProperty, value); }
		}

		#endregion

		#region Action Methods

		public void Close()
		{
			// Only the first matching cell in the item's subtree is closed.
			Find.ByType<GridViewGroupPanelCell>().Close();
		}

		#endregion

		#region Privates

		#endregion

		#region IGridViewGroupPanelItem Members

		void IGridViewGroupPanelItem.Close()
		{
			Close();
		}

		#endregion
	}
	#endregion
}
