// RadBusyIndicator is declared in no file of the first commit: written from its interface (IRadBusyIndicator, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadBusyIndicator control. <seealso cref="IRadBusyIndicator"/>
    /// </summary>
    public class RadBusyIndicator : ArtOfTest.WebAii.Silverlight.UI.ContentControl, IRadBusyIndicator
    {
        private static AutomationProperty isBusyProperty = new AutomationProperty(@"IsBusy", typeof(bool));

        private static AutomationProperty isIndeterminateProperty = new AutomationProperty(@"IsIndeterminate", typeof(bool));

        /// <summary>
        /// Gets whether the RadBusyIndicator is busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return (bool)this.GetProperty(isBusyProperty);
            }
        }

        /// <summary>
        /// Gets whether the RadBusyIndicator shows an indeterminate progress.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return (bool)this.GetProperty(isIndeterminateProperty);
            }
        }
    }
}
