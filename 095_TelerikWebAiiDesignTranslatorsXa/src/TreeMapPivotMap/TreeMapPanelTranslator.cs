/*
 * Lets the recorder recognise tree map panel elements found under a tree map or a pivot map.
 * Locators matches the XAML tag base "treemappanel", and ControlType is RadTreeMapPanel. This
 * translator offers no verifications and declines every captured command, so it only locates the
 * panel.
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
    public class TreeMapPanelTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Null until Locators is first read; it then caches the single locator.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get 
            {
                // Built once on first access and reused afterwards.
                if (findExpressions == null)
                {
                    XamlFindExpression locator = new XamlFindExpression(
                        new string[] { "XamlTagBase=treemappanel" });
                    findExpressions = new XamlFindExpression[] { locator };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadTreeMapPanel); }
        }

        public override Type[] ParentLocators
        {
            // Either map control can be the parent; the list order here is the reverse of the one
            // in RadTreeMapItemTranslator.
            get { return new Type[] { typeof(RadPivotMapTranslator), typeof(RadTreeMapTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // An empty array means no verification types are offered for the panel.
            return new Type[0];
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Assigned null because the out parameter must be set before returning false.
            recordedDescriptor = null;
            return false;
        }
    }
}
