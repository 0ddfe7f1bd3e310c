/*
 * Records left clicks on an item in the minimized area of an outlook bar as select actions that
 * identify the item by its index. It also offers an index check and a selected-state check for the
 * item. Items are found by their XAML tag, and the parent locator is
 * MinimizedOutlookBarAreaTranslator, which gives the chain bar, minimized area, item.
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
    public class MinimizedOutlookBarItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Filled lazily on the first read of Locators and returned as the same array afterwards.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(new string[1] { "XamlTagBase=minimizedoutlookbaritem" });
                    findExpressions = new XamlFindExpression[1] { xfe };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IMinimizedOutlookBarItem); }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[1] { typeof(MinimizedOutlookBarAreaTranslator) };
            }
        }
        
        public override string Name
        {
            get { return "MinimizedOutlookBarItem"; }
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
           
            // Only a left-button click is recorded; a right click, a drag or any other command
            // leaves the descriptor null and returns false.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // The index is read from the live control when the click is translated and stored
                // in the action, so the action names the item by position rather than by text.
                IMinimizedOutlookBarItem button = translatorLocatorElement.CastAs<IMinimizedOutlookBarItem>();

                recordedDescriptor = new MinimizedOutlookBarItemSelectAction(translatorLocatorElement, button.ItemIndex);
                return true;
            }
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                    typeof(MinimizedOutlookBarItemIntegerPropertyVerification),
                    typeof(MinimizedOutlookBarItemIsOrIsNotVerification)
                };
        }
    }
}
