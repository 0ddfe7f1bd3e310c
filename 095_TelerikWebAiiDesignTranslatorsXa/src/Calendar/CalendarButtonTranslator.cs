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
using ICalendarButton = Telerik.WebAii.Controls.Xaml.ICalendarButton;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// A translator provider for the <see cref="ICalendarButton"/> controls.
    /// Holds verification methods, attributes, locators, validators, etc 
    /// for this control.
    /// </summary>
    public class CalendarButtonTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
            // The locator is built lazily and cached, so every call returns the same array
            // instance.
            get
            {
                if (findExpressions == null)
                {
                    // This matches any element whose base tag is calendarbutton.
                    XamlFindExpression plainButton = new XamlFindExpression("XamlTagBase=calendarbutton");
                    
                    // This restricts matches to buttons that have a RadCalendar ancestor; the -8
                    // is passed as the hierarchy constraint's offset and limits how far up the
                    // calendar may be.
                    HierarchyConstraint containingCalendar = new HierarchyConstraint(
                        new XamlFindExpression("XamlTagBase=RadCalendar"),
                        new int[] { -8 });
                    // Without this constraint, calendar buttons that are not inside a RadCalendar
                    // would also be claimed by this translator.
                    plainButton.AddHierarchyConstraint(containingCalendar);

                    // The single-element array is cached in the field.
                    findExpressions = new XamlFindExpression[] { plainButton };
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
            get { return typeof(ICalendarButton); }
        }

        /// <summary>
        /// Name representing this control interface (for better human read display in UI).
        /// </summary>
        public override string Name
        {
            get { return "CalendarButton"; }
        }

        /// <summary>
        /// Gets or sets the parent locators.
        /// </summary>
        /// <value>The parent locators.</value>
        public override Type[] ParentLocators
        {
            get
            {
                // Buttons are located beneath a calendar view, so the view translator is named as
                // the parent locator.
                return new Type[]
                {
                    typeof(CalendarViewTranslator)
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
            // These are the verification descriptors offered for a calendar button in the
            // recorder.
            return new Type[]
            {
                typeof(ButtonStringPropertyVerification),
                typeof(ButtonIsOrIsNotVerification),
                typeof(ButtonHasTodayBackgroundVerification)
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
            // This is set first so that every false return leaves the out value null.
            recordedDescriptor = null;

            // Only left clicks are recorded as button selections; other mouse buttons fall through
            // to the drag check.
            if (command.Type == ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.Click
                && command.Button == MouseButtons.Left)
            {
                ICalendarButton targetCalendarButton = translatorLocatorElement.CastAs<ICalendarButton>();
                // The descriptor targets the containing view, so a button without a view cannot be
                // recorded.
                ICalendarView targetView = targetCalendarButton.Parent<ICalendarView>();

                //can't record action against unparented calendar button like the ones in the top of the PieCharts
                if(targetView == null)
                    return false;

                // The text and occurrence together identify the button again at replay.
                recordedDescriptor = new CalendarButtonSelectionAction(targetView,
                        targetCalendarButton.Text, targetCalendarButton.TextOccurrence);
                return true;
            }

            else if ((command.Type == ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.DragDrop) 
                && translatorLocatorElement.Parent<ICalendarView>() != null
                && (translatorLocatorElement.Parent<ICalendarView>().DisplayMode == CalendarDisplayMode.Month))
            {
                //make sure we are recording a range
                if (command.Element2 != command.Element)
                {
                    // This is filled only if the drop element resolves to a calendar button.
                    ICalendarButton endCalendarButton = null;

                    // The drop target is usually the button's text block, so it is walked up to
                    // its calendar button.
                    if (IsTextParentCalendarButton(command.Element2, out endCalendarButton))
                    {
                        // The drag start is the element this translator matched.
                        ICalendarButton startCalendarButton = translatorLocatorElement.CastAs<ICalendarButton>();
                        ICalendarView targetView = startCalendarButton.Parent<ICalendarView>();

                        //can't record action against unparented calendar button like the ones in the top of the PieCharts
                        if (targetView == null)
                            return false;

                        // Start and end are taken as dragged, so a backward drag records an end
                        // day earlier than the start day.
                        recordedDescriptor = new CalendarDayRangeSelectionAction(targetView,
                            startCalendarButton, endCalendarButton);
                        return true;
                    }
                }
            }

            // Any command not handled above, such as a drag that ends on the same element or
            // outside a button, records nothing.
            return false;            
        }

        /// <summary>
        /// Checks to determine if Silverlight calendar button was targeted.
        /// </summary>
        /// <param name="targetElement">The type to check</param>
        /// <returns>True if a calendar button was targeted, otherwise false.</returns>
        private static bool IsTextParentCalendarButton(ITargetElement targetElement, out ICalendarButton button)
        {
            // This is set so that callers see null on every false return.
            button = null;
            
            if (targetElement == null)
            {
                // A missing drop target is not a button.
                return false;
            }

            ArtOfTest.WebAii.Silverlight.FrameworkElement fwElement = targetElement as ArtOfTest.WebAii.Silverlight.FrameworkElement;

            // Only a text block is accepted as the drop element; dropping directly on the button
            // chrome is not recognized.
            if ("textblock".Equals(fwElement.XamlTag))
            {
                // This expects the text block to sit inside a Grid within the button template.
                ArtOfTest.WebAii.Silverlight.FrameworkElement grandFather = fwElement.Parent
                    ("Grid");

                ArtOfTest.WebAii.Silverlight.FrameworkElement parent =
                    grandFather.GetParent() as ArtOfTest.WebAii.Silverlight.FrameworkElement;

                // This succeeds only when the Grid's immediate parent is the calendar button
                // itself, which ties the match to that template layout.
                if ("calendarbutton".Equals(parent.XamlTag))
                {
                    button = parent.CastAs<ICalendarButton>();
                    return true;
                }                               
            }
              return false;     
        }
        #endregion
    }
}
