/*
 * Reads the text shown by the map's mouse location indicator.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class MapMouseLocationIndicator : Control
    {
        public MapMouseLocationIndicator()
        { }

		public string IndicatorText
		{
			get
			{
				// Uses the first TextBlock that the search finds, so the indicator is assumed to
				// show one text element.
				var textBlock = Find.ByType<TextBlock>();
				return textBlock.Text;
			}
		}

		public override string XamlTag
		{
			get { return "mapmouselocationindicator"; }
		}

		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
		}
    }
}
