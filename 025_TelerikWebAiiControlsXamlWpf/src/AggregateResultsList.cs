/*
 * Finds the aggregate result cells shown inside an items control and exposes them both as concrete
 * cells and as interface cells. The lookup starts at the ItemsPresenter, takes its StackPanel and
 * the first ContentPresenter in it, and then collects every GridViewAggregateResultCell below that
 * presenter. Nothing is cached, so each read searches the current tree again. An empty stack panel
 * or presenter makes the concrete property return null, and the interface property turns that null
 * into an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;
using StackPanel = ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel;
using ContentPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;
using ItemsPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: AggregateResultsList

	public class AggregateResultsList : ItemsControl, IAggregateResultsList
	{
		#region Xaml Tag Name
		#endregion

		#region Automation Properties
		#endregion

		#region Fields
		#endregion

		#region Buttons
		#endregion

		#region Ctors

		public AggregateResultsList()
		{

		}

		#endregion

		#region Public Methods
		#endregion

		#region Private Methods
		#endregion

		#region IAggregateResultsList Implementation

		System.Collections.Generic.IList<IGridViewAggregateResultCell> IAggregateResultsList.AggregateResultCells
		{
			// Converts to the interface type; when the concrete list is null an empty list is
			// returned.
			get { return (AggregateResultCells ?? new List<GridViewAggregateResultCell>()).Select(c => (IGridViewAggregateResultCell)c).ToList(); }
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns null rather than an empty list when there is no presenter or the presenter has
		/// no children, so a caller of this property must check for null.
		/// </summary>
		public System.Collections.Generic.IList<GridViewAggregateResultCell> AggregateResultCells
		{
			get
			{
				var presenter = ContentPresenter;
				if (presenter == null || presenter.Children.Count <= 0)
				{
					return null;
				}
				return presenter.Find.AllByType<GridViewAggregateResultCell>();
			}
		}

		private ItemsPresenter ItemsPresenter
		{
			get { return Find.ByType<ItemsPresenter>(); }
		}

		private ContentPresenter ContentPresenter
		{
			get
			{
				var stackPanel = ItemsPresenter.Find.ByType<StackPanel>();
				if (stackPanel.Children.Count <= 0)
				{
					// Null means the stack panel is empty; AggregateResultCells then returns null.
					return null;
				}
				// Only the first ContentPresenter in the stack panel is searched, so cells under
				// any later presenter are not part of the result.
				return stackPanel.Find.AllByType<ContentPresenter>()[0];
			}
		}

		#endregion

		#region Action Methods
		#endregion

		#region Sync Methods

		#endregion

		#region Client Validation Methods

		#endregion

		#region Server Validation Methods


		#endregion

		#region Privates
		#endregion
	}
	#endregion
}
