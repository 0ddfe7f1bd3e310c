/*
 * Finds RadToolTip elements in a page and turns captured browser commands on them into
 * ToolTipHideAction steps. Locators supplies the element search, and TranslateCommand matches a
 * close-button click or a mouse-out against the tooltip's HideMode. GetVerifications lists the
 * verification descriptors offered for the control. ToolTipTranslatorGroup supplies the icon and a
 * type-name mapping, and registers the translator in LoadLocators.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public class ToolTipTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first Locators read and then reused.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region IControlLocator Members

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches a table element whose class is matched against rtWrapper by the =~
                    // operator, together with the table tag name.
                    HtmlFindExpression me = new HtmlFindExpression("class=~rtWrapper", "tagname=table");
                    findExpressions = new HtmlFindExpression[] { me };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadToolTip); }
        }

        #endregion

        #region IActionTranslator Members

        /// <summary>
        /// Try and translate the captured browser interaction into playback actions.
        /// </summary>
        public override bool TranslateCommand(
            Element translatorLocatorElement, HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // The out value stays null whenever no branch matches.
            recordedDescriptor = null;

            Element capturedElement = (Element)command.Element;
            ElementType ct = capturedElement.ElementType;
            string css = capturedElement.CssClassAttributeValue;
            // Needs a click on an input whose whole class attribute equals rtCloseButton, on a
            // tooltip set to ManualClose. An element carrying more classes than that would not
            // match.
            if (command.BrowserCommandType == BrowserCommandType.Click &&
                ct == ElementType.Input && css == "rtCloseButton" &&
                translatorLocatorElement.As<RadToolTip>().HideMode == ToolTipHideMode.ManualClose)
            {
                recordedDescriptor = new ToolTipHideAction(translatorLocatorElement, ToolTipHideType.Close);

                return true;
            }
            else if (command.BrowserCommandType == BrowserCommandType.InvokeEvent &&
                     "OnMouseOut".Equals(command.Data.ToString()) &&
                     translatorLocatorElement.As<RadToolTip>().HideMode == ToolTipHideMode.LeaveTarget)
            {
                recordedDescriptor = new ToolTipHideAction(translatorLocatorElement, ToolTipHideType.Hide);

                return true;
            }

            // Any other command on the tooltip produces no action.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// The verification descriptor types offered for a RadToolTip. Adding a new descriptor
        /// requires listing it here.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ToolTipStateVerificationDescriptor),
                                typeof(ToolTipBehaviorVerificationDescriptor),
                                typeof(ToolTipTitleVerificationDescriptor),
                                typeof(ToolTipTargetControlIdVerificationDescriptor),
                                typeof(ToolTipDelayValuesVerificationDescriptor),
                                typeof(ToolTipDimensionsVerificationDescriptor),
                                typeof(ToolTipOffsetValuesVerificationDescriptor),
                                typeof(ToolTipTextVerificationDescriptor),
                                typeof(ToolTipShowModeVerificationDescriptor),
                                typeof(ToolTipHideModeVerificationDescriptor),
                                typeof(ToolTipRelativeToModeVerificationDescriptor),
                                typeof(ToolTipZIndexVerificationDescriptor)};
        }

        #endregion

        public override Type[] ControlActionTypes
        {
            // ToolTipHideAction is the only action type this translator produces.
            get { return new Type[] { typeof(ToolTipHideAction) }; }
        }
    }

    public class ToolTipTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Built on the first TypeMappings read and then reused.
        /// </summary>
        Dictionary<string, string> mappings;

        public override Image IdentifyIcon
        {
            get { return Resources.ToolTip; }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // Maps the single tooltip type name to its WebAii control type.
                    mappings.Add("Telerik.Web.UI.Translators.RadToolTip.RadToolTipHtmlControl", "Telerik.WebAii.Controls.Html.RadToolTip");
                }

                return mappings;
            }
        }

        public override void LoadLocators()
        {
            // Registers the tooltip translator as the only locator in this group.
            base.Translators.Add(new ToolTipTranslator());
        }
    }
}
