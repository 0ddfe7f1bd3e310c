/*
 * Turns clicks on a RadPicker's popup buttons into steps that open the calendar or time view.
 * TranslateCommand picks a default action from the picker type, TimePicker meaning OpenTimeView
 * and every other type OpenCalendar, and applies it to the "rcCalPopup" button. The "rcTimePopup"
 * button always opens the time view. Other clicks and non-click commands return false.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class PickerTranslator: RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region overrides

        /// <summary>
        /// The translator web controls locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose class contains "RadPicker_".
                    HtmlFindExpression locator = new HtmlFindExpression(new string[] { "class=~RadPicker_", "tagname=div" });                    

                    this.findExpressions = new HtmlFindExpression[] { locator };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// The translated type
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Html.RadPicker); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            PickerActionType pickerActionType;
            recordedDescriptor = null;
            Element commandElement = (Element)command.Element;            
            var picker=translatorLocatorElement.As<Telerik.WebAii.Controls.Html.RadPicker>();
            // For a time-only picker the calendar popup button is recorded as opening the time
            // view.
            pickerActionType = picker.PickerType==Telerik.WebAii.Controls.Html.RadPickerControlType.TimePicker? PickerActionType.OpenTimeView: PickerActionType.OpenCalendar;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The class must equal "rcCalPopup" exactly; a button carrying extra classes is
                // not matched.
                if (commandElement.ElementType == ElementType.Div && commandElement.CssClassAttributeValue.Equals("rcCalPopup"))
                {
                    
                    recordedDescriptor = new CalendarPopupActionDescriptor(translatorLocatorElement, pickerActionType);
                    return true;
                }
                if(commandElement.ElementType==ElementType.Div && commandElement.CssClassAttributeValue.Equals("rcTimePopup"))
                {
                    // The time popup button always opens the time view, whatever the picker type.
                    pickerActionType = PickerActionType.OpenTimeView;
                    recordedDescriptor = new CalendarPopupActionDescriptor(translatorLocatorElement, pickerActionType);
                    return true;
                }

            }
            return false;
        }


        /// <summary>
        /// Gets all known Verifications that are supported by this translator
        /// </summary>
        /// <returns>List of supported Verifications</returns>
        public Type[] GetVerifications()
        {
            // Verification step types offered for pickers, covering emptiness, dates, popup
            // visibility, enabled state, limits and popup direction.
            return new Type[] { 
                                    typeof(PickerEmptyVerificationDescriptor),
                                    typeof(PickerSelectedDateVerificationDescriptor),
                                    typeof(PickerFocusedDateVerificationDescriptor),
                                    typeof(PickerPopupVisibleVerificationDescriptor),
                                    typeof(TimeViewVisibleVerificationDescriptor),
                                    typeof(PickerEnabledVerificationDescriptor),
                                     typeof(PickerMinMaxDateVerificationDescriptor),
                                     typeof(PickerPopupDirectionVerificationDescriptor),
                            };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { 
                                    typeof(CalendarPopupActionDescriptor)
                                };
            }
        }

        #endregion
    }
}
