namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using AppointmentItem = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentItem;
    using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
    using TimeSlotItem = Telerik.WebAii.Controls.Xaml.Scheduler.TimeSlotItem;

    /// <summary>
    /// Translator for registering actions for Telerik RadScheduler appointment item.
    /// </summary>
    public class AppointmentItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Locators for this control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The locators are built once, on first read, and the same array is returned on
                // every later call.
                if (this.findExpressions == null)
                {
                    // An appointment item is only matched inside an appointment items control; the
                    // hierarchy constraint "-1,-1,-1" is passed through unchanged.
                    XamlFindExpression schedulerAppointmentExpression = new XamlFindExpression("XamlTagBase=appointmentitem");
                    HierarchyConstraint appointmentsControlHierarchyConstraint = new HierarchyConstraint(new XamlFindExpression("XamlTagBase=appointmentitemscontrol"), "-1,-1,-1");
                    schedulerAppointmentExpression.AddHierarchyConstraint(appointmentsControlHierarchyConstraint);
                    this.findExpressions = new XamlFindExpression[] { schedulerAppointmentExpression };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Gets the type of the control for which this translator is for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(AppointmentItem); }
        }

        /// <summary>
        /// Gets the parent translator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(AppointmentsControlTranslator) };
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// GetVerifications.
        /// </summary>
        /// <returns>An array of types.</returns>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(AppointmentItemStringPropertyVerification),
                typeof(AppointmentItemIntegerPropertyVerification),
                typeof(AppointmentItemVisibilityPropertyVerification),
                typeof(AppointmentItemIsOrIsNotVerification)
            };
        }

        /// <summary>
        /// TranslateCommand.
        /// </summary>
        /// <param name="translatorLocatorElement">The local FrameworkElement.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The action descriptor.</param>
        /// <returns>if true, successfully translated command.</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {            
            // Only left clicks count as clicks here; a click with any other button falls through
            // and is not translated.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                FrameworkElement el = command.Element as FrameworkElement;

                // A click counts as Delete only when it lands inside the RadButton named
                // "PART_DeleteButton"; a click anywhere else on the item records a Select.
                RadButton parentButton = el.Parent<RadButton>();
                AppointmentItemActionType action = AppointmentItemActionType.Select;
                if (parentButton != null && "PART_DeleteButton".Equals(parentButton.Name))
                {
                    action = AppointmentItemActionType.Delete;               
                }

                // The subject is stored in the step so the appointment can be found again when the
                // test replays.
                string appointmentSubject = translatorLocatorElement.CastAs<AppointmentItem>().Subject;
                recordedDescriptor = new AppointmentItemClickAction(translatorLocatorElement, action, appointmentSubject);
                return true;
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.DragDrop)
            {
                //// Logic will be as follows:
                //// The actual captured control in which the appointment is dropped is Border, but we chek for the timeslotitem which is it's parent, and get it's name, because the control locator is not avaliable.
                //// User note: the user must always drop the appointment somewhere in the TimeslotItem that we will know day and month names for creation of locator.
                //// So the user has to drop it in the TimeslotItem or in one of its child controls.

                FrameworkElement fromElement = command.Element as FrameworkElement;
                FrameworkElement toElement = command.Element2 as FrameworkElement;
                // The drop target has to sit inside a TimeSlotItem, because its month and day
                // names are what build the target locator.
                TimeSlotItem toTimeSlot = toElement.Parent<TimeSlotItem>();

                // Drops onto anything other than a border inside a time slot are not translated
                // and end with a false return.
                if ("border".Equals(toElement.XamlTag) && toTimeSlot != null)
                {
                    string targetTimeSlotMonthDayName = toTimeSlot.MonthName + " " + toTimeSlot.DayName;
                    string appointmentSubject = translatorLocatorElement.CastAs<AppointmentItem>().Subject;

                    // If we are dragging the rectangle with a tag "PART_ResizeStart" and "PART_ResizeEnd" it means that the
                    // appointment is going to be resized (and not dragged).
                    if ("rectangle".Equals(fromElement.XamlTag) && ("PART_ResizeStart".Equals(fromElement.Name) || "PART_ResizeEnd".Equals(fromElement.Name)))
                    {
                        AppointmentItem aptItem = translatorLocatorElement.CastAs<AppointmentItem>();
                        // For a one-slot appointment the owner slot is the reference; otherwise
                        // the start or end slot is used, matching the handle that was dragged.
                        TimeSlotItem previousTimeSlot = aptItem.TimeSlotLength == 1 ? aptItem.TimeSlotOwner : "PART_ResizeStart".Equals(fromElement.Name) ? aptItem.StartTimeSlot : aptItem.EndTimeSlot;
                        // This is a relative offset. For example, dropping on slot index 7 when
                        // the handle started at slot 4 records 3, and dragging back toward earlier
                        // slots gives a negative value.
                        int previousSiblingTagIndex = toTimeSlot.AbsoluteSiblingTagIndex - previousTimeSlot.AbsoluteSiblingTagIndex;
                        recordedDescriptor = new AppointmentItemResizeToTimeSlotAction(translatorLocatorElement, fromElement.Name, appointmentSubject, previousSiblingTagIndex, targetTimeSlotMonthDayName);
                    }
                    else
                    {
                        // A move records the absolute index of the target slot, whereas a resize
                        // records an offset.
                        recordedDescriptor = new AppointmentItemDragToTimeSlotAction(translatorLocatorElement, appointmentSubject, toTimeSlot.AbsoluteSiblingTagIndex, targetTimeSlotMonthDayName);
                    }

                    return true;
                }
            }
            
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
}
