namespace Telerik.WebAii.Controls.Xaml
{
    public class AverageTrueRangeIndicator : ContinuousSeriesBase
    {
        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // This is the lower-case form of the class name. An XPath query for this indicator has
            // to use exactly this tag.
            get { return "averagetruerangeindicator"; }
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
