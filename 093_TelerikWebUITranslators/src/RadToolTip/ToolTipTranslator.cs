/*
 * Locates tooltips by a table whose class pattern is built as "class=ToolTipWrapper" and records
 * actions on them. TranslateCommand turns one gesture only into an action: a click on the close
 * button of a tooltip whose hide event is ManualClose becomes a ManualClose ToolTipAction. Every
 * other command returns false with a null descriptor. GetVerifications lists nine verification
 * types for a located tooltip.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    public class ToolTipTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built once on first read of Locators and reused after that.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    FindParam findParam = new FindParam(new string[] {
                        string.Format("class={0}", "ToolTipWrapper") });

                    findParam.TagName = "table";       
                    findParams = new FindParam[] { findParam };
                }
                return findParams;
            }
        }

        #region IActionTranslator Members

        /// <summary>
        /// Translate captured command to ToolTipAction command
        /// </summary>
        /// <param name="translatorLocatorElement">The active toolTip element</param>
        /// <param name="command">Captured.</param>
        /// <param name="recordedDescriptor">RadToolTip action that contain the information.</param>
        /// <returns>true if the translation succeeded.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Wraps the located tooltip so its hide event can be read from the live control.
            RadToolTipHtmlControl tooltip = translatorLocatorElement.As<RadToolTipHtmlControl>();
            recordedDescriptor = null;
            Element element = command.Element;
            ElementType elementType = element.ElementType;
            // Empty string when the attribute is absent, so the equality test below never compares
            // against null.
            string elementClass = element.GetAttributeValueOrEmpty("class");
            // The && chain short-circuits, so HideEvent is read from the live tooltip only after
            // the click, element type and class checks all pass.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click &&
                elementType == ElementType.Custom && // Right now IE don't support div
                elementClass == "CloseButton" &&
                tooltip.HideEvent == ToolTipHideEvent.ManualClose)
            {
                // The action is bound to the tooltip element rather than the button, with
                // "ManualClose" as its action name.
                recordedDescriptor = new ToolTipAction(translatorLocatorElement, "ManualClose");
                return true;
            }

            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Nine verification types are offered for a located tooltip.
            return new Type[] { typeof(ToolTipTextVerificationDescriptor),
                                typeof(ToolTipAutoCloseDelayVerificationDescriptor),
                                typeof(ToolTipHideEventVerificationDescriptor),
                                typeof(ToolTipModalVerificationDescriptor),
                                typeof(ToolTipRelativeToVerificationDescriptor),
                                typeof(ToolTipShowCalloutVerificationDescriptor),
                                typeof(ToolTipShowEventVerificationDescriptor),
                                typeof(ToolTipTitleVerificationDescriptor),
                                typeof(ToolTipZIndexVerificationDescriptor)};
        }

        #endregion
    }
}
