/*
 * Locates RadPicker controls as div elements whose class partially matches "RadPicker_". It turns
 * recorded clicks on a picker's calendar or time popup button into open actions and lists the
 * verifications offered for a picker. Locators builds its single find parameter on first use and
 * keeps it. TranslateCommand looks only at the clicked element of each captured command.
 */
using System;


using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class PickerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Locator array, built on the first read of Locators and returned unchanged on every later
        /// read.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Partial match on the class attribute, limited to div tags, so any picker
                    // skin whose class contains "RadPicker_" is found.
                    FindParam pickerParam = new FindParam("class=~RadPicker_");
                    pickerParam.TagName = "div";
                    findParams = new FindParam[]
                    {
                        pickerParam
                    };
                }

                return findParams;
            }
        }

        #region IActionTranslator Members

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command,
            out ArtOfTest.WebAii.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element e = command.Element;
            // Only click commands are considered; every other command type falls through to return
            // false with a null descriptor.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click) // click event
            {
                // The class must equal "rcCalPopup" exactly, so an anchor carrying extra classes
                // does not match. The descriptor targets the picker's locator element, not the
                // clicked anchor.
                if (e.ElementType == ElementType.A && e.GetAttributeValueOrEmpty("class").Equals("rcCalPopup"))
                {
                    recordedDescriptor = new CalendarPopupActionDescriptor(translatorLocatorElement, PickerActionType.OpenCalendar);
                    return true;
                }
                // Same test for the time popup button, recorded as opening the time view.
                if (e.ElementType == ElementType.A && e.GetAttributeValueOrEmpty("class").Equals("rcTimePopup"))
                {
                    recordedDescriptor = new CalendarPopupActionDescriptor(translatorLocatorElement, PickerActionType.OpenTimeView);
                    return true;
                }
            }

            // No descriptor was recorded for this command.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Five verification types are offered: empty, selected date, focused date, popup visible
        /// and time view visible.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(PickerEmptyVerificationDescriptor), 
                typeof(PickerSelectedDateVerificationDescriptor),    
                typeof(PickerFocusedDateVerificationDescriptor),
                typeof(PickerPopupVisibleVerificationDescriptor),
                typeof(TimeViewVisibleVerificationDescriptor)};
        }
        #endregion
    }
}
