/*
 * Builds the rule editor that checks the state of a menu item. InitParams creates three editors
 * from the selected element and returns them after a heading. InitDescriptor, SaveDescriptor and
 * Validate all read those fields, so InitParams must run before them. The choices for item text
 * come from the texts of the selected item's siblings.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    [CLSCompliant(false)]
    public class MenuItemStateVerificationRuleEditor : RuleEditor<MenuItemStateVerificationDescriptor>
    {
        /// <summary>
        /// Holds the is / is not choice. It is created in InitParams and read by every later step.
        /// </summary>
        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<MenuItemState> verificationType;
        private RuleParameterEditor<string> itemTextEditor;

        /// <summary>
        /// Voverride the default value of the edited element bind key, by providing a custom string to identify the value to bind the new edited element to.
        /// </summary>
        public override string ElementTargetsKey
        {
            // Also written into the descriptor's ControlName by SaveDescriptor.
            get { return "RadMenuItem"; }
        }

        public override void InitDescriptor(MenuItemStateVerificationDescriptor descriptor)
        {
            // Copies an existing descriptor into the editors and overrides the defaults that
            // InitParams set.
            itemTextEditor.SelectedValue = descriptor.Text;
            voperator.SelectedValue = descriptor.IsOrIsNot;
            verificationType.SelectedValue = descriptor.State;
        }

        /// <summary>
        /// Create and initialize parameter list.
        /// </summary>
        /// <param name="element">The edited element</param>
        /// <param name="withoutElement">True if the "Selected Element" option is not a valid option.</param>
        /// <returns>Array of Rule Parameters</returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            StaticStringParameter whatToDoNowString = new StaticStringParameter(string.Format("Verify Menu Item"));

            RadMenuItemHtmlControl itemElement = element.As<RadMenuItemHtmlControl>();
            // The offered texts are the sibling item texts, and the edited item's own text is
            // preselected.
            itemTextEditor = new RuleParameterEditor<string>(itemElement.Text, GetItemsText(itemElement));
            itemTextEditor.SelectedValue = itemElement.Text;
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            verificationType = new RuleParameterEditor<MenuItemState>("state?", false);

            return new IRuleParameter[] { whatToDoNowString, itemTextEditor, voperator, verificationType };
        }

        public override void SaveDescriptor(ref MenuItemStateVerificationDescriptor descriptor)
        {
            descriptor.ControlName = ElementTargetsKey;
            // A null Text marks a descriptor that is not yet bound. It is pointed at the chosen
            // item before Text is written, while a descriptor that already has text keeps its
            // element.
            if (descriptor.Text == null)
            {
                descriptor.UpdateElement(itemTextEditor.SelectedValue);
            }
            descriptor.Text = itemTextEditor.SelectedValue;
            descriptor.State = verificationType.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // All three editors must be set. Otherwise the same message is returned, whichever one
            // is missing.
            if (voperator.IsSet && verificationType.IsSet && itemTextEditor.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }

        private static string[] GetItemsText(RadMenuItemHtmlControl menuItem)
        {
            RadMenuHtmlControl menu = menuItem.Parent<RadMenuHtmlControl>();
            // A root item (level 0) takes the menu's root items. A nested item takes the items of
            // its parent item.
            IList<RadMenuItemHtmlControl> rootItems =  menuItem.Level == 0 ? menu.RootItems : menuItem.Parent<RadMenuItemHtmlControl>().Items;
            List<string> muList = new List<string>();
            // Duplicate texts are dropped and first-seen order is kept: siblings "File", "Edit",
            // "File" give "File", "Edit".
            foreach (RadMenuItemHtmlControl item in rootItems)
            {
                if (!muList.Contains(item.Text))
                {
                    muList.Add(item.Text);
                }
            }

            return muList.ToArray();
        }
    }
}
