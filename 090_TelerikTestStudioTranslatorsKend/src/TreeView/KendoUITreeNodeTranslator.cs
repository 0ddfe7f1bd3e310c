/*
 * Recognizes Kendo tree nodes beneath a tree view and turns recorded clicks on them into node
 * actions. Locators matches li items whose class includes k-item under a hierarchy constraint on a
 * k-group ul expression, and builds that expression once. TranslateCommand maps a click to expand,
 * collapse or select by the clicked element's classes. GetVerifications lists the six node checks.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    public class KendoUITreeNodeTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The expression array is built on the first read and reused by every later read.
                if (findExpressions == null)
                {
                    var kendoTreeNodeExpression = new HtmlFindExpression("class=~k-item", "tagname=li");
                    var kendoTreeNodeGroupExpression = new HtmlFindExpression("class=~k-group", "tagname=ul");
                    // Ties node matching to the k-group list expression, so a bare k-item li does
                    // not match on its own.
                    HierarchyConstraint childConstraint = new HierarchyConstraint(kendoTreeNodeGroupExpression, -1);
                    kendoTreeNodeExpression.AddHierarchyConstraint(childConstraint);
                    findExpressions = new HtmlFindExpression[] { kendoTreeNodeExpression };
                }

                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Names the tree view translator as the parent locator for nodes.
                return new Type[] { typeof(KendoUITreeViewTranslator) };
            }
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                // No action types are listed here; node actions are produced by TranslateCommand
                // instead.
                return new Type[] { };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(KendoTreeNode);
            }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            var element = command.Element;
            var cssValue = element.CssClassAttributeValue;

            // Only clicks are translated; any other command type leaves the descriptor null and
            // returns false.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Contains is a substring test, so the class string must hold k-icon k-plus in
                // that order. The plus and minus icons are tested before k-in, and the first match
                // wins. For the icons, the node text comes from the next sibling, trimmed: a
                // sibling reading ' Fruits ' records an expand of 'Fruits'.
                if (element.CssClassAttributeValue.Contains("k-icon k-plus"))
                {
                    recordedDescriptor = new KendoTreeNodeExpand(translatorLocatorElement, element.GetNextSibling().GetPreservedInnerText(false).Trim());
                    return true;
                }
                else if (element.CssClassAttributeValue.Contains("k-icon k-minus"))
                {
                    recordedDescriptor = new KendoTreeNodeCollapse(translatorLocatorElement, element.GetNextSibling().GetPreservedInnerText(false).Trim());
                    return true;
                }
                else if (element.CssClassAttributeValue.Contains("k-in"))
                {
                    // A click on the text itself selects the node, using the clicked element's own
                    // trimmed text.
                    recordedDescriptor = new KendoTreeNodeSelect(translatorLocatorElement, element.GetPreservedInnerText(false).Trim());
                    return true;
                }
            }
            // A click whose classes match none of the three cases is not translated.
            return false;
        }

        /// <summary>
        /// Lists the checks offered on a single node; the tree-level count checks come from the
        /// tree view translator.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(KendoUITreeNodeSelectedVerificationDescriptor),
                                typeof(KendoUITreeNodeExpandedVerificationDescriptor),
                                typeof(KendoUITreeNodeIsRootVerificationDescriptor),
                                typeof(KendoUITreeNodeDisabledVerificationDescriptor),
                                typeof(KendoUIChildNodesCountVerificationDescriptor),
                                typeof(KendoUINodeIndexVerificationDescriptor)
            };
        }
    }
}
