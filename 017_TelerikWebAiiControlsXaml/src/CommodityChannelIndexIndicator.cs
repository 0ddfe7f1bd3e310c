namespace Telerik.WebAii.Controls.Xaml
{
    public class CommodityChannelIndexIndicator : ContinuousSeriesBase
    {
        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // Matches the class name in lower case. Every Find.ByXPath lookup for this indicator
            // must name exactly this tag.
            get { return "commoditychannelindexindicator"; }
        }

        /// <summary>
        /// Associates a new reference object with this control proxy object
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // ALWAYS call base.
            base.AssignReference(reference);
        }
    }
}
