/*
 * Rule editor for verifying whether a check box or radio button is checked. InitParams builds a
 * fixed label and a true/false parameter. InitDescriptor copies the descriptor's Checked value
 * into that parameter, and SaveDescriptor copies it back. Validate blocks saving until a value has
 * been chosen.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    internal class CheckVerificationRuleUI : RuleEditor<CheckVerificationDescriptor>
    {
        private StaticStringParameter _checkElement;
        private RuleParameterEditor<bool> _boolean;

        public CheckVerificationRuleUI()
        {
        }

        public override IRuleParameter[] InitParams(ITargetElement target, bool readOnly)
        {
            Element element = target as Element;
            // Any input type other than CheckBox is labeled "RadioButton".
            string elementMessage = 
                element.InputElementType == InputElementType.CheckBox ? 
                "CheckBox" : "RadioButton";

            _checkElement = new StaticStringParameter(elementMessage + " status is ");
            // Offers true and false as the only values. The false argument sets the parameter's
            // allowEdit flag.
            _boolean = new RuleParameterEditor<bool>("status?", new bool[]{true,false}, false);
            return new IRuleParameter[] { _checkElement, _boolean };
        }

        public override void InitDescriptor(CheckVerificationDescriptor descriptor)
        {
            // Assigning SelectedValue marks the parameter as set, so a loaded descriptor passes
            // Validate.
            _boolean.SelectedValue = descriptor.Checked;
        }

        public override void SaveDescriptor(ref CheckVerificationDescriptor descriptor)
        {
            descriptor.Checked = _boolean.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // IsSet stays false until SelectedValue has been assigned at least once.
            if (!_boolean.IsSet)
            {
                errorInfo = "Select a checked/Unchecked status!";
                return false;
            }

            return true;
        }

        public override string ElementTargetsKey
        {
            // The key under which the target element is stored in the descriptor's Targets.
            get { return "check"; }
        }
    }
}
