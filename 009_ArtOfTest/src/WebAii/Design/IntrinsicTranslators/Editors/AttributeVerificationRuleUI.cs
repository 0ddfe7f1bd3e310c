/*
 * Edits an attribute verification rule through three parameters: an attribute name picked from the
 * target element's attributes, a string comparison operator and an expected value. InitParams
 * builds the three editors and must run before InitDescriptor, SaveDescriptor or Validate, which
 * read and write those same fields. Choosing a name fills the value editor with that attribute's
 * current value on the target element. SaveDescriptor copies the three selections back into the
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.RulesEditor;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    internal class AttributeVerificationRuleUI : RuleEditor<AttributeVerificationDescriptor>
    {
        private RuleParameterEditor<string> _attributeName;
        private StringCompareParameter _operator;
        private RuleParameterEditor<string> _attributeValue;

        public override string ElementTargetsKey
        {
            get { return "verifyTarget"; }
        }

        public override IRuleParameter[] InitParams(ITargetElement target, bool readOnly)
        {
            // In edit mode the target is read as an Element so its attributes can be listed. In
            // read-only mode the lists stay empty and the name editor gets no choices.
            Element element = target as Element;
            List<string> attrNames = new List<string>();
            List<string> attrValues = new List<string>();

            if (!readOnly)
            {
                if (element.Attributes.Count > 0)
                {
                    foreach (iAttribute attribute in element.Attributes)
                    {
                        attrNames.Add(attribute.Name);
                        attrValues.Add(attribute.Value);
                    }
                }
                else
                {
                    // With no attributes there is nothing to verify, so the failure message is
                    // stored and an empty parameter array is returned. The editor fields are not
                    // assigned in this case.
                    _failureToInitError = "Element has no attributes.";
                    return new IRuleParameter[0];
                }
            }

            _attributeName = new RuleParameterEditor<string>("name?", attrNames.ToArray());
            _operator = new StringCompareParameter();
            _attributeValue = new RuleParameterEditor<string>("value?", true);

            // Picking a name prefills the value, so a new rule starts out matching the element as
            // it is now.
            _attributeName.RuleParameterValueChanged += _attributeName_RuleParameterValueChanged;

            IRuleParameter[] parameters = new IRuleParameter[]
                                              {
                                                  _attributeName, _operator, _attributeValue
                                              };

            return parameters;
        }

        void _attributeName_RuleParameterValueChanged(object sender, RuleParameterValueChangedEventArgs<string> e)
        {
            // The lookup runs on the current TargetElement, not on the lists captured in
            // InitParams.
            _attributeValue.SelectedValue = ((Element)TargetElement).GetAttributeValueOrEmpty(e.NewWord);
        }

        public override void InitDescriptor(AttributeVerificationDescriptor descriptor)
        {
            _attributeName.SelectedValue = descriptor.AttributeName;
            _operator.SelectedValue = descriptor.CompareType;
            _attributeValue.SelectedValue = descriptor.AttributeValue;
        }

        public override void SaveDescriptor(ref AttributeVerificationDescriptor descriptor)
        {
            descriptor.AttributeName = _attributeName.SelectedValue;
            descriptor.CompareType = _operator.SelectedValue;
            descriptor.AttributeValue = _attributeValue.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = String.Empty;
            // All three editors must be set. A single combined message is returned rather than one
            // naming the missing parameter.
            if (!_attributeValue.IsSet || !_attributeName.IsSet || !_operator.IsSet)
            {
                errorInfo = "One of the parameters is not set.";
                return false;
            }
            return true;
        }
    }
}
