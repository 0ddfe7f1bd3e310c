namespace Telerik.WebAii.Controls.Xaml
{
    public class ExponentialMovingAverageIndicator : ContinuousSeriesBase
    {
        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // The lower-case class name serves as the XAML tag. XPath searches must use this
            // string unchanged.
            get { return "exponentialmovingaverageindicator"; }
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
