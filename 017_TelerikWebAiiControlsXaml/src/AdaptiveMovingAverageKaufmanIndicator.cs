namespace Telerik.WebAii.Controls.Xaml
{
    public class AdaptiveMovingAverageKaufmanIndicator : ContinuousSeriesBase
    {
        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // The tag is the class name in lower case. Find.ByXPath queries must use this exact
            // string to reach this indicator.
            get { return "adaptivemovingaveragekaufmanindicator"; }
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
