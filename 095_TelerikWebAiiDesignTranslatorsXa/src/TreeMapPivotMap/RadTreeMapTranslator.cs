/*
 * Lets the recorder recognise RadTreeMap elements and lists their dimension, type and item-count
 * verifications. Locators matches the XAML tag base "radtreemap". ParentLocators is empty, so the
 * control is found on its own. TranslateCommand declines every captured command, so no actions are
 * recorded.
 */
using System;
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap
{
    public class RadTreeMapTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Remains null until Locators is first read, which fills it once.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get 
            {
                // Created on first access and returned unchanged after that.
                if (findExpressions == null)
                {
                    XamlFindExpression locator = new XamlFindExpression(
                        new string[] { "XamlTagBase=radtreemap" });
                    findExpressions = new XamlFindExpression[] { locator };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadTreeMap); }
        }

        public override Type[] ParentLocators
        {
            // Empty means no parent translator is needed to find this control; a new array is
            // built on each read.
            get { return new Type[0]; }
        }

        public Type[] GetVerifications()
        {
            // RadTreeMapTypeVerification is listed here; its counterpart for the pivot map is
            // RadPivotMapTypeVerification.
            return new[]
            {
                typeof(RadTreeMapDimensionsVerification),
                typeof(RadTreeMapTypeVerification),
                typeof(RadTreeMapItemsCountVerification),
            };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter is assigned null because the language requires it before
            // returning.
            recordedDescriptor = null;
            return false;
        }
    }
}
