using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
    /// <summary>
    /// Assert class for asserting HTMLCheckboxControls
    /// </summary>
    public class AssertCheck : BaseControlAssert<HtmlInputControl>
    {
        /// <summary>
        /// This assert throws by default, unlike those that read the global setting.
        /// </summary>
        private bool _throwOnFailure = true;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AssertCheck() : base() { }

        public AssertCheck(bool throwOnFailure) : this()
        {
            _throwOnFailure = throwOnFailure;
        }

        /// <summary>
        /// Initially the target
        /// </summary>
        /// <param name="control"></param>
        public AssertCheck(HtmlInputControl control) : base(control) { }


        /// <summary>
        /// Asserts is checked
        /// </summary>
        /// <returns></returns>
        public bool IsTrue()
        {
            bool isChecked = GetCheckedState();
            return this.Assert(isChecked, "Assert failed.",
                "Checked=True", "Checked=False", _throwOnFailure);
        }

        /// <summary>
        /// Asserts is not checked.
        /// </summary>
        /// <returns></returns>
        public bool IsFalse()
        {
            bool isChecked = GetCheckedState();
            return this.Assert(!isChecked, "Assert failed.",
                "Checked=False", "Checked=True", _throwOnFailure);
        }

        private bool GetCheckedState()
        {
            // In this case it doesn't matter if the original type was checkbox or
            // radio, we are purely concerned with the 'checked' value.
            if (Target.BaseElement.InputElementType == InputElementType.CheckBox)
                return new HtmlInputCheckBox(Target.BaseElement).Checked;
            else if (Target.BaseElement.InputElementType == InputElementType.Radio)
                return new HtmlInputRadioButton(Target.BaseElement).Checked;
            else
                return false;
        }
    }
}
