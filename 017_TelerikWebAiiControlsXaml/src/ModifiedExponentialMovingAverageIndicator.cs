namespace Telerik.WebAii.Controls.Xaml
{
    public class ModifiedExponentialMovingAverageIndicator : ContinuousSeriesBase
    {
        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // The tag is the class name in lower case. XPath lookups for this indicator must use
            // it exactly.
            get { return "modifiedexponentialmovingaverageindicator"; }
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
