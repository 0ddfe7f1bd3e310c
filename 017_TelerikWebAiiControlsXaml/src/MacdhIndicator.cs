using System.Collections.Generic;
using System.Linq;
using Border = ArtOfTest.WebAii.Silverlight.UI.Border;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Every Border below this element counts as a histogram bar and is wrapped as a
    /// ChartViewBarItem.
    /// </summary>
    public class MacdhIndicator : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        /// <summary>
        /// Gets the collection of all elements of the MACD Histogram indicator
        /// </summary>
        public IList<ChartViewBarItem> Indicators
        {
            get
            {
                // The search runs again on each read, so the list holds the bars present at that
                // moment.
                return this.Find.AllByType<Border>()
                       .Select(border => new ChartViewBarItem(border))
                       .ToList();
            }
        }

        /// <summary>
        /// Gets the count of elements of the MACD Histogram indicator
        /// </summary>
        public int IndicatorsCount
        {
            // Counting repeats the whole search and wrapping.
            get { return this.Indicators.Count; }
        }

        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            get { return "macdhindicator"; }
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
