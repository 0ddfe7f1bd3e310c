/*
 * Records clicks, checkbox toggles and right-clicks on tree view nodes as node action descriptors,
 * and lists node verifications. The locator finds li elements with the node class, and they are
 * searched only inside a tree view found by TreeViewTranslator. TranslateCommand chooses the
 * action from the command type and the clicked element's class. It then reads the node text from
 * nearby markup and returns false for anything it does not recognise.
 */
using System;
using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTreeView
{
	public class TreeNodeTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
	{
		/// <summary>
		/// Built lazily on first read of Locators and reused afterwards.
		/// </summary>
		FindParam[] findParams = null;

		public override FindParam[] Locators
		{
			get
			{
				if (findParams == null)
				{
                    // Matches an li whose class satisfies the '=~' expression with "rtLI".
                    FindParam fp = new FindParam(
                        new string[] {
                            string.Format("class=~{0}", "rtLI"),
                        });

                    fp.TagName = "li";

					// Locators are managed by the parent locator.
					findParams = new FindParam[]{ fp };
				}
				return findParams;
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// Nodes are located relative to a tree view matched by TreeViewTranslator.
				return new Type[] { typeof(TreeViewTranslator) };
			}
		}

        public bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element element = command.Element;
            ElementType elementType = element.ElementType;
            string classAttribute = element.GetAttributeValueOrEmpty("class");

            #region Test Case #1 Click on the expand anchor
            // Handles clicks on images or generic elements. Expand is only the starting value, and
            // the class switch below sets the real action or rejects the click.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click &&
                (elementType == ElementType.Image || elementType == ElementType.Other))
            {
                #region Get Node Action (Expand, Collapse, Select, Click)
                TreeNodeActionType actionType = TreeNodeActionType.Expand;

                RadTreeNodeHtmlControl node = translatorLocatorElement.As<RadTreeNodeHtmlControl>();

                // The class must equal one of these exactly; "rtPlus" gives Expand and "rtMinus"
                // gives Collapse. Clicks on the text ("rtIn") or icon ("rtImg") become Select or
                // Click depending on the node's Selected state when the command is captured.
                switch(classAttribute)
                {
                    case "rtPlus":
						actionType = TreeNodeActionType.Expand;
                        break;
                    case "rtMinus":
                        actionType = TreeNodeActionType.Collapse;
                        break;
                    case "rtIn":
				    case "rtImg":
                        actionType = node.Selected ? TreeNodeActionType.Select : TreeNodeActionType.Click;
                        break;
                    default:
                        // Any other class returns false before a descriptor is built.
                        return false;
                }
                #endregion

                // The node text is read from the element with class "rtIn" inside the clicked
                // element's parent div, so the parent must be that div.
                string nodeText = element.Parent.As<HtmlDiv>().Find.ByAttributes("class=rtIn").InnerText;
                recordedDescriptor = new RadTreeNodeActionDescriptor(translatorLocatorElement, actionType, nodeText);

                return true;
            }
            #endregion
            #region Test Case #2 Click on the check box
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Check &&
                      element.ElementType == ElementType.Input && element.GetAttributeValueOrEmpty("class").Equals("rtChk"))
            {
                // Command data must parse as a boolean; true records Check and false records
                // UnCheck.
                bool check = bool.Parse(command.Data.ToString());
                TreeNodeActionType actionType = (check) ? TreeNodeActionType.Check : TreeNodeActionType.UnCheck;

                // Specifics of the implementation: the text div must be the first sibling after the input.
                string nodeText = element.GetNextSibling().InnerText;
                recordedDescriptor = new RadTreeNodeActionDescriptor(translatorLocatorElement, actionType, nodeText);

                return true;
            }
            #endregion
            #region Test Case #3 Context Menu
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.RightClick &&
                     elementType == ElementType.Other)
            {
                RadTreeNodeHtmlControl node = translatorLocatorElement.As<RadTreeNodeHtmlControl>();
                // Only recorded when the node has a context menu that is not yet shown. Otherwise
                // the right-click falls through to return false.
                if (node.HasContextMenu && !node.ContextMenuShown)
                {
                    recordedDescriptor = new RadTreeNodeActionDescriptor(translatorLocatorElement, TreeNodeActionType.ShowContextMenu, element.TextContent);
                    return true;
                }
            }
            #endregion 
            return false;
        }

		public Type[] GetVerifications()
		{
			// Three verification types are offered for a tree node.
			return new Type[]{ typeof(RadTreeNodeStateVerificationDescriptor), 
                               typeof(RadTreeNodeChildNodesCountVerificationDescriptor),
                               typeof(NodeContextMenuShownVerificationDescriptor) };
		}
	}
}
