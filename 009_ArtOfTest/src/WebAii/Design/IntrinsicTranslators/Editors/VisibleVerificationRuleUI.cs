/*
 * Edits a visibility verification rule: InitParams builds a fixed label and a Visibility picker,
 * InitDescriptor loads the descriptor's IsVisible flag into the picker, Validate requires a
 * choice, and SaveDescriptor writes it back as a boolean. InitParams must run before the other
 * three, because they use the picker it creates.
 */
using ArtOfTest.WebAii.Controls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    class VisibleVerificationRuleUI : RuleEditor<VisibleVerificationDescriptor>
    {
        #region Variables
        StaticStringParameter _parameter;
        RuleParameterEditor<Visibility> _visibleOrNot;
        #endregion
        public override string ElementTargetsKey
        {
            get
            {
                return "verifyTarget";
            }
        }

        public override IRuleParameter[] InitParams(ITargetElement target, bool readOnly)
        {
            Element element = target as Element;
            _parameter = new StaticStringParameter("Verify element ");
            _visibleOrNot = new RuleParameterEditor<Visibility>("visible?");

            return new IRuleParameter[] {_parameter,
                   _visibleOrNot
            };
        }

        public override void InitDescriptor(VisibleVerificationDescriptor descriptor)
        {
            // True maps to Visibility.Visible and false to Visibility.NotVisible.
            _visibleOrNot.SelectedValue = descriptor.IsVisible ? Visibility.Visible : Visibility.NotVisible;
        }

        public override void SaveDescriptor(ref  VisibleVerificationDescriptor descriptor)
        {
            // Any selected value other than Visibility.Visible is saved as false.
            descriptor.IsVisible = _visibleOrNot.SelectedValue == Visibility.Visible ? true : false;
        }

        public override bool Validate(out string errorInfo)
        {
            // Fails when no value has been picked, returning the prompt text in errorInfo.
            if(!_visibleOrNot.IsSet){
                errorInfo = "Please select whether you want to verify visible or not";
                return false;
            }
            errorInfo = string.Empty;
            return true;
        }

    }
}
