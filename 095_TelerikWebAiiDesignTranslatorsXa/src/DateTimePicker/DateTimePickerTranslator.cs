/*
 * Recognises elements tagged raddatetimepicker and turns captured user commands on them into
 * recorded steps. A left click inside the picker's own PART_DropDownButton becomes a popup toggle
 * action, and its direction is the opposite of the popup state read from the control. Typing into
 * a radwatermarktextbox becomes a set-text action on the picker's text box, unless the picker is
 * read only. Any other command returns false with a null descriptor. GetVerifications lists the
 * popup, string-property and is-or-is-not verifications the picker offers.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.TimePicker;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Built on first read and cached, so every later read returns the same array.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    findExpressions = new IFindExpression[] { new XamlFindExpression(new string[] { "XamlTagBase=raddatetimepicker" }) };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadDateTimePicker);
            }
        }

        public override string Name
        {
            get
            {
                return "RadDateTimePicker";
            }
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(PopupOpenVerification), typeof(DateTimePickerStringPropertyVerification), typeof(DateTimePickerIsOrIsNotVerification) };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Set first so that each path returning false leaves the out parameter null.
            recordedDescriptor = null;
            FrameworkElement elementUnderCursor = (FrameworkElement)command.Element;
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Looks for a RadDropDownButton among the clicked element's parents, so a click on
                // content inside the button still counts.
                RadDropDownButton dropDownButton = elementUnderCursor.Parent<RadDropDownButton>();

                // All three checks must hold. The name matches the picker's template part, and the
                // parent check makes sure the button sits under this translator's located element.
                if (dropDownButton != null &&
                    dropDownButton.Name.Equals("PART_DropDownButton") &&
                    XamlTranslatorHelper.IsParentByXamlTag(dropDownButton, translatorLocatorElement))
                {
                    IRadDateTimePicker dateTimePicker = translatorLocatorElement.CastAs<IRadDateTimePicker>();
                    // Only a true value records Close; false, or no value at all, records Open.
                    OpenCloseActionType actionType = dateTimePicker.IsDropDownOpen == true ? OpenCloseActionType.Close : OpenCloseActionType.Open;

                    recordedDescriptor = new DateTimePickerTogglePopupAction(translatorLocatorElement, actionType);
                    return true;
                }
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.SetText)
            {
                // Only text set in the watermark text box is recorded. SetText on other parts of
                // the picker reaches the final return false.
                if (elementUnderCursor.XamlTag.Equals("radwatermarktextbox") == true)
                {
                    IRadDateTimePicker dateTimePicker = translatorLocatorElement.CastAs<IRadDateTimePicker>();
                    // A read-only picker yields no set-text step.
                    if (dateTimePicker.IsReadOnly == false)
                    {
                        // The action targets the picker's TextBoxElement, not the element under
                        // the cursor, and carries both TypedText and TextContent from the command.
                        recordedDescriptor = new DateTimePickerSetTextAction(dateTimePicker.TextBoxElement, command.TypedText, command.TextContent);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
