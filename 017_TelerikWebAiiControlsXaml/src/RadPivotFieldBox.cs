/*
 * Wraps a pivot field list box and collects its items once per instance.
 */
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotFieldBox : ContentControl,IRadPivotFieldBox
	{
		private IList<IRadPivotFieldBoxItem> items;

		public RadPivotFieldBox()
    {
    }
    
		public override string XamlTag 
		{
			get 
			{
				return "fieldbox";
			}
		}

		public IList<IRadPivotFieldBoxItem> FieldBoxItems
		{
			get
			{
				// The list is filled on the first read and never refreshed afterwards, so items
				// added or removed later are not seen through this instance.
				if(items == null)
				{
					items = new List<IRadPivotFieldBoxItem>();
					XamlFindExpression fieldBoxItemExpression = new XamlFindExpression("XamlTag=fieldboxitem");
					foreach (FrameworkElement fe in Find.AllByExpression(fieldBoxItemExpression))
					{
						// Double-checks the tag of each search result before the cast, so only
						// fieldboxitem elements are added.
						if(fe.XamlTag == "fieldboxitem")
							items.Add(fe.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotFieldBoxItem>());
					}
				}
					return items;
			}
		}
	}
}
