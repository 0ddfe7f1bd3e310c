/*
 * Lets the recorder locate the minimized area of an outlook bar by its XAML tag and offers one
 * integer verification for it, but records no actions on it. OutlookBarTranslator is named as its
 * parent locator, and MinimizedOutlookBarItemTranslator in turn names this type as its parent.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using System.Windows.Forms;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    public class MinimizedOutlookBarAreaTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and returned as the same array on later reads.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(new string[1] { "XamlTagBase=minimizedoutlookbararea" });
                    findExpressions = new XamlFindExpression[1] { xfe };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IMinimizedOutlookBarArea); }
        }

        public override string Name
        {
            get { return "MinimizedOutlookBarArea"; }
        }

        /// <summary>
        /// Places the area under the outlook bar translator in the locator chain.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[1] { typeof(OutlookBarTranslator) };
            }
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                    typeof(MinimizedOutlookBarAreaIntegerPropertyVerification)
                };
        }

        /// <summary>
        /// Every command is declined: the descriptor is set to null and false is returned, so no
        /// action is ever recorded for the area itself.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
    }
}
