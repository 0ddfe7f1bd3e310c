/*
 * Recognizes an appointment inside a RadScheduler and turns clicks and text entry on it into
 * recorded steps. Locators finds appointment divs, and ParentLocators nests this translator under
 * SchedulerTranslator. TranslateCommand maps a captured browser command to an edit, delete or
 * inline set-text descriptor. GetVerifications and ControlActionTypes list the step types offered
 * on an appointment.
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
    public class AppointmentTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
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
                    HtmlFindExpression appointmentExpression =
                        new HtmlFindExpression(new string[] {
                            "class=~rsApt",
                            "tagname=div"});

                    HtmlFindExpression findParentAppointment = new HtmlFindExpression(new string[] {
                            "class=rsAptOut",
                            "tagname=div"});

                    // Narrows matches to appointment divs standing at hierarchy offset 1 from a
                    // div whose class is exactly rsAptOut.
                    appointmentExpression.AddHierarchyConstraint(new HierarchyConstraint(findParentAppointment, 1));

                    findExpressions = new HtmlFindExpression[] { appointmentExpression };
                }

                return findExpressions;
            }
        }

        public override Type[] ParentLocators

        {
            get { return new Type[] { typeof(SchedulerTranslator) }; }
        }

        public override Type ControlType
        {
            get { return typeof(SchedulerAppointment); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element capturedElement = command.Element;
            SchedulerAppointment scheduler = translatorLocatorElement.As<SchedulerAppointment>();
            string subject = scheduler.Subject;

            string capturedClass = capturedElement.CssClassAttributeValue;
            
            // A div click counts as Edit when its class starts with rsApt (ordinal,
            // case-sensitive) or its inner text equals the appointment's Subject. Because this
            // check comes first, a div click never reaches the anchor branch below.
            if ((command.BrowserCommandType == BrowserCommandType.Click && capturedElement.ElementType == ElementType.Div && capturedClass.StartsWith("rsApt", StringComparison.Ordinal)) ||
                (command.BrowserCommandType == BrowserCommandType.Click && capturedElement.ElementType == ElementType.Div && capturedElement.InnerText == subject))
            {
                recordedDescriptor = new AppointmentActionsDescriptor(translatorLocatorElement, AppointmentActionType.Edit, subject);
                return true;
            }

            if (command.BrowserCommandType == BrowserCommandType.Click && capturedElement.ElementType == ElementType.Anchor)
            {
                // Delete is recognized on anchors only, and its subject is taken from the anchor
                // parent's text rather than from Subject. An anchor click with any other class
                // falls through to return false.
                if (capturedClass.Contains("rsAptDelete"))
                {
                    recordedDescriptor = new AppointmentActionsDescriptor(translatorLocatorElement, AppointmentActionType.Delete, capturedElement.Parent.TextContent);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
               // Text entry anywhere in the appointment is recorded as inline form text, using the
               // captured element's inner text.
               recordedDescriptor = new InlineFormSetText(translatorLocatorElement, capturedElement.InnerText);
               return true;
            }

            // Any other command, including a div click that matched neither Edit rule, is left
            // untranslated.
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[]{
               typeof(AppointmentSubjectVerificationDescriptor),
                typeof(AppointmentStartTimeVerificationDescriptor),
                typeof(AppointmentIsAllDayVerificationDescriptor),
                typeof(AppointmentRecurrenceStateVerificationDescriptor),
                typeof(AppointmentResourcesVerificationDescriptor)
            };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]{
                   typeof(AppointmentActionsDescriptor)
                };
            }
        }
    }
}
