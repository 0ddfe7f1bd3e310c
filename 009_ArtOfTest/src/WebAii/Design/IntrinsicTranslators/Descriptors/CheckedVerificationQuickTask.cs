/*
 * Builds a quick task that records whether a radio button or check box is checked and turns that
 * state into a checked-state verification. Initialize must run first: it casts the target to an
 * Element, reads Checked through the matching control wrapper and stores it in _value, which
 * GetTask and GetDisplayText then reuse, so the expected state is the one seen at initialization.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ITargetElement = ArtOfTest.Common.ITargetElement;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [SupportsImageCapture(true)]
    class CheckedVerificationQuickTask : IQuickTask
    {
        WebAii.ObjectModel.Element _element;
        private bool _value;

        public QuickTaskRole Role
        {
            get
            {
                return QuickTaskRole.Verification | QuickTaskRole.Extraction;
            }
        }

        public bool Initialize(ITargetElement currentElement)
        {
            _element = (WebAii.ObjectModel.Element) currentElement;

            if (_element.InputElementType == InputElementType.Radio)
            {
                _value = _element.As<HtmlInputRadioButton>().Checked;
                return true;
            }

            if (_element.InputElementType == InputElementType.CheckBox)
            {
                _value = _element.As<HtmlInputCheckBox>().Checked;
                return true;
            }

            // Any other input type returns false so the task is not offered; _element is still
            // assigned but _value is left unchanged.
            return false;
        }

        public AutomationDescriptor GetTask()
        {
            return new CheckVerificationDescriptor(_element, _value);
        }

        public string GetDisplayText()
        {
            return string.Format("Checked state is '{0}'", _value);
        }
    }
}
