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
    /// A translator provider for the <see cref="ICalendarView"/> controls.
    /// Holds verification methods, attributes, locators, validators, etc 
    /// for this control.
    /// </summary>
    public class CalendarViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
            get
            {
                if (findExpressions == null)
                {
                    // This matches any element whose base tag is calendarview.
                    XamlFindExpression basic = new XamlFindExpression("XamlTagBase=calendarview");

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
            get { return typeof(ICalendarView); }
        }

        /// <summary>
        /// Name representing this control interface (for better human read display in UI).
        /// </summary>
        public override string Name
        {
            get { return "CalendarView"; }
        }

        /// <summary>
        /// Gets or sets the parent locators.
        /// </summary>
        /// <value>The parent locators.</value>
        public override Type[] ParentLocators
        {
            get
            {
                // Views are located inside a RadCalendar.
                return new Type[] { typeof(CalendarTranslator) };
            }
        }

        /// <summary>
        /// Gets all the verification methods this control has.
        /// </summary>
        /// <returns>All the verification methods that the 
        /// translator supports for this control.</returns>
        public Type[] GetVerifications()
        {
            // These are the verifications offered on a calendar view.
            return new Type[]
            {
                typeof(ViewDisplayModePropertyVerification),
                typeof(ViewStringPropertyVerification),
                typeof(ViewIntegerPropertyVerification)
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
            // The view records no actions itself; clicks are translated by the button and calendar
            // translators, and the view serves only as a locator and a verification target.
            recordedDescriptor = null;

            return false;
        }
        #endregion
    }
}
