/*
 * Ties elements found by the stackedarea100 tag expression to the ChartSeriesStackedArea100
 * wrapper, names ChartPanelTranslator as the direct parent, and exposes four verification types.
 * The locator array is allocated when Locators is first read and reused afterwards; the parent and
 * verification arrays are new on every call. No captured command becomes an action, so this
 * translator handles only identification of the series and its verifications.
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
    public class ChartSeriesStackedArea100Translator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Cached locator array; null only before the first Locators read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The null check restricts construction to once per instance, so later callers all
                // receive the same array.
                if (findExpressions == null)
                {
                    // The 100 suffix separates this tag value from the one used by the stacked
                    // area translator.
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=stackedarea100"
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
                return typeof(ChartSeriesStackedArea100);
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
            // Color, type, label text and start/end point property verifications, in a new array
            // each time.
            return new Type[]
            {
                typeof(StackedArea100SeriesColorVerification),
                typeof(StackedArea100SeriesTypeVerification),
                typeof(StackedArea100SeriesLabelTextVerification),
                typeof(StackedArea100SeriesStartEndPointPropertyVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // C# requires the out parameter to be assigned; null with false means no action is
            // recorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
