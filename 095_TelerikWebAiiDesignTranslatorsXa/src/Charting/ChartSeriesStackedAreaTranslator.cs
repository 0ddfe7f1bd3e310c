/*
 * Maps elements matched by the stackedarea tag expression to the ChartSeriesStackedArea wrapper,
 * with ChartPanelTranslator as the sole direct parent, and returns four verification types. The
 * find-expression array is built on first access and cached, while the parent and verification
 * lists are allocated per call. TranslateCommand declines every command, so the class only
 * identifies the series and supplies checks, and no action is recorded through it.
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
    public class ChartSeriesStackedAreaTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Holds the locator array once built; null means not yet read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // One allocation per instance; every read after the first returns this same
                // object.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=stackedarea"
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
                // The stacked area wrapper, distinct from the 100-percent stacked area wrapper.
                return typeof(ChartSeriesStackedArea);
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
            // The same four kinds of check as the 100-percent stacked area translator, typed for
            // this series, in a new array each call.
            return new Type[]
            {
                typeof(StackedAreaSeriesColorVerification),
                typeof(StackedAreaSeriesTypeVerification),
                typeof(StackedAreaSeriesLabelTextVerification),
                typeof(StackedAreaSeriesStartEndPointPropertyVerification),
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be set before exit; null with false leaves each command
            // unrecorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
