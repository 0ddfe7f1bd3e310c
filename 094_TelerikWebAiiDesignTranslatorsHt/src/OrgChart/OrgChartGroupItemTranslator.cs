/*
 * Recognizes org chart group items during recording. Elements are located as div tags with class
 * rocItem, nested under what OrgChartNodeTranslator locates, and are wrapped as
 * RadOrgChartGroupItem. A captured mouse-over on such an item becomes an
 * OrgChartShowDrillActionsDescriptor step, which is also the only action type this translator
 * lists. The only verification it offers is the group item index check, whose quick task and
 * descriptor read RadOrgChartGroupItem.Index.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public class OrgChartGroupItemTranslator : RadControlLocator, IActionTranslator,
                                           IVerificationProvider
    {
        #region Members

        /// <summary>
        /// Cached locator array; null until Locators is first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region IControlLocator Implementation - Overriden

        #region ControlLocators Abstract Overrides

        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access and then reused, so every later read returns the same
                // array instance.
                if (findExpressions == null)
                {
                    HtmlFindExpression f1 =
                        new HtmlFindExpression(
                            new string[]
                                {
                                    "class=rocItem",
                                    "tagname=div"
                                }
                        );

                    findExpressions = new HtmlFindExpression[] { f1 };
                }

                return findExpressions;
            }
        }

        #endregion

        #region IControlLocator Abstract Overrides

        /// <summary>
        /// Declares OrgChartNodeTranslator as the parent locator, so item detection is tied to a
        /// located node rather than to the chart directly.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return
                    new Type[]
                        {
                            typeof (OrgChartNodeTranslator)
                        };
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadOrgChartGroupItem); }
        }



        #endregion

        #region IDescriptorTranslator Abstract Overrides

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // Only an InvokeEvent whose data string is exactly OnMouseOver is recorded; clicks and
            // other events fall through to return false with recordedDescriptor left null.
            if (command.BrowserCommandType == BrowserCommandType.InvokeEvent &&
                command.Data.ToString() == "OnMouseOver")
            {
                Element targetHtmlElement =
                    command.Element as Element;
                RadOrgChartGroupItem itemElement =
                    translatorLocatorElement.As<RadOrgChartGroupItem>();

                // The step targets the located item element, not the inner element that raised the
                // event.
                recordedDescriptor =
                    new OrgChartShowDrillActionsDescriptor(translatorLocatorElement);

                return true;
            }

            return false;
        }

        #endregion

        #region IVerification Implementation

        /// <summary>
        /// Lists the verification types offered for a located group item; here only the index
        /// comparison.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                            typeof (OrgChartGroupItemIndexVerificationDescriptor)
                       };
        }

        #endregion

        #endregion

        #region ControlActions

        #region ControlActionTypes Abstract Overrides

        public override Type[] ControlActionTypes
        {
            get
            {
                return
                    new Type[]
                        {
                            typeof(OrgChartShowDrillActionsDescriptor)
                        };
            }
        }

        #endregion

        #endregion

    }
}
