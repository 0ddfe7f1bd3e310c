/*
 * Records user actions on RadCoverFlow items during Silverlight recording and lists the
 * verifications offered for an item. Items are found by tag and sit under CoverFlowTranslator as
 * their parent locator. A left mouse-down becomes an ItemSelectAction that carries the item's
 * sibling index, and every other command is declined.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class CoverFlowItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Private members

        /// <summary>
        /// Cached locator array, built on first access to Locators.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Public Properties

        public override IFindExpression[] Locators
        {
            get
            {
                // Lazy creation means every later call returns the same array instance.
                if (findExpressions == null)
                {
                    XamlFindExpression xmlFindExpression = new XamlFindExpression("XamlTagBase=radcoverflowitem");
                    findExpressions = new XamlFindExpression[] { xmlFindExpression };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadCoverFlowItem); }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // An item is located only within an element that CoverFlowTranslator has matched.
                return new Type[] { typeof(CoverFlowTranslator) };
            }
        }
        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Offers the integer property check, for example the index, and the is/is-not state
            // check for items.
            return new System.Type[] { typeof(CoverFlowItemIntegerPropertyVerification), typeof(ItemIsOrIsNotVerification)};
        }
        #endregion

        #region Overriden Methods

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // Only a left-button mouse-down is recorded; other buttons and command kinds fall
            // through to the else branch.
            if ((command.Type == ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.MouseDown) &&
                (command.Button == MouseButtons.Left))
            {
                // The sibling tag index becomes the action's ItemIndex and shows in its
                // description as item '<n>' select action.
                recordedDescriptor = new ItemSelectAction(translatorLocatorElement, translatorLocatorElement.AbsoluteSiblingTagIndex);
                return true;
            }
            else
            {
                // The out parameter must be assigned on every path, so null signals that nothing
                // was recorded.
                recordedDescriptor = null;
                return false;
            }
        }
        #endregion
    }
}
