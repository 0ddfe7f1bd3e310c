using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using System.Globalization;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Records clicks inside a time view as TimeViewSelectionDescriptor steps; it offers no
    /// verifications.
    /// </summary>
    public class TimeViewTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
	{
		/// <summary>
		/// Cached after the first read of Locators, so the FindParam array is only built once.
		/// </summary>
		private FindParam[] findParams = null;
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Matches any div whose id contains "timeView_wrapper".
                    FindParam fp = new FindParam(new string[] { "id=~timeView_wrapper" });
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
                return "TimeViewTranslator";
            }
        }

		#region IActionTranslator Implementation
        /// <summary>
        /// Will attempt to translate captured command from the translator root
        /// element. The translator root element are the elements resolved from 
        /// the property "Locators"
        /// </summary>
        /// <param name="translatorRootElement">
        /// This element is the translator root element that we are attempting to translate
        /// commands for.
        /// </param>
        /// <param name="command">The captured user command to translate.</param>
        /// <param name="recordedDescriptor">
        /// If the command was traslated, then return the ActionDescriptor for
        /// the action that got recorded as a result of the translation.
        /// </param>
        /// <returns>true if translated, false if not</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, 
            out ActionDescriptor recordedDescriptor)
        {
            // Stays null whenever false is returned.
            recordedDescriptor = null;

            // Cast the incoming translator element - to be the right type for us to work with.
            RadTimeViewHtmlControl td = translatorLocatorElement.As<RadTimeViewHtmlControl>();

            // What's the actual element that we are being asked to translate for?
            Element cmdElement = command.Element;

            // The culture setting of the RadCalendar
            string culture = td.Culture != null ?
                 td.Culture : CultureInfo.CurrentUICulture.ToString();

            // Handle clicks, because we deal with selecting cells in the calendar.
            // Ignore mouse over and other mouse actions as the calendar can raise
            // selection changed events because of those actions.
            // Also, ignore the "Selected=true" events raised from the calendar
            // as they always interfere.
            CommandType commandType = command.CommandType;
            // Only clicks are translated; every other command type falls through to false.
            if (commandType.BrowserCommandType == BrowserCommandType.Click)
            {
				// Check whether the clicked element is of a supported for recording type, 
				// since we can only take actions of the type: Table cell, A tag or a DIV tag
				if (cmdElement.ElementType == ElementType.TableCell || cmdElement.ElementType == ElementType.DefinitionListDefinition
					|| cmdElement.ElementType == ElementType.Anchor)
				{
					// First try the parent's text, then the clicked element's own text.
					DateTime date;
					// Both parsings use the current culture, not the calendar culture worked out
					// above.
					string dateString = cmdElement.Parent.InnerText;

					// The Effective Range element belongs to a TimeView Table
					if (DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
					{
						// The culture string is stored with the step, so it can be replayed under
						// the calendar's own culture.
						recordedDescriptor = new TimeViewSelectionDescriptor(translatorLocatorElement, date, culture);
						return true;

					}

					// This check is perforemed because of the markup structure of the database effective range.
					// The date itself is represented in A tag.
					if (DateTime.TryParse(cmdElement.InnerText, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
					{
						// Second attempt, for markup where the time text sits on the clicked
						// element itself rather than on its parent.
						recordedDescriptor = new TimeViewSelectionDescriptor(translatorLocatorElement, date, culture);
						return true;
					}
				}
            }
            // False hands the click to other translators and records nothing here.
            return false;
        }

        #endregion

		#region IVerificationProvider Implementation
        public Type[] GetVerifications()
        {
            // An empty array, so this translator adds no verifications.
            return new Type[] {};
        }
        #endregion
	}
}
