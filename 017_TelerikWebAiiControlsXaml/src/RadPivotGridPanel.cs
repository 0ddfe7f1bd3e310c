using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Row or column header panel. Headers and AllHeaders share one cache, and so do GroupHeaders
	/// and AllGroupHeaders.
	/// </summary>
	public class RadPivotGridPanel : ContentControl,IRadPivotGridPanel
	{
		private IList<IRadPivotHeader> headers;
		private IList<IRadPivotGroupHeader> groupheaders;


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
				// Searches all descendants by type and keeps only visible pivot headers. If
				// AllHeaders was read first, its list is returned here instead.
				if(headers == null)
				{
					headers = new List<IRadPivotHeader>();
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
				if(headers == null)
				{
					headers = new List<IRadPivotHeader>();
					// Reads only direct children and keeps hidden headers as well.
					foreach (FrameworkElement fe in Children) 
					{
						if(fe.XamlTag == "pivotheader")
						headers.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotHeader>());
					}
				}
					return headers;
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
						// Visibility is read through the header wrapper, but the item is added as
						// a group header.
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
				if(groupheaders == null)
				{
					groupheaders = new List<IRadPivotGroupHeader>();
					// Keeps every group header child, whether visible or hidden, unless
					// GroupHeaders filled the cache first.
					foreach (FrameworkElement fe in Children) 
					{
						if(fe.XamlTag == "pivotgroupheader")
							groupheaders.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotGroupHeader>());
					}
				}
					return groupheaders;
			}
		}
	}
}
