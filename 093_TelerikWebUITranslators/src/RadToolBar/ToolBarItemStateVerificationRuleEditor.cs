/*
 * Builds the editor parameters for a ToolBarItemStateVerificationDescriptor and reads them back.
 * The descriptor checks whether a RadToolBar item at a given index is or is not in a chosen state.
 * InitParams must run first, because it creates the three parameter editors kept in fields and
 * fills the index choices from the item's siblings. After that, InitDescriptor loads an existing
 * descriptor's values into those editors, Validate checks that all three have values, and
 * SaveDescriptor copies them back to the descriptor.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadToolBar
{
    /// <summary>
    /// An editor for the ToolBarItemStateVerificationDescriptor
    /// </summary>
    [CLSCompliant(false)]
    public class ToolBarItemStateVerificationRuleEditor : RuleEditor<ToolBarItemStateVerificationDescriptor>
    {
        /// <summary>
        /// These editors exist only after InitParams has run. InitDescriptor, SaveDescriptor and
        /// Validate all read them.
        /// </summary>
        RuleParameterEditor<SimpleBooleanLogic> voperator;
        RuleParameterEditor<ToolBarItemState> verificationType;
        RuleParameterEditor<int> itemIndexEditor;

        #region override methods
        /// <summary>
        /// Gets the targeted control type
        /// </summary>
        public override string ElementTargetsKey
        {
            get
            {
                // SaveDescriptor also writes this key into the descriptor's ControlName.
                return "RadToolBarItem";
            }
        }

        /// <summary>
        /// Initializes the descriptor
        /// </summary>
        /// <param name="descriptor"></param>
        public override void InitDescriptor(ToolBarItemStateVerificationDescriptor descriptor)
        {
            // Overwrites the defaults set in InitParams, including the item index taken from the
            // element.
            voperator.SelectedValue = descriptor.IsOrIsNot;
            verificationType.SelectedValue = descriptor.ItemState;
            itemIndexEditor.SelectedValue = descriptor.ItemIndex;
        }

        /// <summary>
        /// Initializes the Parameters
        /// </summary>
        /// <param name="element"></param>
        /// <param name="withoutElement"></param>
        /// <returns></returns>
        public override IRuleParameter[] InitParams(ArtOfTest.WebAii.ObjectModel.Element element, bool withoutElement)
        {

            StaticStringParameter header = new StaticStringParameter("Verify ToolBar item");


            RadToolBarItemHtmlControl item =
                element.As<RadToolBarItemHtmlControl>();
            RadToolBarHtmlControl toolbar =
                item.Parent<RadToolBarHtmlControl>();
            // A level-0 item is counted among the toolbar's root items, and a deeper item among
            // its parent item's Items. The index choices are therefore relative to the item's
            // siblings.
            IList<RadToolBarItemHtmlControl> items =
                (item.Level == 0 ? toolbar.RootItems : item.Parent<RadToolBarItemHtmlControl>().Items);

            // The choices come from CommonHelper.GenArray over the sibling count, and the current
            // item's Index is preselected below.
            itemIndexEditor =
                new RuleParameterEditor<int>("item index?",
                    CommonHelper.GenArray<int>(items.Count));
            itemIndexEditor.SelectedValue = item.Index;



            //create the boolean logic operator list
            voperator =
                new RuleParameterEditor<SimpleBooleanLogic>("is/is not?",//label/caption
                false);

            verificationType =
                new RuleParameterEditor<ToolBarItemState>("state?",
                false);

            // The editor receives the parameters in this order: header, item index, is/is not,
            // state.
            return new IRuleParameter[] { header, itemIndexEditor, voperator, verificationType };
        }
        /// <summary>
        /// Saves the initialized descriptor
        /// </summary>
        /// <param name="descriptor"></param>
        public override void SaveDescriptor(ref ToolBarItemStateVerificationDescriptor descriptor)
        {
            descriptor.ControlName = ElementTargetsKey;

            // If the element is not initialized initialize it with the actual value
            // else allow the finding based on the parameters
            if (descriptor.ItemIndex == -1)
            {
                descriptor.UpdateElement(itemIndexEditor.SelectedValue);
            }
           
            // This is stored after the -1 check, because setting it first would stop that check
            // from ever matching.
            descriptor.ItemIndex = itemIndexEditor.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
            descriptor.ItemState = verificationType.SelectedValue;
        }

        /// <summary>
        /// Validates the input Parameters
        /// </summary>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // All three editors must have a value. The static header has nothing to check.
            if (voperator.IsSet && verificationType.IsSet && itemIndexEditor.IsSet)
            {
                return true;
            }
            else
            {
                // The same message is used whichever editor is unset.
                errorInfo = "Please select a value!";
                return false;
            }
        }
        #endregion
    }
}
