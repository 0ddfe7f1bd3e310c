namespace Telerik.WebAii.Controls.Xaml
{
    public class RateOfChangeIndicator : ContinuousSeriesBase
    {
        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // The tag is the lower-case class name. XPath searches for this indicator must use it
            // character for character.
            get { return "rateofchangeindicator"; }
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
