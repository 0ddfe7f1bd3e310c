/*
 * Root translator for the RadScheduler control. It locates the scheduler div and maps captured
 * commands on it to steps: subject text entry, inline form buttons, advanced form and recurrence
 * checkboxes, modal dialog choices, and toolbar navigation. TranslateCommand branches on the
 * command type and then on the element's id or class. Clicks that are not inline form buttons go
 * to SchedulerMainNavigation. The appointment and time slot translators name this class as their
 * parent locator.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public class SchedulerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression schedulerExpression =
                        new HtmlFindExpression(new string[] {
                            "class=~RadScheduler RadScheduler",
                            "tagname=div"});

                    findExpressions = new HtmlFindExpression[] { schedulerExpression };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadScheduler); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement,
                                    ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command,
                                    out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element capturedElement = command.Element;
            string capturedId = capturedElement.IdAttributeValue;
            string capturedClass = capturedElement.CssClassAttributeValue;

            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // The id suffix is compared case-insensitively; any other SetText target returns
                // false.
                if (capturedId.EndsWith("_SubjectTextBox", StringComparison.OrdinalIgnoreCase))
                {
                    recordedDescriptor = new InlineFormSetText(translatorLocatorElement, capturedElement.InnerText);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Only anchor and table-cell clicks are handled; clicks on other element types
                // return false.
                if (capturedElement.ElementType == ElementType.Anchor || capturedElement.ElementType == ElementType.TableCell)
                {
                    if (capturedElement.CssClassAttributeValue.Contains("rsApt"))
                    {
                        // The switch compares the whole class string, so CancelClick stays for any
                        // rsApt class other than the three exact values. A class of
                        // "rsAptEditConfirm rsButton", for example, records CancelClick.
                        InlineFormActionType formAction = InlineFormActionType.CancelClick;

                        switch (capturedClass)
                        {
                            case "rsAptEditConfirm":
                                formAction = InlineFormActionType.SaveClick;
                                break;

                            case "rsAptEditCancel":
                                formAction = InlineFormActionType.CancelClick;
                                break;

                            case "rsAptEditMore":
                                formAction = InlineFormActionType.OptionsSelect;
                                break;
                        }

                        recordedDescriptor = new SchedulerInlineFormActionDescriptor(capturedElement, formAction);
                        return true;
                    }
                    else
                    {
                        // Clicks that are not inline form buttons go to the toolbar, view, form
                        // and dialog checks.
                        return SchedulerMainNavigation(translatorLocatorElement, ref recordedDescriptor, capturedElement);
                    }
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.Check)
            {
                // Parsed before any id check, so every Check command needs Data that reads True or
                // False. Otherwise bool.Parse throws, even for the modal option branches that
                // never use the state.
                bool elementState = bool.Parse(command.Data.ToString());

                // Order matters: the all-day and recurrence checkbox ids also contain _Form_, so
                // they must be tested before the generic checkbox branch at the end.
                if (capturedId.EndsWith("_Form_AllDayEvent", StringComparison.OrdinalIgnoreCase))
                {
                    recordedDescriptor = new AdvancedFormActions(capturedElement, AdvancedFormActionType.AllDayCheck, elementState);
                    return true;
                }
                else if (capturedId.EndsWith("_Form_RecurrentAppointment", StringComparison.OrdinalIgnoreCase))
                {
                    recordedDescriptor = new AdvancedFormActions(capturedElement, AdvancedFormActionType.RecurrenceCheck, elementState);
                    return true;
                }
                else if (capturedId.Equals("choiceOccurrenceSpan_0"))
                {
                    // Modal option ids are matched exactly and case-sensitively, unlike the suffix
                    // checks above.
                    recordedDescriptor = new SchedulerModalDialogAction(capturedElement, ModalDialogActionType.Option1Check);
                        return true;
                }
                else if (capturedId.Equals("choiceOccurrenceSpan_1"))
                {
                    recordedDescriptor = new SchedulerModalDialogAction(capturedElement, ModalDialogActionType.Option2Check);
                    return true;
                }
                else if ((capturedElement.InputElementType == InputElementType.Radio) && (capturedId.Contains("_Form_Repeat")))
                {
                    // Radio buttons are recorded with their id only, without the parsed state.
                    recordedDescriptor = new RecurrencePanelActions(capturedElement, RecurrencePanelActionType.RadioButtonCheck, capturedElement.IdAttributeValue);
                    return true;
                }
                else if ((capturedElement.InputElementType == InputElementType.CheckBox) && (capturedId.Contains("_Form_")))
                {
                    // Any remaining checkbox with _Form_ in its id is recorded with both its state
                    // and its id.
                    recordedDescriptor = new RecurrencePanelActions(capturedElement, RecurrencePanelActionType.CheckBoxCheck, elementState, capturedId);
                    return true;
                }
            }
            // Reached for unhandled command types, and for SetText or Check targets that matched
            // no id rule.
            return false;
        }

        public Type[] GetVerifications()
        {
            // Lists thirteen verification types for the scheduler element, including the advanced
            // form checkbox and panel descriptors.
            return new Type[]{
               typeof(HeaderTextVerificationDescriptor),
                typeof(AppointmentCountVerificationDescriptor),
                typeof(SelectedViewVerificationDescriptor),
                typeof (FirstDayStartVerificationDescriptor), 
               typeof(AdvancedEditFormVisibleVerificationDescriptor),
                typeof(InlineEditFormVisibleVerificationDescriptor),
                typeof(InlineEditFormTextVerificationDescriptor),
                typeof(AdvancedEditFormTextVerificationDescriptor),
                typeof(AdvancedEditFormCheckBoxesStateVerificationDescriptor),
                typeof(AdvancedEditFormPanelsVisibleVerificationDescriptor),
                typeof(SchedulerModalDialogVisibleVerificationDescriptor),
                typeof (CalendarVisibleVerificationDescriptor),
                typeof (SchedulerResourcesVerificationDescriptor)
            };
        }

		/// <summary>
		/// Maps a click on the scheduler's own controls to a step. Every flag is computed up front
		/// from exact class or text equality, and the first true flag in the if chain wins.
		/// Navigation, picker and hours steps target the scheduler element, while advanced form and
		/// modal dialog steps target the clicked element.
		/// </summary>
		private static bool SchedulerMainNavigation(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ref ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor, Element element)
		{
			// toDay is set by the rsNextDay button and records NextDay; today is the separate
			// rsToday button.
			bool toDay = element.CssClassAttributeValue.Equals("rsNextDay");
			bool yesterday = element.CssClassAttributeValue.Equals("rsPrevDay");
			bool today = element.CssClassAttributeValue.Equals("rsToday");
			// View buttons are recognized by their exact visible text, such as "Week", so a label
			// with extra whitespace won't match.
			bool day = element.TextContent.Equals("Day");
			bool week = element.TextContent.Equals("Week");
			bool month = element.TextContent.Equals("Month");
			bool timeline = element.TextContent.Equals("Timeline");
			bool picker = element.CssClassAttributeValue.Equals("rsDatePickerActivator");
			// Save and cancel also match when the click lands on a child of the rsAdvEditSave or
			// rsAdvEditCancel element. Parent is read only when the element's own class differs.
			bool confirm = element.CssClassAttributeValue.Equals("rsAdvEditSave") || element.Parent.CssClassAttributeValue.Equals("rsAdvEditSave");
			bool cancel = element.CssClassAttributeValue.Equals("rsAdvEditCancel") || element.Parent.CssClassAttributeValue.Equals("rsAdvEditCancel");
			bool modalClickOk = element.CssClassAttributeValue.Equals("rsModalConfirm");
			bool modalClickCancel = element.CssClassAttributeValue.Equals("rsModalClose");
			// Class checks use whole-string equality, so an element carrying a second class
			// alongside rsFullTime, or alongside any of the classes above, matches none of them.
			bool fullTime = element.CssClassAttributeValue.Equals("rsFullTime");

			if (toDay)
			{
				recordedDescriptor = new SchedulerDayNavigationAction(translatorLocatorElement, DayNavigationType.NextDay);
				return true;
			}
			else if (yesterday)
			{
				recordedDescriptor = new SchedulerDayNavigationAction(translatorLocatorElement, DayNavigationType.PreviousDay);
				return true;
			}
			else if (today)
			{
				recordedDescriptor = new SchedulerDayNavigationAction(translatorLocatorElement, DayNavigationType.Today);
				return true;
			}
			else if (day)
			{
				recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, SchedulerViewNavigationType.DayView);
				return true;
			}
			else if (month)
			{
				recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, SchedulerViewNavigationType.MonthView);
				return true;
			}
			else if (week)
			{
				recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, SchedulerViewNavigationType.WeekView);
				return true;
			}
			else if (timeline)
			{
				recordedDescriptor = new SchedulerViewNavigationAction(translatorLocatorElement, SchedulerViewNavigationType.TimelineView);
				return true;
			}
			else if (picker)
			{
				recordedDescriptor = new SchedulerPickerAction(translatorLocatorElement);
				return true;
			}
			else if (confirm)
			{
				recordedDescriptor = new AdvancedFormActions(element, AdvancedFormActionType.SaveClick, true);
				return true;
			}
			else if (cancel)
			{
				recordedDescriptor = new AdvancedFormActions(element, AdvancedFormActionType.CancelClick, true);
				return true;
			}
			else if (modalClickOk)
			{
				recordedDescriptor = new SchedulerModalDialogAction(element, ModalDialogActionType.OkClick);
				return true;
			}
			else if (modalClickCancel)
			{
				recordedDescriptor = new SchedulerModalDialogAction(element, ModalDialogActionType.CancelClick);
				return true;
			}
			else if (fullTime)
			{
				// The clicked element's text is passed on as the hours value.
				recordedDescriptor = new SchedulerChangeHoursAction(translatorLocatorElement, element.TextContent);
				return true;
			}
			// recordedDescriptor is left as passed in, which is null when called from
			// TranslateCommand.
			return false;
		}

        public override Type[] ControlActionTypes
        {
            get
            {
                // Lists five of the action types this translator records. The inline form,
                // advanced form, modal dialog and recurrence panel steps are not in this list.
                return new Type[]{
                    typeof(InlineFormSetText),
                    typeof(SchedulerDayNavigationAction),
                    typeof(SchedulerPickerAction),
                    typeof(SchedulerChangeHoursAction),
                    typeof(SchedulerViewNavigationAction),
                };
            }
        }
    }
}
