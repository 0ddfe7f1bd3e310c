using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Gauge
{
    /// <summary>
    /// RadGauge Translator that identify RadGauge based on RadGauge specific Html structure.
    /// </summary>
    public class GaugeTranslatorsGroup : RadTranslatorGroup
    {

        public override Image IdentifyIcon
        {
            get
            {
                // Icon from the project resources, shown for identified gauges.
                return Properties.Resources.Gauge;
            }
        }


        public override void LoadLocators()
        {
            // A single translator; gauges are located only by RadGaugeTranslator.
            base.Translators.Add(new RadGaugeTranslator());
        }
    }
}
