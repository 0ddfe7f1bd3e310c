/*
 * Ties chart elements matched by the doughnut tag expression to the ChartSeriesDoughnut wrapper,
 * names ChartPanelTranslator as the only direct parent, and offers four verification types. The
 * find-expression array is built on first read and cached in a field, while the parent and
 * verification arrays are rebuilt on every call. TranslateCommand records nothing, so this
 * translator identifies elements and supplies verifications but never produces an action.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using System.Windows;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class ChartSeriesDoughnutTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Null until Locators is first read, then holds the one array returned on every later
        /// read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Building only when null means all callers share one array instance, so changing
                // its elements affects every later lookup.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=doughnut"
                        )
                    };
                }

                return findExpressions;
            }
        }

        #endregion Locators

        #region ControlType

        public override Type ControlType
        {
            get
            {
                return typeof(ChartSeriesDoughnut);
            }
        }

        #endregion ControlType

        #region ParentLocators

        /// <summary>
        /// Specify an array listing the Locators of the direct 
        /// parents of this control.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]
                {
                    typeof(ChartPanelTranslator)
                };
            } 
        } 

        #endregion ParentLocators

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Each call returns a new array, with the four types in the listed order.
            return new Type[]
            {
                typeof(DoughnutSeriesColorVerification),
                typeof(DoughnutSeriesLabelTextVerification),
                typeof(DoughnutSeriesTypeVerification),
                typeof(DoughnutSeriesStartSweepAngleVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be set before returning; null with false means no captured
            // command is ever turned into a recorded action.
            recordedDescriptor = null;
            return false;
        }
    }
}
