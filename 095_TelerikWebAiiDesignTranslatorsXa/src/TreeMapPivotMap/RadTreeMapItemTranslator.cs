/*
 * Lets the recorder recognise RadTreeMapItem elements and offers their label, color and dimension
 * verifications. Locators matches the XAML tag base "radtreemapitem". ParentLocators names both
 * the tree map and the pivot map translators, so items are located beneath either control.
 * TranslateCommand accepts no command, so only verifications are provided.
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
    public class RadTreeMapItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Null until Locators is first read; after that it holds the single cached locator.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get 
            {
                // The locator is built on first access and reused on every later call.
                if (findExpressions == null)
                {
                    XamlFindExpression locator = new XamlFindExpression(
                        new string[] { "XamlTagBase=radtreemapitem" });
                    findExpressions = new XamlFindExpression[] { locator };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadTreeMapItem); }
        }

        public override Type[] ParentLocators
        {
            // Both map translators appear here because items occur under either control; removing
            // one would leave its items without a parent locator.
            get { return new Type[] { typeof(RadTreeMapTranslator), typeof(RadPivotMapTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // The three verification types match the item-level descriptors defined alongside this
            // translator.
            return new[]
            {
                typeof(TreeMapItemLabelTextVerification),
                typeof(TreeMapItemColorVerification),
			    typeof(RadTreeMapItemDimensionVerification),
            };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned, so it is set to null before declining.
            recordedDescriptor = null;
            return false;
        }
    }
}
