/*
 * Edits a content verification rule, which compares a chosen part of an element's content against
 * an expected string. InitParams creates the three editors (content part, comparison, expected
 * value). It must run before InitDescriptor, SaveDescriptor or Validate, because they read and
 * write those fields. Picking a content part fills the expected value from the target element, and
 * SaveDescriptor copies the three selections back into the descriptor.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    class ContentVerificationRuleUI : RuleEditor<ContentVerificationDescriptor>
    {
        RuleParameterEditor<FindContentType> _leftParam;
        StringCompareParameter _operator;
        RuleParameterEditor<string> _rightParam;
        
        public override string ElementTargetsKey
        {
            get
            {
                return "textTarget";
            }
        }

        public override IRuleParameter[] InitParams(ITargetElement target, bool readOnly)
        {
            Element element = target as Element;
            
            _leftParam = new RuleParameterEditor<FindContentType>("content?");
            _operator = new StringCompareParameter();
            _rightParam = new RuleParameterEditor<string>("value?", true);

            _leftParam.RuleParameterValueChanged += new EventHandler<RuleParameterValueChangedEventArgs<FindContentType>>(_leftParam_RuleParameterValueChanged);

            return new IRuleParameter[] { _leftParam, _operator, _rightParam };
        }

        /// <summary>
        /// Overwrites any typed expected value with the target element's current text for the
        /// chosen part. TargetElement must be an Element, or the cast throws. Content types without
        /// a case leave the expected value untouched.
        /// </summary>
        void _leftParam_RuleParameterValueChanged(object sender, RuleParameterValueChangedEventArgs<FindContentType> e)
        {
            switch (e.NewWord)
            {
                case FindContentType.InnerText:
                    _rightParam.SelectedValue = ((Element)TargetElement).InnerText;
                    break;
                case FindContentType.InnerMarkup:
                    _rightParam.SelectedValue = ((Element)TargetElement).InnerMarkup;
                    break;
                case FindContentType.OuterMarkup:
                    _rightParam.SelectedValue = ((Element)TargetElement).OuterMarkup;
                    break;
                case FindContentType.StartTagContent:
                    _rightParam.SelectedValue = ((Element)TargetElement).Content;
                    break;
                case FindContentType.TextContent:
                    _rightParam.SelectedValue = ((Element)TargetElement).TextContent;
                    break;
                default:
                    // do not touch
                    break;
            }
        }

        /// <summary>
        /// The expected string is assigned after the content part, so whatever the content-part
        /// change handler writes into _rightParam is replaced by the saved value.
        /// </summary>
        public override void InitDescriptor(ContentVerificationDescriptor descriptor)
        {
            _leftParam.SelectedValue = descriptor.TagSegmentType;
            _operator.SelectedValue = descriptor.CompareType;
            _rightParam.SelectedValue = descriptor.ExpectedString;
        }

        public override void SaveDescriptor(ref ContentVerificationDescriptor descriptor)
        {
            descriptor.TagSegmentType = _leftParam.SelectedValue;
            descriptor.CompareType = _operator.SelectedValue;
            descriptor.ExpectedString = _rightParam.SelectedValue;
        }

        /// <summary>
        /// Valid only when all three parameters report IsSet; the message does not say which one is
        /// missing.
        /// </summary>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;

            bool isValid = true;
            if (_rightParam.IsSet == false || _leftParam.IsSet == false || _operator.IsSet == false)
            {
                errorInfo = "One of the parameters is not set.";
                isValid = false;
            }

            return isValid;
        }
    }
}
