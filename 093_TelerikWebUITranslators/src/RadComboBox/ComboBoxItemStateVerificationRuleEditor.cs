using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// Implements the IRuleEditor interface  and allows a user to construct and edit custom rules
    /// for the RadComboBoxItem control.
    /// </summary>
    [CLSCompliant(false)]
    public class ComboBoxItemStateVerificationRuleEditor
    : RuleEditor<ComboBoxItemStateVerificationDescriptor>
    {
        #region Private
        RuleParameterEditor<string> itemTextEditor;
        RuleParameterEditor<SimpleBooleanLogic> voperator;
        RuleParameterEditor<ComboBoxItemState> verificationType;
        #endregion

        #region Public

        /// <summary>
        /// The key of the targeted element.
        /// </summary>
        public override string ElementTargetsKey
        {
            get { return "RadComboBoxItem"; }
        }

        /// <summary>
        /// Initializes the editors from a descriptor.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        public override void InitDescriptor(ComboBoxItemStateVerificationDescriptor descriptor)
        {
            // InitParams must run before this method, because the parameter editors are created
            // there.
            itemTextEditor.SelectedValue = descriptor.Text;
            voperator.SelectedValue = descriptor.IsOrIsNot;
            verificationType.SelectedValue = descriptor.State;
        }

        /// <summary>
        /// Initializes the rule parameters.
        /// </summary>
        /// <param name="element">The combo box item element.</param>
        /// <param name="withoutElement">Whether the rule is built without an element.</param>
        /// <returns>The rule parameters.</returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            StaticStringParameter title = 
              new StaticStringParameter(string.Format("Verify ComboBoxItem"));
            RadComboBoxItemHtmlControl comboItem = element.As<RadComboBoxItemHtmlControl>();
            // Offers the texts of every item that shares this item's parent div as choices, with
            // the current item's text preselected.
            itemTextEditor = new RuleParameterEditor<string>(comboItem.Text, GetItemsText(comboItem));
            itemTextEditor.SelectedValue = comboItem.Text;
            // The operator and state editors start unset; Validate rejects the rule until both are
            // chosen.
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            verificationType = new RuleParameterEditor<ComboBoxItemState>("state?", false);

            return new IRuleParameter[] { title, itemTextEditor, voperator, verificationType };
        }

        /// <summary>
        /// Save descriptor.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        public override void SaveDescriptor(ref ComboBoxItemStateVerificationDescriptor descriptor)
        {
            descriptor.ControlName = ElementTargetsKey;
            // A null Text marks a descriptor that has no item yet, so the element is resolved from
            // the chosen text before Text is assigned.
            if (null == descriptor.Text)
            {
                descriptor.UpdateElement(this.itemTextEditor.SelectedValue);
            }
            descriptor.Text = this.itemTextEditor.SelectedValue;
            descriptor.State = this.verificationType.SelectedValue;
            descriptor.IsOrIsNot = this.voperator.SelectedValue;
        }

        /// <summary>
        /// Validate routine.
        /// </summary>
        /// <param name="errorInfo">The error information.</param>
        /// <returns>True when all values are set.</returns>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // The item text is not checked here because it always starts preselected.
            if (this.voperator.IsSet && this.verificationType.IsSet)
            {
                return true;
            }
            errorInfo = "Please select a value!";
            return false;
        }

        #region private methods
        static string[] GetItemsText(RadComboBoxItemHtmlControl comboItem)
        {
            // Collects sibling items through the nearest parent div; duplicate texts are kept as
            // they appear.
            HtmlDiv parent = comboItem.Parent<HtmlDiv>();
            System.Collections.Generic.IList<RadComboBoxItemHtmlControl> items = parent.Find.AllControls<RadComboBoxItemHtmlControl>();
            List<string> arrMessages = new List<string>();
            foreach (var item in items)
            {
                arrMessages.Add(item.Text);
            }
            return arrMessages.ToArray();
        }
        #endregion
        #endregion
    }
}
