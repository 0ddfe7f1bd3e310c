/*
 * Records left clicks on an item of a full outlook bar as select actions that identify the item by
 * its displayed text. It also offers a string, an integer and a selected-state verification for
 * the item. Items are found by their XAML tag under OutlookBarTranslator, the parent locator that
 * the minimized area translator shares.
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
    public class OutlookBarItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Created on the first read of Locators and returned as the same array afterwards.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(new string[1] { "XamlTagBase=radoutlookbaritem" });
                    findExpressions = new XamlFindExpression[1] { xfe };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadOutlookBarItem); }
        }

        public override string Name
        {
            get { return "RadOutlookBarItem"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[1] { typeof(OutlookBarTranslator) };
            }
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
           
            // Only left-button clicks become actions; every other command sets no descriptor and
            // returns false.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // Unlike the minimized item, the action stores ItemText rather than an index, so
                // it is tied to the text the item shows when the click is recorded.
                IRadOutlookBarItem button = translatorLocatorElement.CastAs<IRadOutlookBarItem>();

                recordedDescriptor = new OutlookBarItemSelectAction(translatorLocatorElement, button.ItemText);
                return true;
            }
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                    typeof(OutlookBarItemStringPropertyVerification),
                    typeof(OutlookBarItemIntegerPropertyVerification),
                    typeof(OutlookBarItemIsOrIsNotVerification)
                };
        }
    }
}
