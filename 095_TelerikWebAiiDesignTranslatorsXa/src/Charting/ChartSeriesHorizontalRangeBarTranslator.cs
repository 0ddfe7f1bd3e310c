/*
 * Connects elements matched by the horizontalrangebar tag expression to the
 * ChartSeriesHorizontalRangeBar wrapper, declares ChartPanelTranslator as its only direct parent,
 * and exposes four verification types. Locators builds its single-entry array on first use and
 * keeps it in a field; the parent list and verification list are fresh arrays on every call.
 * TranslateCommand always reports false with a null descriptor, so recording produces no action
 * from this translator.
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
    public class ChartSeriesHorizontalRangeBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Holds the lazily built locator array; stays null until the first read of Locators.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The null test makes construction happen once per instance, after which the same
                // array object is handed out.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=horizontalrangebar"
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
                return typeof(ChartSeriesHorizontalRangeBar);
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
                // A new one-element array on each read, so a caller altering it cannot affect
                // another caller.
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
            // The same four kinds of check the horizontal bar translator offers, each typed for
            // the horizontal range bar series.
            return new Type[]
            {
                typeof(HorizontalRangeBarSeriesColorVerification),
                typeof(HorizontalRangeBarSeriesDimensionsVerification),
                typeof(HorizontalRangeBarSeriesTypeVerification),
                typeof(HorizontalRangeBarSeriesLabelTextVerification)
            };
        }

        #endregion

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Setting the out parameter first is mandatory in C#; returning false with a null
            // descriptor leaves every captured command unrecorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
