/*
 * Recognizes individual org chart nodes during recording: li elements matched by the rocNode class
 * expression, found beneath what OrgChartTranslator locates and wrapped as RadOrgChartNode. Clicks
 * on a node's expand/collapse arrow or on its group expand/collapse arrow become toggle steps
 * carrying the node's state at recording time and its hierarchical index. The node also backs four
 * verifications, each of whose descriptors reads the matching RadOrgChartNode property at run
 * time. This translator is in turn the parent locator for group items.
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
    public class OrgChartNodeTranslator : RadControlLocator, IActionTranslator,
                                           IVerificationProvider
    {
        #region Members

        /// <summary>
        /// Cached locator array, filled on the first read of Locators.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region IControlLocator Implementation - Overriden

        #region ControlLocators Abstract Overrides

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Pairs a class condition written with the ~ operator, unlike the plain = of
                    // the group item locator, with the li tag name.
                    HtmlFindExpression f1 =
                        new HtmlFindExpression(
                            new string[]
                                {
                                    "class=~rocNode",
                                    "tagname=li"
                                }
                        );

                    findExpressions = new HtmlFindExpression[] { f1 };
                }

                return findExpressions;
            }
        }

        #endregion

        #region IControlLocator Abstract Overrides

        public override Type[] ParentLocators
        {
            get
            {
                return
                    new Type[]
                        {
                            typeof (OrgChartTranslator)
                        };
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadOrgChartNode); }
        }



        #endregion

        #region IDescriptorTranslator Abstract Overrides

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The class comes from the element that raised the command, which may be an inner
            // arrow rather than the located li, and it is read before the command type is checked.
            Element targetHtmlElement =
                command.Element as Element;
            string cssClass = targetHtmlElement.CssClassAttributeValue;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // String.Contains is ordinal and case-sensitive. A class of rocExpandGroupArrow or
                // rocCollapseGroupArrow alone does not contain either node arrow name, so a group
                // arrow click does not satisfy this first test.
                if (cssClass.Contains("rocExpandArrow") || cssClass.Contains("rocCollapseArrow"))
                {
                    RadOrgChartNode nodeElement =
                                translatorLocatorElement.As<RadOrgChartNode>();

                    // The flag passed is the node's Collapsed value at the moment of recording:
                    // clicking the arrow of a collapsed node records true, an expanded one records
                    // false.
                    if (nodeElement.Collapsed)
                    {
                        recordedDescriptor =
                            new OrgChartNodeToggleActionDescriptor(translatorLocatorElement, true, nodeElement.HierarchicalIndex);
                    }
                    else
                    {
                        recordedDescriptor =
                            new OrgChartNodeToggleActionDescriptor(translatorLocatorElement, false, nodeElement.HierarchicalIndex);
                    }

                    return true;
                }
                else if (cssClass.Contains("rocExpandGroupArrow") || cssClass.Contains("rocCollapseGroupArrow"))
                {
                    RadOrgChartNode nodeElement =
                                translatorLocatorElement.As<RadOrgChartNode>();

                    // Same pattern for the node's child group, reading GroupCollapsed instead of
                    // Collapsed.
                    if (nodeElement.GroupCollapsed)
                    {
                        recordedDescriptor =
                            new OrgChartGroupToggleActionDescriptor(translatorLocatorElement, true, nodeElement.HierarchicalIndex);
                    }
                    else
                    {
                        recordedDescriptor =
                            new OrgChartGroupToggleActionDescriptor(translatorLocatorElement, false, nodeElement.HierarchicalIndex);
                    }

                    return true;
                }
            }

            // Non-click commands, and clicks whose class contains none of the four arrow names,
            // produce no step.
            return false;
        }

        #endregion

        #region IVerification Implementation

        /// <summary>
        /// Each listed descriptor's ExtractData reads one RadOrgChartNode property:
        /// HierarchicalIndex, Collapsed, GroupCollapsed and NodeLevel in that order.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                            typeof (OrgChartNodeHierarchicalIndexVerificationDescriptor),
                            typeof (OrgChartNodeCollapsedVerificationDescriptor),
                            typeof (OrgChartGroupCollapsedVerificationDescriptor),
                            typeof (OrgChartNodeLevelVerificationDescriptor)
                       };
        }

        #endregion

        #endregion

        #region ControlActions

        #region ControlActionTypes Abstract Overrides

        /// <summary>
        /// The two descriptor types that TranslateCommand can create.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return
                    new Type[]
                        {
                            typeof(OrgChartNodeToggleActionDescriptor),
                            typeof(OrgChartGroupToggleActionDescriptor)
                        };
            }
        }

        #endregion

        #endregion

    }
}
