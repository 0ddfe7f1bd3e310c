using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// A translator provider for the <see cref="IRadCalendar"/> controls.
    /// Holds verification methods, attributes, locators, validators, etc 
    /// for this control.
    /// </summary>
    public class CalendarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        //--------------------------------------------------
        // Internal record/play API
        //--------------------------------------------------
        #region Internal record/play API

        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the locators used to search for the control.
        /// </summary>
        /// <value>
        /// An array of locators used to identify this control.
        /// </value>
        public override IFindExpression[] Locators
        {
            // The locator is built once and cached in the field.
            get
            {
                if (findExpressions == null)
                {
                    // Tag matching uses the base tag, so controls derived from radcalendar are
                    // matched as well.
                    XamlFindExpression basic = new XamlFindExpression("XamlTagBase=radcalendar");

                    findExpressions = new XamlFindExpression[] { basic };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// The type of the control this translator can translate.
        /// </summary>
        /// <value></value>
        public override Type ControlType
        {
            get { return typeof(IRadCalendar); }
        }

        /// <summary>
        /// Name representing this control (for better human read display in UI).
        /// </summary>
        public override string Name
        {
            get { return "RadCalendar"; }
        }


        /// <summary>
        /// Gets or sets the parent locators.
        /// </summary>
        /// <value>The parent locators.</value>
        public override Type[] ParentLocators
        {
            get
            {
                // A calendar may sit inside a date-time picker, so that translator is listed as a
                // possible parent locator.
                return new Type[] 
                {                    
                    typeof(DateTimePicker.DateTimePickerTranslator)
                };
            }
        }

        /// <summary>
        /// Gets all the verification methods this control has.
        /// </summary>
        /// <returns>All the verification methods that the 
        /// translator supports for this control.</returns>
        public Type[] GetVerifications()
        {
            // These are the verifications offered on the calendar itself, as opposed to those on
            // its views or buttons.
            return new Type[]
            {
                typeof(CalendarStringPropertyVerification),
                typeof(CalendarIntegerPropertyVerification),
                typeof(CalendarDisplayModePropertyVerification)
            };
        }

        /// <summary>
        /// Translates a captured command into a descriptor supported by this control.
        /// </summary>
        /// <param name="translatorLocatorElement">The element that declared this control locator instance as its locator. 
        /// This means, if the locator author had a link like 
        /// TranslatorLocator = this, then this element will be that element 
        /// captured under <paramref name="domElement"/>. 
        /// This information may be useful for some control translators.</param>
        /// <param name="command">The captured command that the author want to be translated.</param>
        /// <param name="recordedDescriptor">Returns an action or verification descriptor that represents the translation 
        /// of the given command.  Should be null if no descriptor can be returned.</param>
        /// <returns>True if translation happened, false otherwise.</returns>
        public override bool TranslateCommand(
            ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, 
            out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Only left clicks are translated; drags are handled by the button translator.
            if (command.Type == ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.Click
                && command.Button == MouseButtons.Left)
            {
                // The clicked element is the innermost hit, usually a child inside the button's
                // template.
                ArtOfTest.WebAii.Silverlight.FrameworkElement capturedElement = command.Element as ArtOfTest.WebAii.Silverlight.FrameworkElement;

                //record a mouse click over the Header button
                IRadCalendar radCalendar = translatorLocatorElement.CastAs<IRadCalendar>();
                
                // The template parts are read on each call, so the comparisons use the calendar's
                // current elements.
                IButton headerButton = radCalendar.HeaderButtonElement.CastAs<IButton>();
                IRepeatButton moveLeftButton = radCalendar.MoveLeftButtonElement.CastAs<IRepeatButton>();
                IRepeatButton moveRightButton = radCalendar.MoveRightButtonElement.CastAs<IRepeatButton>();

                //View up over headerButton
                if (capturedElement.Parent<IButton>() != null)
                {
                    // A disabled header, reached at the top display mode, cannot go further up, so
                    // no step is recorded.
                    if (capturedElement.Parent<IButton>().Equals(headerButton) && headerButton.IsEnabled)
                    {                        
                        // The expected end mode is the next CalendarDisplayMode value after the
                        // current one; for example, a click in Days mode records the next enum
                        // member as the end mode.
                        recordedDescriptor = new CalendarViewUpAction(translatorLocatorElement, radCalendar.DisplayMode + 1);                        
                        return true;
                    }
                }
                else
                {
                    IRepeatButton target = null;
                    // The move buttons are repeat buttons, so they are matched through their
                    // IRepeatButton parent rather than IButton.
                    if(moveLeftButton.Equals(capturedElement.Parent<IRepeatButton>()))
                    {
                         target = moveLeftButton;
                    }

                    else if(moveRightButton.Equals(capturedElement.Parent<IRepeatButton>()))
                    {
                         target = moveRightButton;
                    }

                    if(target != null)
                    {
                        // The button's Name is stored as is; CalendarPreviousNextNavigationAction
                        // recognizes only "MoveLeft" and "MoveRight".
                        recordedDescriptor = new CalendarPreviousNextNavigationAction(translatorLocatorElement, target.Name);                        
                        return true;
                    }
                }
            }

            // This is assigned only on the fall-through path, because every successful branch has
            // already set the out value and returned.
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
