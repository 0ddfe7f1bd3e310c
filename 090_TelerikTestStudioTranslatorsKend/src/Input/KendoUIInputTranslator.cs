/*
 * Recognizes Kendo input widgets on a page and turns the browser commands recorded on them into
 * steps. Locators matches span elements whose class contains k-widget. TranslateCommand maps a
 * SetText command to a typing step, and maps a click to a spin, combo, calendar or time picker
 * step according to the clicked element's CSS classes and markup. GetVerifications lists the value
 * and text checks the widget offers.
 */
using System;
using System.CodeDom;

using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Properties;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Input;
using Telerik.TestStudio.Translators.KendoUI.Properties;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{
    public class KendoUIInputTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access and cached in findExpressions; later calls return the same
                // array.
                if (findExpressions == null)
                {
                    HtmlFindExpression ourTag = new HtmlFindExpression(
                                                "class=~k-widget",
                                                "tagname=span");
                    findExpressions = new HtmlFindExpression[] { ourTag };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(KendoInput); }
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                // Lists no action types; TranslateCommand creates the actions directly.
                return new Type[] { };
            }
        }
        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element element = command.Element;

            // The typed text comes from the command's TextTypingInfo, and the step is built on
            // translatorLocatorElement, the located widget, rather than on command.Element.
            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                recordedDescriptor = new KendoInputTypeAction(translatorLocatorElement, ((ArtOfTest.Common.Design.TextTypingInfo)command.Data).TypedText);
                return true;
            }

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                KendoInput control = translatorLocatorElement.As<KendoInput>();

                // Order matters: an arrow whose markup holds "Increase value" or "Decrease value"
                // is a spin button, and it must be caught here before the broader arrow test below
                // records it as a combo toggle.
                if (element.CssClassAttributeValue.Contains("k-i-arrow") || element.CssClassAttributeValue.Contains("k-arrow"))
                {
                    if (element.InnerMarkup.Contains("Increase value") || element.InnerMarkup.Contains("Decrease value"))
                    {
                        recordedDescriptor = new KendoButtonsAction(translatorLocatorElement, element);
                        return true;
                    }
                }


                // Because && binds tighter than ||, this means any arrow class, or a k-input
                // element whose outer markup contains "unselectable". The combo's current open
                // state is stored in the step.
                if (element.CssClassAttributeValue.Contains("k-i-arrow") || element.CssClassAttributeValue.Contains("k-arrow") || 
                    element.CssClassAttributeValue.Contains("k-input") && element.OuterMarkup.Contains("unselectable"))
                {
                    recordedDescriptor = new InputComboToggle(translatorLocatorElement, control.ComboOpened);
                    return true;
                }

                // Calendar and clock icons each record their own toggle, along with that popup's
                // open state at the moment of the click.
                if (element.CssClassAttributeValue.Contains("k-i-calendar") || element.CssClassAttributeValue.Contains("k-icon-calendar"))
                {
                    recordedDescriptor = new InputCalendarToggle(translatorLocatorElement, control.CalendarOpened);
                    return true;
                }

                if (element.CssClassAttributeValue.Contains("k-i-clock") || element.CssClassAttributeValue.Contains("k-icon-clock"))
                {
                    recordedDescriptor = new InputTimePickerToggle(translatorLocatorElement, control.TimePickerOpened);
                    return true;
                }
            }
            // Commands of other types, and clicks on none of these elements, produce no step.
            return false;
        }

        /// <summary>
        /// These descriptor types are the verifications offered for this control.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
            {
                typeof(KendoUIInputValueVerificationDescriptor),
                typeof(KendoUITextValueVerificationDescriptor),
            };
        }
    }
}
