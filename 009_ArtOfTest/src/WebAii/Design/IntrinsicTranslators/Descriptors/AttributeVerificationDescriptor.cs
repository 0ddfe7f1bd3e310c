/*
 * Describes a recorded step that reads one named attribute from a target HTML element and compares
 * it with an expected string. The step can run live, be written out as test code, or extract a
 * value into a variable. The element is always stored under the key "verifyTarget", and every
 * method reaches it through that key. At run time ExtractData puts the element's current value
 * into the store under "AttributeValue", and Verify reads it back and compares it with the bound
 * expected value using the chosen compare type. Editor hooks fill attribute-name choices and
 * preview rows from the live element, and a quick task offers an alt-text check.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The placeholders in the sentence template match the names of the AttributeName, CompareType
    /// and AttributeValue properties, which each carry a SentenceParam attribute.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Sentence("Attributes", "Verify {AttributeName} {CompareType} {AttributeValue}", false)]
    [SupportsImageCapture(true)]
    public class AttributeVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks, IExtendedParamEditorInfo, ISentenceListPreview
    {
        private string _attributeName;
        private string _attributeValue;
        /// <summary>
        /// Both constructors start from Exact; the three-argument constructor then replaces it with
        /// the compare type it is given.
        /// </summary>
        private StringCompareType _compareType = StringCompareType.Exact;

        public AttributeVerificationDescriptor() { }

        /// <summary>
        /// Takes the attribute's name and value at recording time as the expected pair and
        /// registers target under "verifyTarget". The attribute is dereferenced, so it must not be
        /// null.
        /// </summary>
        public AttributeVerificationDescriptor(Element target, iAttribute attribute, StringCompareType compareType)
            : base("verifyTarget", target)
        {
            _attributeName = attribute.Name;
            _attributeValue = attribute.Value;
            _compareType = compareType;
        }

        /// <summary>
        /// Extraction steps describe storing the attribute into the data-bind variable. Every other
        /// step type describes the comparison: for example, attribute href, compare Exact and value
        /// /home on element Link give "&lt;prefix&gt; 'href' attribute 'Exact' value '/home' on
        /// 'Link'".
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                var text = string.Empty;
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    text =
                        string.Format("{0} '{1}' attribute on '{2}' into DataBindVariable $({3})", GetDescriptionPrefix(),
                                                                                               _attributeName,
                                                                                               ElementDescriptors[
                                                                                                   "verifyTarget"].
                                                                                                   FindExpressionInfo.
                                                                                                   FriendlyName,
                                                                                               DataBindVariableName);
                }
                else
                {
                    text = string.Format("{0} '{1}' attribute '{2}' value '{3}' on '{4}'", GetDescriptionPrefix(), _attributeName, _compareType.ToString(),
                                                                                       _attributeValue,
                                                                                       ElementDescriptors["verifyTarget"
                                                                                       ].FindExpressionInfo.
                                                                                           FriendlyName);
                }

                return text;
            }
        }

        /// <summary>
        /// Emits the description as a code comment, then emits a call on the target only for
        /// Verification and Wait steps; any other step type, such as Extraction, gets the comment
        /// alone. The Wait form passes Timeout and CheckInterval and uses AssertAttribute(false).
        /// Name and value go through BindDataCode, while the compare type is written as a fixed
        /// value.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new System.CodeDom.CodeCommentStatement(CustomOrFriendlyDescription));

            if (StepType == AutomationDescriptorType.Verification)
                InvokeMethod("verifyTarget", ElementDescriptors["verifyTarget"].HtmlControlType, true, "AssertAttribute().Value",
                             GetProjectLanguage(),
                             new object[] { BindDataCode("AttributeName"), _compareType, BindDataCode("AttributeValue") });
            else if (StepType == AutomationDescriptorType.Wait)
                InvokeWaitMethod("verifyTarget", ElementDescriptors["verifyTarget"].HtmlControlType, Timeout, CheckInterval,
                             "AssertAttribute(false).Value", GetProjectLanguage(),
                             new object[] { BindDataCode("AttributeName"), _compareType, BindDataCode("AttributeValue") });
        }

        [DataMember(Name = "AttributeName")]
        [Category("Verification")]
        [Description("The attribute name to verify.")]
        [DataDriven()]
        [SentenceParam("name?")]
        public string AttributeName
        {
            get { return _attributeName; }
            set
            {
                _attributeName = value;
                OnPropertyChanged("AttributeName");
            }
        }

        [DataMember(Name = "AttributeValue")]
        [Category("Verification")]
        [Description("The attribute value to verify.")]
        [DataDriven()]
        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public string AttributeValue
        {
            // An unset or null value is reported as an empty string, so readers never see null.
            get { return _attributeValue == null ? string.Empty : _attributeValue; }
            set
            {
                _attributeValue = value;
                OnPropertyChanged("AttributeValue");
            }
        }

        [DataMember(Name = "CompareType")]
        [Category("Verification")]
        [Description("The attribute compare type.")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction)]
        public StringCompareType CompareType
        {
            get { return _compareType; }
            set
            {
                _compareType = value;
                OnPropertyChanged("CompareType");
            }
        }

        public override string PrimaryTargetKey
        {
            get { return "verifyTarget"; }
        }

        #region IQuickTasks Members

        /// <summary>
        /// Offers a single quick task, the alt-text check defined below.
        /// </summary>
        public virtual IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {new VerifyAltAttributes()};
        }

        #endregion

        /// <summary>
        /// Reads the current value of the attribute whose name comes from the bound AttributeName
        /// and stores it under "AttributeValue", the key Verify reads from.
        /// </summary>
        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            var element = Targets[PrimaryTargetKey] as Element;

            dataStore.Add("AttributeValue", element.GetAttributeValueOrEmpty(BindData<string>("AttributeName")));
        }

        /// <summary>
        /// Compares the extracted actual text against the bound expected text with the configured
        /// compare type. The message handed to the result quotes both values, for example
        /// "Expected: 'a'; actual: 'b'."
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expectedText = BindData<string>("AttributeValue");
            var actualText = dataStore.GetValue<string>("AttributeValue");
            var result = ArtOfTest.Common.CompareUtils.StringCompare(actualText, expectedText, _compareType);

            return new VerificationResult(result, "Attribute values do not match. Expected: '" + expectedText + "'; actual: '" + actualText + "'.");
        }

        #region IExtendedParamEditorInfo Members
        /// <summary>
        /// Lists the name of each attribute currently on the target so the editor can offer them as
        /// choices for AttributeName. An element with no attributes yields an empty list.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            var element = (Element)Targets["verifyTarget"];
            var attributeNames = new System.Collections.Generic.List<string>();
            foreach (iAttribute attribute in element.Attributes)
            {
                attributeNames.Add(attribute.Name);
            }
            valueStore.Add("AttributeName", attributeNames);
        }

        /// <summary>
        /// When the attribute name changes on a sentence bound to a live descriptor, the value
        /// parameter is refilled with that attribute's current value on the element, so the
        /// expected value starts as what the page holds now.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "AttributeName")
            {
                var element = (Element)Targets["verifyTarget"];
                var attributeValue = element.GetAttributeValueOrEmpty(param.Value.ToString());
                context.Params["AttributeValue"].Value = attributeValue;
            }
        }
        
        /// <summary>
        /// Sentences opened against a live descriptor start with Contains instead of the Exact
        /// default.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                context.Params["CompareType"].Value = StringCompareType.Contains;
            }
        }

        /// <summary>
        /// Adds one preview row per attribute on the primary target, each pairing the attribute's
        /// name and value with Exact comparison.
        /// </summary>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            foreach (iAttribute attribute in PrimaryHtmlTarget.Attributes)
            {
                valuesCollection.AddPairs("AttributeName", attribute.Name, 
                    "CompareType", StringCompareType.Exact,
                    "AttributeValue", attribute.Value);
            }
        }

        #endregion IExtendedParamEditorInfo Members
    }

    /// <summary>
    /// Quick task that becomes an Exact verification of an element's alt text. Initialize must run
    /// before GetTask and GetDisplayText, since both use the fields it sets.
    /// </summary>
    [SupportsImageCapture(true)]
    class VerifyAltAttributes : IQuickTask
    {
        private string _text = string.Empty;
        private Element _element;

        #region IQuickTask Members

        public QuickTaskRole Role
        {
            // The flags are combined, so the task carries both the verification and the extraction
            // role.
            get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
        }

        /// <summary>
        /// Returns false when the alt text is null or empty. The cast throws if currentElement is
        /// not an Element.
        /// </summary>
        public bool Initialize(ITargetElement currentElement)
        {
            _element = (Element)currentElement;
            _text = _element.GetAttributeValueOrEmpty("alt");
            return !string.IsNullOrEmpty(_text);
        }

        public AutomationDescriptor GetTask()
        {
            // Builds the verification from the alt text captured in Initialize, not from a fresh
            // read of the element.
            return new AttributeVerificationDescriptor(_element, new iAttribute("alt", _text), StringCompareType.Exact);
        }

        public string GetDisplayText()
        {
            return string.Format("Alt text contains '{0}'", _text);
        }

        #endregion
    }
}
