/*
 * Returns the visible rows of a tree list view. Each read refreshes the control, scans the
 * virtualizing panel's direct children for the treelistviewrow tag, and keeps only the rows that
 * report IsVisible. The interface property converts that list into ITreeListViewRow items.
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
using ArtOfTest.WebAii.Win32;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: RadTreeListView

	public class RadTreeListView : GridViewDataControl, IRadTreeListView
	{
		#region Xaml Tag Name
		#endregion

		#region Automation Properties
		#endregion

		#region Fields

		/// <summary>
		/// Rebuilt on each read of Rows and returned directly; it is never reused.
		/// </summary>
		private List<TreeListViewRow> rows;
		#endregion

		#region Buttons

		#endregion

		#region Ctors

		#endregion

		#region Public Methods



		#endregion

		#region Properties

		public virtual IList<TreeListViewRow> Rows
		{
			get
			{
				rows = new List<TreeListViewRow>();
				// The refresh comes before the scan so that rows shown or hidden by ExpandCollapse
				// are seen.
				Refresh();
				foreach (var child in VirtualizingPanel.Children)
				{
					if ("treelistviewrow".Equals(child.XamlTag))
					{
						// Rows whose IsVisible is false are skipped. Each matching child is cast
						// twice, once for the check and once to be added.
						if (child.CastAs<TreeListViewRow>().IsVisible)
						{
							rows.Add(child.CastAs<TreeListViewRow>());
						}
					}

				}
				return rows;
			}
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

		#region IRadTreeListView Implementation

		System.Collections.Generic.IList<ITreeListViewRow> IRadTreeListView.Rows
		{
			get { return Rows.Select(r => (ITreeListViewRow)r).ToList(); }
		}

		#endregion
	}
	#endregion
}
