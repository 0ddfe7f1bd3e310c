/*
 * Provides the rule editor that sets up a RadGrid row selection check as a short sentence: the
 * selection type, the words ' row selection', is or is not, and 'allowed.'. InitParams must run
 * first, because it creates the two editors that InitDescriptor, Validate and SaveDescriptor read
 * and write. Validate passes only when both choices are set. SaveDescriptor copies both choices
 * into the descriptor, together with the grid target key.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    using System;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Editors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [CLSCompliant(false)]
    public class AllowRowSelectionStateVerificationRuleEditor : RuleEditor<AllowRowSelectionVerificationDescriptor>
    {
        RuleParameterEditor<SimpleBooleanLogic> voperator = null;
        RuleParameterEditor<SelectionType> selectionType = null;

        public override string ElementTargetsKey
        {
            get
            {
                return "RadGrid";
            }
        }

        public override void InitDescriptor(AllowRowSelectionVerificationDescriptor descriptor)
        {
            voperator.SelectedValue = descriptor.IsOrIsNot;
            // Loads the existing descriptor values into the editors that InitParams created.
            selectionType.SelectedValue = descriptor.MultipleOrSingleSelection;

        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            // The order of parameters in the returned array sets the order of the sentence the
            // user sees.
            selectionType = new RuleParameterEditor<SelectionType>("state?", SelectionType.Single);
            var parameter2 = new StaticStringParameter(" row selection");
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            var parameter3 = new StaticStringParameter("allowed.");
            return new IRuleParameter[] { selectionType, parameter2, voperator, parameter3 };
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Leaving either choice unset fails with one shared message.
            if (voperator.IsSet && selectionType.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }

        public override void SaveDescriptor(ref AllowRowSelectionVerificationDescriptor descriptor)
        {
            descriptor.IsOrIsNot = voperator.SelectedValue;
            descriptor.MultipleOrSingleSelection = selectionType.SelectedValue;
            // Sets the descriptor's control name to the same RadGrid key this editor targets.
            descriptor.ControlName = ElementTargetsKey;
        }
    }
}
