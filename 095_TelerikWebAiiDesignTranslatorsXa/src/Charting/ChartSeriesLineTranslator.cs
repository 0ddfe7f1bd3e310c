/*
 * Binds line-tagged elements that also satisfy a hierarchy constraint based on the lineseries tag
 * to the ChartSeriesLine wrapper, with ChartPanelTranslator as the direct parent and three
 * verification types. Unlike the other series translators here, its single find expression carries
 * two conditions. The expression is built once on first read and cached; the parent and
 * verification arrays are rebuilt per call, and TranslateCommand never records an action.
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
    public class ChartSeriesLineTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Null until the first Locators read, afterwards the cached single-expression array.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // On its own this expression would accept any element whose tag is line; the
                    // constraint added next narrows it.
                    XamlFindExpression lineExpression = new XamlFindExpression("XamlTagBase=line");
                    // An element matches only when the lineseries-based hierarchy condition also
                    // holds; the -4 is passed to HierarchyConstraint as given, and changing it
                    // changes which line elements qualify.
                    lineExpression.AddHierarchyConstraint(new HierarchyConstraint(new XamlFindExpression("XamlTagBase=lineseries"), -4));
                    findExpressions = new XamlFindExpression[]
                    {
                        lineExpression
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
                return typeof(ChartSeriesLine);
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
            // Three verification types only, with no dimensions or angle check, in a new array
            // each call.
            return new Type[]
            {
                typeof(LineSeriesColorVerification),
                typeof(LineSeriesTypeVerification),
                typeof(LineSeriesLabelTextVerification)
            };
        }

        #endregion

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out value must be assigned; null with false leaves the captured command
            // unrecorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
