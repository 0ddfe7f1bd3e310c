using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The text box's quick task: verify (or extract) that its value is exactly the value it has now.
    /// Offered for text inputs only.
    /// </summary>
    internal class TextBoxValueQuickTask : IQuickTask
    {
        private Element _element;
        private string _value = string.Empty;

        public QuickTaskRole Role
        {
            get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
        }

        public bool Initialize(ITargetElement currentElement)
        {
            _element = currentElement as Element;
            if (_element == null || _element.InputElementType != InputElementType.Text)
            {
                return false;
            }

            _value = _element.GetValue<string>("value", string.Empty) ?? string.Empty;
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            return new InputTextBoxVerificationDescriptor(_element, StringCompareType.Exact, _value);
        }

        public string GetDisplayText()
        {
            return string.Format("Value is '{0}'", _value);
        }
    }
}
