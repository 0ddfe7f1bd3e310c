/*
 * Recognises split buttons in a XAML page and turns clicks on their drop-down part into toggle
 * actions. The locator matches by XamlTagBase, and GetVerifications lists the verification
 * descriptor types offered for the control. TranslateCommand inspects each captured command and
 * records a SplitButtonDropDownToggleAction only for a left click on the drop-down toggle while a
 * popup element exists.
 */
using System;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Windows.Forms;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class SplitButtonTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region members
        /// <summary>
        /// Built on the first read of Locators and reused on every later read.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        #endregion
        #region properties
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression xamlfindExpr1 = new XamlFindExpression(
                        new[] {"XamlTagBase=radsplitbutton"});
                    findExpressions = new XamlFindExpression[] { xamlfindExpr1 };
                }
                return findExpressions;
            }
        }

        public override Image IdentifyIcon
        {
            get { return Properties.Resources.SplitButton; }
        }

        public override Type ControlType
        {
            get { return typeof(IRadSplitButton); }
        }

        public override string Name
        {
            get { return "RadSplitButton"; }
        }
        #endregion

        public virtual Type[] GetVerifications()
        {
            return new Type[] {
                typeof(SplitButtonIsOrIsNotVerification),
                typeof(SplitButtonStringPropertyVerification),
                typeof(SplitButtonDoublePropertyVerification),
                typeof(SplitButtonVisibilityPropertyVerification)
                    };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Any other command kind or mouse button falls through to the false result with a null
            // descriptor.
            if(command.Type == XamlCapturedCommand.CommandKind.Click
                && command.Button == MouseButtons.Left)
            {
                FrameworkElement element = command.Element as FrameworkElement;
                IRadSplitButton splitButton = translatorLocatorElement.CastAs<IRadSplitButton>();
                IRadToggleButton toggle = splitButton.DropDownElement.CastAs<IRadToggleButton>();
                // A click counts only when the IRadToggleButton found by Parent from the clicked
                // element equals the split button's own drop-down toggle, so clicks on the main
                // button part are not recorded here.
                if(toggle!=null && toggle.Equals(element.Parent<IRadToggleButton>()))
                {
                    ArtOfTest.WebAii.Controls.Xaml.IPopup popup = splitButton.DropDownPopupElement;
                    if(popup!=null)
                    {
                        // The popup state as captured decides the label: IsOpen true records
                        // Close, and false records Open.
                        OpenCloseActionType actionType = popup.IsOpen ? OpenCloseActionType.Close :
                            OpenCloseActionType.Open;
                        recordedDescriptor = new SplitButtonDropDownToggleAction(translatorLocatorElement, actionType);
                        return true;
                    }
                }
            }

            // Reached when the click is not on the drop-down toggle or when there is no popup; the
            // out parameter must still be assigned.
            recordedDescriptor = null;
            return false;
        }
    }
}
