/*
 * Records clicks on time entries in a RadTimeView as time selection steps. TranslateCommand
 * resolves the time view's culture and time format, then tries to parse a time from the clicked
 * element's parent text and, failing that, from the element's own text. A successful parse
 * produces a TimeViewSelectionDescriptor carrying the parsed value with that culture and format.
 * The translator offers no verifications and one action type.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class TimeViewTranslator: RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region overrides

        /// <summary>
        /// The translator web controls locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose id contains "timeView".
                    HtmlFindExpression locator = new HtmlFindExpression(new string[] { "id=~timeView", "tagname=div" });                    

                    this.findExpressions = new HtmlFindExpression[] { locator };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// The translated type
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Html.RadTimeView); }
        }

        public override string Name
        {
            get
            {
                return "TimeViewTranslator";
            }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            var timeView = translatorLocatorElement.As<Telerik.WebAii.Controls.Html.RadTimeView>();
             Element commandElement = (Element)command.Element;
            var culture = timeView.Culture;
            // Falls back to the current UI culture name when the time view reports none; this
            // value is only stored in the descriptor.
            if (culture == null)
                culture = CultureInfo.CurrentUICulture.ToString();

            string currentTimeFormat = timeView.TimeFormat;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Cells, divs and anchors may all be the click target, since the time text can sit
                // on the element or on its parent.
                if (commandElement.ElementType == ElementType.TableCell || commandElement.ElementType == ElementType.Div
                    || commandElement.ElementType == ElementType.Anchor)
                {
                    DateTime date;
                    var time = commandElement.Parent.InnerText;
                    // Parsing uses the thread's current culture rather than the time view culture;
                    // the parent's text is tried first, so a parent whose text parses wins over
                    // the element's own text.
                    if (DateTime.TryParse(time, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    {
                        recordedDescriptor = new TimeViewSelectionDescriptor(translatorLocatorElement, date, culture, currentTimeFormat);
                        return true;
                    }
                    else if (DateTime.TryParse(commandElement.InnerText, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    {
                        recordedDescriptor = new TimeViewSelectionDescriptor(translatorLocatorElement, date, culture, currentTimeFormat);
                        return true;
                    }

                }
                                  
            }
            return false;
        }


        /// <summary>
        /// Gets all known Verifications that are supported by this translator
        /// </summary>
        /// <returns>List of supported Verifications</returns>
        public Type[] GetVerifications()
        {
            // An empty array: no verifications are offered for the time view.
            return new Type[] { 
                                };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { 
                                typeof(TimeViewSelectionDescriptor)
                                };
            }
        }

        #endregion
    }
}
