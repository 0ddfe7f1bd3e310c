/*
 * Turns clicks and focus events on a RadPanelBar item into recorded action steps. The item is
 * located as an li element inside a panel bar found by PanelBarTranslator. TranslateCommand
 * inspects the clicked element and the item's state to pick Navigate, Expand, Collapse, Select or
 * Focus, and wraps that in a RadPanelBarItemActionDescriptor. It returns false when no step should
 * be recorded. The translator also lists the item-level verifications and the single action
 * descriptor type.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

using System;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    public class PanelBarItemTranslator 
        : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Built once per translator and cached in findExpressions; an item is an li whose class
        /// contains rpItem.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression child = new HtmlFindExpression(
                        "class=~rpItem",
                        "tagname=li");

                    HtmlFindExpression grand = new HtmlFindExpression(
                        "class=~rpLink",
                        "tagname=a");

                    // Ties the li to an a element whose class contains rpLink, using the hierarchy
                    // offset 1.
                    child.AddHierarchyConstraint(
                        new HierarchyConstraint(grand, new int[] {1}));

                    findExpressions = new HtmlFindExpression[] {
                        child
                    };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Items are matched only inside an element found by PanelBarTranslator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(PanelBarTranslator) };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(RadPanelBarItem);
            }
        }

        /// <summary>
        /// Returns true only when it has set recordedDescriptor; every other path leaves it null
        /// and returns false.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                RadPanelBarItem item = translatorLocatorElement.As<RadPanelBarItem>();
                // The owning panel bar supplies the expand-mode flags used when the item does not
                // navigate.
                RadPanelBar bar = item.Parent<RadPanelBar>();

                PanelBarItemActionType actionType = PanelBarItemActionType.Focus;
                Element element = (Element)command.Element;

                ElementType type = element.ElementType;
                string className = element.Parent.CssClassAttributeValue;

                if (item.ShouldNavigate)
                {
                    // For a navigating item, a click on the span whose class contains
                    // rpExpandHandle is recorded as Expand or Collapse, based on Expanded, with
                    // the handler flag set.
                    if (type == ElementType.Span &&
                        element.CssClassAttributeValue.Contains("rpExpandHandle"))
                    {
                        actionType = item.Expanded ? PanelBarItemActionType.Expand : PanelBarItemActionType.Collapse;
                        recordedDescriptor = new RadPanelBarItemActionDescriptor(translatorLocatorElement, actionType, item.Text, true);

                        return true;
                    }
                    else
                    {
                        // The click counts as navigation only when neither the clicked element nor
                        // its parent div has the class rpTemplate; a click inside template content
                        // records nothing.
                        if (!(element.As<HtmlControl>().Parent<HtmlDiv>().CssClass.Equals("rpTemplate") ||
                            element.As<HtmlControl>().CssClass.Equals("rpTemplate")))
                        {
                            recordedDescriptor = new RadPanelBarItemActionDescriptor(translatorLocatorElement, PanelBarItemActionType.Navigate, item.Text, item.NavigateUrl);
                            return true;
                        }
                    }
                }
                else
                {
                    // Every expandable item gets Expand when Expanded is true and Collapse
                    // otherwise, whichever expand-mode flags the bar sets; only a non-expandable
                    // item gets Select.
                    if (item.Expandable && !bar.FullExpandedItem && !bar.SingleExpandedItem)
                        actionType = item.Expanded ? PanelBarItemActionType.Expand : PanelBarItemActionType.Collapse;
                    else if (!item.Expandable)
                        actionType = PanelBarItemActionType.Select;
                    else
                        actionType = item.Expanded ? PanelBarItemActionType.Expand : PanelBarItemActionType.Collapse;

                    // The same rpTemplate check as above: clicks on template content return false.
                    if (!(element.As<HtmlControl>().Parent<HtmlDiv>().CssClass.Equals("rpTemplate") ||
                        element.As<HtmlControl>().CssClass.Equals("rpTemplate")))
                    {
                        recordedDescriptor = new RadPanelBarItemActionDescriptor(translatorLocatorElement, actionType, item.Text);
                        return true;
                    }
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.InvokeEvent &&
                     command.Data.ToString().Equals("OnFocus"))
            {
                // A captured OnFocus event always becomes a Focus step for the item.
                RadPanelBarItem item = translatorLocatorElement.As<RadPanelBarItem>();

                recordedDescriptor = new RadPanelBarItemActionDescriptor(translatorLocatorElement, PanelBarItemActionType.Focus, item.Text);
                return true;
            }
            return false;
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Verifications offered for a single item; the whole-bar count is offered by
        /// PanelBarTranslator.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(PanelBarItemIndexVerificationDescriptor),
                typeof(PanelBarItemChildrenCountVerificationDescriptor),
                typeof(PanelBarItemStateVerificationDescriptor),
                typeof(PanelBarItemNavigateUrlVerificationDescriptor)};
        }

        #endregion

        #region IActionProvider Members

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(RadPanelBarItemActionDescriptor) };
            }
        }

        #endregion
    }
}
