using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Gauge
{
    /// <summary>
    /// Translator for RadGauge class that provides action and verification support.
    /// </summary>
    public class RadGaugeTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        #region Fields

        //FindExpression to uniquely identify a RadGauge
        IFindExpression[] findExpressions;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Find Expressions to find the control uniquely in the DOM.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Created once on first use and cached for later lookups.
                if (this.findExpressions == null)
                {
                    //initialize Find Expression only first time the control is translated.
                    HtmlFindExpression GaugeExpression = new HtmlFindExpression(new string[] { "class=~k-gauge" , "TagName=div"});
                    // Requires a div whose class contains k-gauge, using the "=~" form as
                    // used for explorer items.
                    this.findExpressions = new HtmlFindExpression[] { GaugeExpression };
                }
                return findExpressions;
            }
        }


        /// <summary>
        /// Returns the ControlType of RadGauge.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadGauge);
            }
        }

        /// <summary>
        /// Method invoked by WebAii Controls Translation Engine to translate Html control actions
        /// on the Gauge.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // Gauges record no actions: every command is left to other translators, matching the
            // empty ControlActionTypes.
            return false;
        }

        /// <summary>
        /// Array of verifications supported by WebAii.
        /// </summary>
        public Type[] GetVerifications()
        {
            // A verification-only control: these are all the checks offered for a gauge element.
            return new Type[] {
                    typeof(GaugeTypeIsOrIsNotVerificationDescriptor), 
                    typeof(GaugeValueDescriptor), 
                    typeof(GaugeMinValueDescriptor), 
                    typeof(GaugeMaxValueDescriptor),
                    typeof(GaugeWidthDescriptor),
                    typeof(GaugeHeightDescriptor),
                    typeof(GaugeSkinVerificationDescriptor)};
        }
        /// <summary>
        /// Returns the ControlActionType.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                // Empty because TranslateCommand never produces an action.
                return new Type[] { };
            }
        }

        #endregion Methods
    }
}
