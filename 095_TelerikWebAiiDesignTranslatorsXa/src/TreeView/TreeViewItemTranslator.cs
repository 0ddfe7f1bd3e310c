/*
 * Recorder-side translator for RadTreeView items. It locates item elements, names the tree view
 * translators that can host it, and turns captured left clicks into recorded actions.
 * TranslateCommand classifies a click by looking up ancestors of the clicked element. A click on
 * the item's own expander becomes an expand/collapse action. A click on a check box or radio
 * button usually records nothing. Any other click whose RadTreeViewItem ancestor is this item
 * becomes a select action. GetVerifications lists the verification types offered for items.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Windows;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;

    public class TreeViewItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
		{
			get
			{
                // The expression array is built once on first access; later reads return the same
                // cached array.
                if (findExpressions == null)
                {
                    XamlFindExpression expression = new XamlFindExpression(
                        "XamlTagBase=radtreeviewitem");

                    // The hierarchy constraint ties matches to a virtualizingpanel element using
                    // the given position string, narrowing which radtreeviewitem elements qualify.
                    HierarchyConstraint constraint = new HierarchyConstraint(new XamlFindExpression(
                        "XamlTagBase=virtualizingpanel"), "1,2,1");

                    expression.AddHierarchyConstraint(constraint); 
                    
                    findExpressions = new XamlFindExpression[] { expression };
                }
                return findExpressions;
            }
		}

		public override Type ControlType
		{
			get { return typeof(IRadTreeViewItem); }
		}

        public override string Name
        {
            get { return "RadTreeViewItem"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Both parent translators are registered next to this one by
                // TreeViewTranslatorGroup.
                return new Type[] { typeof(TreeViewTranslator), typeof(TreeViewPanelTranslator) };
            }
        }
		
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter stays null on every path that returns false.
            recordedDescriptor = null;
            ArtOfTest.WebAii.Silverlight.FrameworkElement commandElem = (ArtOfTest.WebAii.Silverlight.FrameworkElement)command.Element;

            // Only left-button clicks are classified; every other command kind or button falls
            // through to false.
            if (command.Type == ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand.CommandKind.Click)
            {
                if (command.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    IRadTreeViewItem itemElement = translatorLocatorElement.CastAs<IRadTreeViewItem>();

                    //check if the user have clicked on the ItemExpander of the RTVI
                    ArtOfTest.WebAii.Silverlight.FrameworkElement toggleButton = commandElem.Parent("ToggleButton");
                    ArtOfTest.WebAii.Silverlight.FrameworkElement expander = itemElement.ItemExpander;

                    // Both the name and the identity must match. A toggle button named Expander
                    // inside a nested child item belongs to a different ItemExpander, so it fails
                    // this test.
                    if (toggleButton != null && toggleButton.Name.Equals("Expander") && expander != null && toggleButton.Equals(expander))
                    {
                        // The type is chosen from the state before the click: an item that is
                        // expanded now records Collapse, and a collapsed one records Expand.
                        ExpandCollapseActionType actionType = itemElement.IsExpanded ? ExpandCollapseActionType.Collapse : ExpandCollapseActionType.Expand;
                        recordedDescriptor = new TreeViewItemExpandCollapseAction(translatorLocatorElement, itemElement.ItemText, actionType);
                        return true;
                    }

                    //check if the user have clicked on the Checkbox or the RadioButton och the RTVI
                    ArtOfTest.WebAii.Silverlight.FrameworkElement checkboxParent = commandElem.Parent("CheckBox");
                    ArtOfTest.WebAii.Silverlight.FrameworkElement radiobuttonParent = commandElem.Parent("RadioButton");

                    // When neither ancestor exists, this block is skipped. When both of the item's
                    // controls exist and neither matches the clicked ancestor, the click continues
                    // to the select check.
                    if (checkboxParent != null || radiobuttonParent != null)
                    {
                        ArtOfTest.WebAii.Silverlight.FrameworkElement checkbox = itemElement.CheckBoxFrameworkElement;
                        ArtOfTest.WebAii.Silverlight.FrameworkElement radioButton = itemElement.RadioButtonFrameworkElement;

                        // If Checkbox or RadioButton is null this means that validation wasn't performed because the IRadTreeViewItem
                        // doesn't have checkbox/radiobutton or the whole item is zero sized.
                        if (checkbox == null ||
                            radioButton == null ||
                            checkbox.Equals(checkboxParent) ||
                            radioButton.Equals(radiobuttonParent))
                        {
                            return false;
                        }
                    }

                    //check if the user have clicked on a different place of the RTVI
                    ArtOfTest.WebAii.Silverlight.FrameworkElement rootParent = commandElem.Parent("RadTreeViewItem");

                    // Comparing with the ancestor item means a click inside a nested child item is
                    // not recorded as selecting this parent item.
                    if (itemElement.Equals(rootParent))
                    {
                        recordedDescriptor = new TreeViewItemSelectAction(translatorLocatorElement, itemElement.ItemText);
                        return true;
                    }
                }
            }

            // Reached for non-click commands, non-left buttons, and clicks whose ancestor item is
            // a different item.
            return false;
        }

		
		#region IVerificationProvider Members

		/// <summary>Gets the verification descriptors.</summary>
		/// <returns>The verification descriptors.</returns>
		public Type[] GetVerifications()
		{
			// Four verification types are offered for items: string, integer, is/is-not and
			// visibility.
			return new Type[] {
				typeof(TreeViewItemStringPropertyVerification),
				typeof(TreeViewItemIntegerPropertyVerification),
				typeof(TreeViewItemIsOrIsNotVerification),
				typeof( TreeViewItemVisibilityPropertyVerification) 
				};
		}

		#endregion
	}
}
