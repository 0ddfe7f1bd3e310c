using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    /// <summary>
    /// Implementation of ControlLocatorGroup that handles translation/identification
    /// of Telerik Gauge extension
    /// </summary>
    public class GaugeTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Represents the control name translated by this group
        /// </summary>
        public override string ControlName
        {
            get { return "RadGauge"; }
        }

        /// <summary>
        /// Represents the icon to be used by locator manager
        /// to identify this group.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Gauge;
            }
        }

        /// <summary>
        /// Gets the TechnologyType this group applies to
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get
            {
                // Only Silverlight is listed, so these gauge translators are not offered for WPF
                // applications.
                return ArtOfTest.Common.TechnologyType.Silverlight;
            }
        }

        /// <summary>
        /// Represents the control locators in the order that
        /// they will be checked
        /// </summary>
        public override void LoadLocators()
        {
            // The general gauge translator is registered first, ahead of the linear and radial
            // variants.
            Translators.Add(new GaugeTranslator());
            Translators.Add(new LinearGaugeTranslator());
            Translators.Add(new RadialGaugeTranslator());
            // Part translators come after the gauge translators. This order only matters where
            // more than one translator can match the same element.
            Translators.Add(new GaugeCustomTickMarkTranslator());
            Translators.Add(new GaugeLabelTranslator());
            Translators.Add(new GaugeLinearRangeTranslator());
            Translators.Add(new GaugeRadialRangeTranslator());
            Translators.Add(new GaugeTickTranslator());
            Translators.Add(new GaugeLinearBarTranslator());
            Translators.Add(new GaugeMarkerTranslator());
            Translators.Add(new GaugeNeedleTranslator());
            Translators.Add(new GaugeNumericIndicatorTranslator());
            Translators.Add(new GaugeRadialBarTranslator());
            Translators.Add(new GaugeStateIndicatorTranslator());
        }
    }
}
