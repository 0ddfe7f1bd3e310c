/*
 * Locates scheduler appointments and turns commands recorded on them into action descriptors.
 * Locators describes an appointment as a div whose class contains rsApt, with a constraint built
 * from an rsWrap div, and ParentLocators ties it to SchedulerTranslator. TranslateCommand tries
 * three rules in order: a double-click on an appointment span becomes Edit, a click on a known
 * button class becomes a delete or an inline form action, and any SetText becomes an inline text
 * entry. When none matches it returns false with a null descriptor. GetVerifications lists four
 * verification types.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class AppointmentTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built once on first read of Locators and reused after that.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    FindParam appointmentFindParam = new FindParam(new string[] {
                        "class=~rsApt" });

                    appointmentFindParam.TagName = "div";

                    FindParam wrapDivParam = new FindParam(new string[]
                        {
                            "class=~rsWrap",                        
                        });
                    wrapDivParam.TagName = "div";

                    // Attaches the rsWrap match to the appointment match as a constraint; -1 is
                    // passed as the constraint's first argument.
                    appointmentFindParam.Constraints = new FindParamConstraint[]
                    {
                        new FindParamConstraint(-1, wrapDivParam)
                    };

                    findParams = new FindParam[] { appointmentFindParam };
                }
                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(SchedulerTranslator), }; }
        }

        #region IActionTranslator Members

		public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Set first so every false return leaves the out value null.
            recordedDescriptor = null;
            Element element = command.Element;

            // Yields an empty string when there is no class attribute, so StartsWith and the
            // switch below get a string rather than null.
            string elementClass = element.GetAttributeValueOrEmpty("class");
            
            // The comparison is ordinal and case-sensitive: "rsAptContent" matches, "rsapt" does
            // not.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.DoubleClick &&
                element.ElementType == ElementType.Span &&
                elementClass.StartsWith("rsApt", StringComparison.Ordinal))
            {
                // Walks from the clicked element up to the enclosing appointment control to read
                // its subject, which then identifies the appointment in the Edit action.
                RadSchedulerAppointmentHtmlControl target = element.As<HtmlDiv>().Parent<RadSchedulerAppointmentHtmlControl>();
                string subject = target.Subject;
                recordedDescriptor = new AppointmentActionsDescriptor(translatorLocatorElement, AppointmentActionType.Edit, subject);
                return true;
            }

            // From here on a left click on a Custom element is recorded when its class is a known
            // button.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click &&
                element.ElementType == ElementType.Custom)
            {
                switch (elementClass)
                {
                    case "rsAptDelete":
                        // Delete names the appointment by the text content of the button's parent
                        // element.
                        recordedDescriptor = new AppointmentActionsDescriptor(translatorLocatorElement, AppointmentActionType.Delete, element.Parent.TextContent);
                        return true;
					case "rsAptEditConfirm":
					  {
							// The inline form actions are bound to the clicked element itself,
							// while Edit and Delete are bound to the located appointment element.
							recordedDescriptor = new SchedulerInlineFormActionDescriptor(element, InlineFormActionType.SaveClick);
							return true;
					   }
					case "rsAptEditCancel":
					  {
							recordedDescriptor = new SchedulerInlineFormActionDescriptor(element, InlineFormActionType.CancelClick);
							return true;
					   }
					case "rsAptEditMore":
						  {
								recordedDescriptor = new SchedulerInlineFormActionDescriptor(element, InlineFormActionType.OptionsSelect);
							return true;
							}
                }
            }

            // Any SetText under an appointment is recorded whatever the element type, with the
            // element's inner text as the value; a click whose class matched no case reaches this
            // check and fails it.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.SetText)
            {
                recordedDescriptor = new InlineFormSetText(translatorLocatorElement, element.InnerText);
                return true;
            }
            return false;
        }
        
        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Four verification types are offered for a located appointment.
            return new Type[] { typeof(AppointmentSubjectVerificationDescriptor),
                                typeof(AppointmentStartTimeVerificationDescriptor),
                                typeof(AppointmentIsAllDayVerificationDescriptor),
                                typeof(AppointmentRecurrenceStateVerificationDescriptor)                                
                                };
        }
       
        #endregion
    }
}
