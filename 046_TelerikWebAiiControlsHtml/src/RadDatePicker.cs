/*
 * Extends the picker wrapper with its calendar, which is looked up anew on each read by the picker
 * id plus "_calendar".
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
	public class RadDatePicker : RadPicker
	{
		public RadDatePicker()
			: base() { }

		public RadDatePicker(Element element)
			: base(element) { }

		public RadCalendar Calendar
		{
			get
			{
				return OwnerBrowser.Find.ById<RadCalendar>(PickerId + "_calendar");
			}
		}
	}
}
