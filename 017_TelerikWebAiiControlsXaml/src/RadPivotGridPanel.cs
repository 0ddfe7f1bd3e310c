/*
 * Wraps a pivot row or column header panel and collects its headers and group headers. The four
 * lists are each filled on first read and then kept for the life of the instance, so later changes
 * to the grid, such as expanding or collapsing, are not seen until a new panel wrapper is
 * obtained.
 */
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Row or column header panel. Headers and AllHeaders keep separate caches, and so do GroupHeaders
	/// and AllGroupHeaders.
	/// </summary>
	public class RadPivotGridPanel : ContentControl,IRadPivotGridPanel
	{
		/// <summary>
		/// Each of these four fields stays null until its own getter fills it; after that it is
		/// returned unchanged.
		/// </summary>
		private IList<IRadPivotHeader> headers;
		private IList<IRadPivotGroupHeader> groupheaders;
		private IList<IRadPivotHeader> allHeaders;
		private IList<IRadPivotGroupHeader> allGroupHeaders;


		public RadPivotGridPanel()
		{
		}

		public override string XamlTag
		{
			get
			{
				return "pivotgridpanel";
			}
		}

		public IList<IRadPivotHeader> Headers
		{
			get
			{
				// Searches all descendants by type and keeps only visible pivot headers.
				if(headers == null)
				{
					headers = new List<IRadPivotHeader>();
					// The tag check that follows filters the search results down to elements whose
					// XamlTag is pivotheader.
					foreach (FrameworkElement fe in Find.AllByType("pivotheader")) 
					{
						if((fe.XamlTag == "pivotheader") && (fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotHeader>().ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible))
						headers.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotHeader>());
					}
				}
					return headers;
			}
		}

		public IList<IRadPivotHeader> AllHeaders
		{
			get
			{
				if(allHeaders == null)
				{
					allHeaders = new List<IRadPivotHeader>();
					// Unlike Headers, this looks only at the panel's direct Children and does not
					// filter by visibility.
					foreach (FrameworkElement fe in Children) 
					{
						if(fe.XamlTag == "pivotheader")
						allHeaders.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotHeader>());
					}
				}
					return allHeaders;
			}
		}

		public IList<IRadPivotGroupHeader> GroupHeaders
		{
			get
			{
				if(groupheaders == null)
				{
					groupheaders = new List<IRadPivotGroupHeader>();
					foreach (FrameworkElement fe in Children) 
					{
						// Keeps only visible group headers among the direct children; the
						// visibility check reads the element through the RadPivotHeader wrapper.
						if((fe.XamlTag == "pivotgroupheader") && (fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotHeader>().ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible))
							groupheaders.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotGroupHeader>());
					}
				}
					return groupheaders;
			}
		}

		public IList<IRadPivotGroupHeader> AllGroupHeaders
		{
			get
			{
				if(allGroupHeaders == null)
				{
					allGroupHeaders = new List<IRadPivotGroupHeader>();
					// Keeps every group header child, whether visible or hidden.
					foreach (FrameworkElement fe in Children) 
					{
						if(fe.XamlTag == "pivotgroupheader")
							allGroupHeaders.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotGroupHeader>());
					}
				}
					return allGroupHeaders;
			}
		}
	}
}
