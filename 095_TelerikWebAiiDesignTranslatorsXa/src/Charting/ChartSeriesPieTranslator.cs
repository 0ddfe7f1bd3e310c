/*
 * Ties elements matched by the pie tag expression to the ChartSeriesPie wrapper, under
 * ChartPanelTranslator as the only direct parent, and offers four verification types. The locator
 * array is built on the first read of Locators and kept for reuse; the parent and verification
 * arrays are created fresh whenever they are requested. TranslateCommand produces no action
 * descriptor, so the translator identifies the series and supplies verifications without recording
 * any actions.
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
    public class ChartSeriesPieTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Lazily filled cache for Locators; null before first use.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The single null check guarantees one allocation per instance and a shared array
                // thereafter.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=pie"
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
                // The pie wrapper type, separate from the doughnut wrapper even though both are
                // offered a start and sweep angle verification.
                return typeof(ChartSeriesPie);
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
            // Color, type, label text and start/sweep angle verifications, in a new array per
            // call.
            return new Type[]
            {
                typeof(PieSeriesColorVerification),
                typeof(PieSeriesTypeVerification),
                typeof(PieSeriesLabelTextVerification),
                typeof(PieSeriesStartSweepAngleVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // C# requires the out parameter to be set; null with false means no command is turned
            // into an action.
            recordedDescriptor = null;
            return false;
        }
    }
}
