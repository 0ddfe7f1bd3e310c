using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;

using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// The translator for a timeslot inside RadScheduler
    /// </summary>
    public class SchedulerTableCellTranslator : RadControlLocator, IActionTranslator
    {
        private FindParam[] findParams;

        /// <summary>
        /// Verification translator is always attached to a result element, 
        /// so this method always returns false.
        /// </summary>
        public override bool IdentifyAsContainer
        {
            // Time slots are leaf targets, never containers for other locators.
            get { return false; }
        }

        /// <summary>
        /// The locators array to be used by the Element Locator feature.
        /// If the code generator will need to search for elements to be identified by this 
        /// translator, it will use the Locators array values to search and identify such elements.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Matches td cells whose class contains "rsAptCreate", which are the clickable
                    // time slots.
                    findParams = new[] { new FindParam(new[] { "class=~rsAptCreate" }) { TagName = "td" } };
                }
                return findParams;
            }
        }

        /// <summary>
        /// The name of this locator translator.
        /// </summary>
        public override string Name
        {
            get { return "SchedulerTableCellTranslator"; }
        }

        /// <summary>
        /// Gets the required parent locators (or parent controls) for this translator.
        /// </summary>
        public override Type[] ParentLocators
        {
            // Only applies inside an element found by SchedulerTranslator.
            get
            {
                return new Type[]
				{
					typeof(SchedulerTranslator)
				};
            }
        }

        /// <summary>
        /// Translates a captured command to a specific descriptor. This method allows the translator
        /// to translate an action command (i.e. Click, MouseMove, etc.) to a more descriptive and
        /// encapsulated operation) than traditional action commands. For example, a ButtonClickAction
        /// is a more encapsulated operation than just a Click operation.
        /// </summary>
        /// <param name="translatorLocatorElement">
        /// The element instance which represents an HTML element located and identified by this translator locator.
        /// If you have multiple elements bound to a specific locator translator, then this value will correspond to the
        /// element instance which represents one of those elements (this instance may not necessarily represent all of
        /// them). To get all the elements that this locator translator identifies, you can access the translatorLocatorElement.Parent
        /// collection.
        /// </param>
        /// <param name="command">An individual command captured to be translated</param>
        /// <param name="recordedDescriptor">
        /// The out parameter that returns the translated descriptor. If you do not set this 
        /// parameter then Command Translation will not be performed for this command. Note that the translator
        /// can still return a true value as the method return indicating the command can be translated, however
        /// no translated descriptor will be generated and the command will not be translated.
        /// </param>
        /// <returns>
        /// True if command was selectively translated, else return false. If the method 
        /// returns false, the out parameter recordedDescriptor is ignored, and not additional
        /// descriptors will be output for this command.
        /// </returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Out value stays null for every command that is not translated.
            recordedDescriptor = null;
            // Only clicks are translated; all other commands fall back to the default action.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                Element eth = command.Element;
                Element thSlot = eth;
                // A click on a text node is lifted to its parent cell; for Other and any other
                // element type the clicked element itself is used.
                switch (eth.ElementType)
                {
                    case ElementType.InnerText:
                        {
                            thSlot = eth.Parent;
                            break;
                        }
                    case ElementType.Other:
                        {
                            thSlot = eth;
                            break;
                        }
                }

                RadSchedulerTimeSlotHtmlControl ctrl = thSlot.As<RadSchedulerTimeSlotHtmlControl>();
                bool isAllDay = ctrl.IsAllDay;
                string resourceName = ctrl.ResourceText;
                // "all day" is prefixed only for all-day slots outside the timeline view.
                string isAllDayPrefix = isAllDay && ctrl.Scheduler.SelectedView != ViewNavigationType.TimelineView ? "all day" : string.Empty;
                // There is no separator: the prefix is joined directly to the start time text,
                // e.g. "all day" plus the start time.
                string time = isAllDayPrefix + ctrl.StartTime;

                // The descriptor records the slot element with its time text and resource name so
                // playback can find the same slot.
                recordedDescriptor = new TimeSlotAction(thSlot, time, resourceName);

                // Return True to indicate that you have translated this command.
                return true;
            }

            // Other commands are not translated, so the default lower level action is used.
            return false;
        }
    }
}
