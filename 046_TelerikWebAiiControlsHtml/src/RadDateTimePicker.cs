/*
 * Adds the time view to the date picker, found on each read by the picker id plus "_timeView"
 * anywhere in the page.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{	
	public class RadDateTimePicker : RadDatePicker
	{
		public RadDateTimePicker()
			: base()
		{ }

		public RadDateTimePicker(Element element)
			: base(element) 
		{ }

		public RadTimeView TimeView
		{
			get
			{
				return OwnerBrowser.Find.ById<RadTimeView>(PickerId + "_timeView");
			}
		}
	}
}
