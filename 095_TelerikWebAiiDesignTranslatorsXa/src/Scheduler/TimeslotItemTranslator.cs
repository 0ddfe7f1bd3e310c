/*
 * Recognizes scheduler time slot elements inside the appointments control, lists the verifications
 * offered for them, and turns left clicks on a slot into recorded click actions. The locator is
 * built once and cached. TranslateCommand classifies a click by the clicked element's nearest
 * button ancestor or its XAML tag, then builds a TimeSlotItemClickAction labelled with the slot's
 * month and day names. Commands of other kinds, and clicks matching none of the cases, record
 * nothing and return false.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
    using TimeSlotItem = Telerik.WebAii.Controls.Xaml.Scheduler.TimeSlotItem;

    /// <summary>
    /// Translator for registering actions for Telerik RadScheduler's TimeslotItem.
    /// </summary>
    public class TimeslotItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Cached locator array; stays null until Locators is first read.
        /// </summary>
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
                // Built lazily on first access, so every later read returns the same array
                // instance.
                if (this.findExpressions == null)
                {
                    XamlFindExpression schedulerTimeslotExpression = new XamlFindExpression("XamlTagBase=timeslotitem");
                    this.findExpressions = new XamlFindExpression[] { schedulerTimeslotExpression };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Gets the type of the control for which this translator is for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(TimeSlotItem); }
        }

        /// <summary>
        /// Gets the parent translator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Time slots are located under the appointments control translator, the same
                // parent used for appointment items.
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
                typeof(TimeslotItemStringPropertyVerification),
                typeof(TimeslotItemVisibilityPropertyVerification),
                typeof(TimeslotItemIsOrIsNotVerification)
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
            // Only left-button clicks are translated; other buttons and other command kinds, such
            // as drag-drop, fall through to the null result at the end.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && 
                command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                FrameworkElement el = command.Element as FrameworkElement;
                TimeSlotActionType action = TimeSlotActionType.Select;

                // The nearest Button ancestor of the clicked element decides which action is
                // recorded.
                Button parentButton = el.Parent<Button>();
                if (parentButton != null)
                {
                    // An unnamed button means OpenDay only when its parent grid is named "Header";
                    // a named button other than PART_ShowMoreButton leaves the action as Select.
                    if (string.IsNullOrEmpty(parentButton.Name))
                    {
                        // parentGrid may be null; in that case the action simply stays Select.
                        Grid parentGrid = parentButton.Parent<Grid>();
                        if (parentGrid != null && "Header".Equals(parentGrid.Name))
                        {
                            action = TimeSlotActionType.OpenDay;
                        }
                    }
                    else if ("PART_ShowMoreButton".Equals(parentButton.Name))
                    {                        
                        action = TimeSlotActionType.ShowAllAppointments;
                    }
                }
                else if ("border".Equals(el.XamlTag))
                {
                    // A click directly on a border with no button ancestor is a plain selection.
                    action = TimeSlotActionType.Select;
                }
                else
                {
                    // Any other element without a button ancestor is rejected, so the click is not
                    // recorded for this translator.
                    recordedDescriptor = null;
                    return false;
                }

                // Names are read from the located time slot itself, not from the child element
                // that was actually clicked.
                TimeSlotItem timeSlot = translatorLocatorElement.CastAs<TimeSlotItem>();
                // The label joins the two names with one space; for example, MonthName "March" and
                // DayName "Monday" give "March Monday".
                string monthDayName = timeSlot.MonthName + " " + timeSlot.DayName;
                recordedDescriptor = new TimeSlotItemClickAction(translatorLocatorElement, action, monthDayName);
                return true;
            }

            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
