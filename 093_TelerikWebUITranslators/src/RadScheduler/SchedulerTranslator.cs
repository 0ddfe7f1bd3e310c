/*
 * Records user actions on a scheduler page as action descriptors and lists the verifications the
 * scheduler offers. TranslateCommand first handles set-text commands by element id or element
 * type. It then dispatches on click, check and drop-down commands. Clicks on anchors and generic
 * elements go to SchedulerMainNavigation, which matches by CSS class or visible text. Day
 * navigation, view switching, the date picker and change-hours actions are built on the
 * scheduler's own locator element. Form and modal-dialog actions are built on the clicked element
 * itself. A command that matches no branch yields false with a null descriptor.
 */
using System;
using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class SchedulerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cached on first read of Locators and reused afterwards.
        /// </summary>
        FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Matches a div whose class attribute satisfies the '=~' expression for the
                    // scheduler's class pair. The result is the root element used as
                    // translatorLocatorElement.
                    FindParam fp = new FindParam(new string[] { "class=~RadScheduler RadScheduler" });
                    fp.TagName = "div";

                    findParams = new FindParam[] { fp };
                }
                return findParams;
            }
        }

        public override string Name
        {
            get
            {
                return "RadSchedulerTranslator";
            }
        }

        /// <summary>
        /// Returns true only when a descriptor was produced. The out value is cleared first, so
        /// every false return leaves it null.
        /// </summary>
        public bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element element = command.Element;
            string elementId = element.IdAttributeValue;
            #region TextChanged
            #region TextChanged Inline
            // This set-text block is separate from the click/check/drop-down chain below. A
            // set-text command that matches neither id rule falls through those checks and ends in
            // the final return false.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.SetText)
            {
                // Matches ids with a case-insensitive suffix, for example
                // "RadScheduler1_Form_Subject". The descriptor is given the scheduler root and the
                // element's inner text.
                if (elementId.EndsWith("_Form_Subject", StringComparison.OrdinalIgnoreCase))
                {
                    // special Translation for advanced edit form subject
                    recordedDescriptor = new AdvancedFormSetTextActionDescriptor(translatorLocatorElement, element.InnerText);
                    return true;
                }
                #region TextChanged Recurrence Count
                else if (element.InputElementType == InputElementType.Textarea)
                {
                    // Any other textarea is treated as a recurrence field. The descriptor gets its
                    // current "value" attribute and its id.
                    recordedDescriptor = new RecurrencePanelActions(element, RecurrencePanelActionType.TextAreaSetText, element.GetAttributeValueOrEmpty("value"), elementId);
                    return true;
                }
                #endregion
            }
            #endregion
            #endregion

            #region LeftClick
            #region LeftClick Scheduler Main
            // For a click, only anchors and generic elements are handled, and their result comes
            // straight from SchedulerMainNavigation. Clicks on other element types reach the final
            // return false.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                if (element.ElementType == ElementType.Anchor || element.ElementType == ElementType.Other)
                {
                    return SchedulerMainNavigation(translatorLocatorElement, ref recordedDescriptor, element);
                }
            }
            #endregion
            #endregion
            #region Inline Forms
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Check)
            {

                // Parsed before any id test, so every check command must carry data that
                // Boolean.Parse accepts ("True"/"False" in any case), otherwise it throws.
                bool check = Boolean.Parse(command.Data.ToString());

                #region CheckBox
                // The all-day and recurrence suffix tests come before the generic "_Form_"
                // checkbox rule below. This ordering makes those two boxes become advanced-form
                // actions rather than recurrence-panel actions.
                if (elementId.EndsWith("_Form_AllDayEvent", StringComparison.OrdinalIgnoreCase))
                {
                    recordedDescriptor = new AdvancedFormActions(element, AdvancedFormActionType.AllDayCheck, check);
                    return true;
                }
                else if (elementId.EndsWith("_Form_RecurrentAppointment", StringComparison.OrdinalIgnoreCase))
                {
                    recordedDescriptor = new AdvancedFormActions(element, AdvancedFormActionType.RecurrenceCheck, check);
                    return true;
                }
                #endregion
                #region RadioButtons
                else if (elementId.Equals("choiceOccurrenceSpan_0"))
                {
                    recordedDescriptor = new SchedulerModalDialogAction(element, ModalDialogActionType.Option1Check);
                    return true;
                }
                else if (elementId.Equals("choiceOccurrenceSpan_1"))
                {
                    recordedDescriptor = new SchedulerModalDialogAction(element, ModalDialogActionType.Option2Check);
                    return true;
                }
                #endregion
                #region RecurrenceFormRadioButtons
                else if (element.InputElementType == InputElementType.Radio && elementId.Contains("_Form_Repeat"))
                {
                    // Must stay ahead of the checkbox rule. The radio's id is passed as the
                    // descriptor data instead of the checked flag.
                    recordedDescriptor = new RecurrencePanelActions(element, RecurrencePanelActionType.RadioButtonCheck, element.IdAttributeValue);
                    return true;
                }
                #endregion
                #region RecurrenceFormCheckboxes
                else if (element.InputElementType == InputElementType.Checkbox && elementId.Contains("_Form_"))
                {
                    // Catches every remaining checkbox whose id contains "_Form_". An example is
                    // one with "_Form_" in its id but without the all-day or recurrence suffix.
                    recordedDescriptor = new RecurrencePanelActions(element, RecurrencePanelActionType.CheckBoxCheck, check, elementId);
                    return true;
                }
                #endregion
            }
            #endregion
            #region Dropdown SelectIndex
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.SetDropDown)
            {
                if (element.ElementType == ElementType.Select && elementId.Contains("_Form_"))
                {
                    HtmlSelect select = element.As<HtmlSelect>();
                    // The index is read from the live element when the command is captured, so it
                    // reflects the choice just made.
                    int idx = select.SelectedIndex;
                    recordedDescriptor = new RecurrencePanelActions(element, RecurrencePanelActionType.DropDownSelect, idx, elementId);
                    return true;
                }
            }
            #endregion

            return false;
        }

        public Type[] GetVerifications()
        {
            // Eleven verification types are offered for the scheduler element.
            return new Type[]{ typeof(AppointmentsCountVerificationDescriptor),
                   typeof(SelectedViewVerificationDescriptor),
                   typeof(FirstDayStartVerificationDescriptor),
                   typeof(AdvancedEditFormVisibleVerificationDescriptor),
                   typeof(InlineEditFormVisibleVerificationDescriptor),
                   typeof(InlineEditFormTextVerificationDescriptor),
                   typeof(AdvancedEditFormTextVerificationDescriptor),
                   typeof(AdvancedEditFormCheckBoxesStateVerificationDescriptor),
                   typeof(AdvancedEditFormPanelsVisibleVerificationDescriptor),
                   typeof(SchedulerModalDialogVisibleVerificationDescriptor),
				   typeof(CalendarVisibleVerificationDescriptor)
                               };
        }

        /// <summary>
        /// Every flag is computed up front. The else-if order then decides priority: day
        /// navigation, view switch, date picker, form buttons, modal buttons, change hours. Class
        /// tests use exact string equality, so a class value with extra classes, such as "rsNextDay
        /// x", does not match.
        /// </summary>
        private static bool SchedulerMainNavigation(Element translatorLocatorElement, ref ActionDescriptor recordedDescriptor, Element element)
        {
            bool navNext = element.GetAttributeValueOrEmpty("class").Equals("rsNextDay");
            bool navPrev = element.GetAttributeValueOrEmpty("class").Equals("rsPrevDay");
            bool navToday = element.GetAttributeValueOrEmpty("class").Equals("rsToday");
            // View tabs are recognised by exact visible text, for example "Week", rather than by
            // class.
            bool viewDay = element.TextContent.Equals("Day");
            bool viewWeek = element.TextContent.Equals("Week");
            bool viewMonth = element.TextContent.Equals("Month");
            bool viewTimeline = element.TextContent.Equals("Timeline");
            bool viewPicker = element.GetAttributeValueOrEmpty("class").Equals("rsDatePickerActivator") ;
            // When the element's own class differs, the parent's class is read too. A click on an
            // inner part of the save button still counts, but this requires the element to have a
            // parent.
            bool saveForm = element.GetAttributeValueOrEmpty("class").Equals("rsAdvEditSave") || element.Parent.CssClassAttributeValue.Equals("rsAdvEditSave");
            bool cancelForm = element.GetAttributeValueOrEmpty("class").Equals("rsAdvEditCancel") || element.Parent.CssClassAttributeValue.Equals("rsAdvEditCancel");
            bool okModal = element.GetAttributeValueOrEmpty("class").Equals("rsModalConfirm");
            bool cancelModal = element.GetAttributeValueOrEmpty("class").Equals("rsModalClose");
            bool changeHours = element.GetAttributeValueOrEmpty("class").Equals("rsFullTime");

            #region navigation
            // Navigation actions target the scheduler root (translatorLocatorElement), not the
            // clicked arrow.
            if (navNext)
            {
                // NextDay recorded
                recordedDescriptor = new SchedulerDayNavigationAction(translatorLocatorElement, DayNavigationType.NextDay);
                return true;
            }
            else if (navPrev)
            {
                // PrevDay recorded
                recordedDescriptor = new SchedulerDayNavigationAction(translatorLocatorElement, DayNavigationType.PreviousDay);
                return true;
            }
            else if (navToday)
            {
                recordedDescriptor = new SchedulerDayNavigationAction(translatorLocatorElement, DayNavigationType.Today);
                return true;
            }
            #endregion
            #region ViewNavigation
            else if (viewDay)
            {
                recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, ViewNavigationType.DayView);
                return true;
            }
            else if (viewMonth)
            {
                recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, ViewNavigationType.MonthView);
                return true;
            }
            else if (viewWeek)
            {
                recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, ViewNavigationType.WeekView);
                return true;
            }
            else if (viewTimeline)
            {
                recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, ViewNavigationType.TimelineView);
                return true;
            }
            else if ( viewPicker)
            {
                recordedDescriptor = new SchedulerPickerAction(translatorLocatorElement);
                return true;
            }
            #endregion
            #region FormActions
            else if (saveForm)
            {
                // Form and modal actions keep the clicked element itself as their target.
                recordedDescriptor = new AdvancedFormActions(element, AdvancedFormActionType.SaveClick, true);
                return true;
            }
            else if (cancelForm)
            {
                recordedDescriptor = new AdvancedFormActions(element, AdvancedFormActionType.CancelClick, true);
                return true;
            }
            #endregion
            #region SchedulerModalDialogActions
            else if (okModal)
            {
                recordedDescriptor = new SchedulerModalDialogAction(element, ModalDialogActionType.OkClick);
                return true;
            }
            else if (cancelModal)
            {
                recordedDescriptor = new SchedulerModalDialogAction(element, ModalDialogActionType.CancelClick);
                return true;
            }
            #endregion
            #region ChangeHours
            else if (changeHours)
            {
                // The clicked element's text is stored as the descriptor's data.
                recordedDescriptor = new SchedulerChangeHoursAction(translatorLocatorElement, element.TextContent);
                return true;
            }
            #endregion

            // No class or text matched, so the click is not recorded by this translator.
            return false;
        }
    }
}
