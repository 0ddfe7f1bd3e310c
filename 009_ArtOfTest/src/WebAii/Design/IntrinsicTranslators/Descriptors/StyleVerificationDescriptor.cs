/*
 * Describes a test step that checks one style of an HTML element against an expected string.
 * ToCode emits a call to an AssertStyle accessor on the target, either as a direct assertion or as
 * a timed wait, chosen by StepType. At run time ExtractData reads the live style value and a
 * colour flag into a DescriptorValueStore, and Verify must then be given that same store to
 * compare the reading with Value. The shared HtmlStyleDescriptor holds the style type, the
 * category and one selection per category, and the category decides which selection each method
 * reads. For the sentence editor, OnParameterChanged shows the parameter for the chosen category
 * and fills Value from the live element, and GeneratePreviewValuesForTarget lists every style that
 * has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Design.Extensibility;
using System.CodeDom;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The sentence template names a placeholder for every category's parameter, but
    /// OnParameterChanged keeps only the one for the selected category visible, so the sentence
    /// shows a single style selection.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [SentenceAttribute("Style", "Select {StyleSelectionType} {StyleCategory} {StyleFont} {StyleColorAndBackground} {StyleText} {StyleDisplay} {StyleBox} {StyleList} {CompareType} {Value}", false)]
    [SupportsImageCapture(true)]
    public class StyleVerificationDescriptor : HtmlVerificationDescriptor, IExtendedParamEditorInfo, ISentenceListPreview
    {
        #region Fields (3)

        /// <summary>
        /// Holds the style type, the category and a selection for each category; the Style* wrapper
        /// properties read and write it directly, so they need a non-null instance here.
        /// </summary>
        private HtmlStyleDescriptor _styleDescriptor;
        /// <summary>
        /// Expected style text; Verify may rewrite a copy of it into HTML colour form before
        /// comparing, but this field itself is not changed.
        /// </summary>
        private string _value;
        /// <summary>
        /// Compare mode passed to both the generated assert code and CompareUtils.StringCompare in
        /// Verify.
        /// </summary>
        private StringCompareType _compareType;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Default constructor
        /// </summary>
        public StyleVerificationDescriptor()
            : base()
        {
            // Creating an empty style descriptor gives the wrapper properties an object to forward
            // to when the step is built through this constructor.
            _styleDescriptor = new HtmlStyleDescriptor();
        }

        /// <summary>
        /// Constructed called by logger when recording a step
        /// </summary>
        public StyleVerificationDescriptor(Element targetElement, HtmlStyleDescriptor styleDescriptor, StringCompareType compareType, string value)
            : base("target", targetElement)
        {
            _styleDescriptor = styleDescriptor;
            _compareType = compareType;
            _value = value;
        }

        #endregion Constructors

        #region Methods (5)

        // Public Methods (5) 
        /// <summary>
        /// Parses the translator to code.
        /// </summary>
        public override void ToCode()
        {
            // The description is always written as a comment first, so a category that matches no
            // case, or a StepType other than Verification or Wait (such as Extraction), yields
            // only this comment line.
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            // The category picks both the accessor name in the emitted code and which member of
            // _styleDescriptor is passed; these two must stay paired, e.g. Font goes with
            // _styleDescriptor.Font.
            switch (_styleDescriptor.Category)
            {
                case HtmlStyleCategory.Box:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        // The arguments after the project language become the generated call's
                        // arguments, in this order: the category selection, the expected value,
                        // the style type and the compare type.
                        InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "AssertStyle().Box", GetProjectLanguage(), _styleDescriptor.Box, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        // The wait form also passes Timeout and CheckInterval and calls
                        // AssertStyle(false) instead of AssertStyle(); the trailing arguments are
                        // the same as in the verification form.
                        InvokeWaitMethod("target", ElementDescriptors["target"].HtmlControlType, Timeout, CheckInterval, "AssertStyle(false).Box", GetProjectLanguage(), _styleDescriptor.Box, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    break;
                // This case and the ones below repeat the Box pattern; only the accessor text and
                // the matching descriptor member change.
                case HtmlStyleCategory.ColorAndBackground:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "AssertStyle().ColorAndBackground", GetProjectLanguage(), _styleDescriptor.ColorAndBackground, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        InvokeWaitMethod("target", ElementDescriptors["target"].HtmlControlType, Timeout, CheckInterval, "AssertStyle(false).ColorAndBackground", GetProjectLanguage(), _styleDescriptor.ColorAndBackground, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    break;
                case HtmlStyleCategory.Display:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "AssertStyle().Display", GetProjectLanguage(), _styleDescriptor.Display, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        InvokeWaitMethod("target", ElementDescriptors["target"].HtmlControlType, Timeout, CheckInterval, "AssertStyle(false).Display", GetProjectLanguage(), _styleDescriptor.Display, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    break;
                case HtmlStyleCategory.Font:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "AssertStyle().Font", GetProjectLanguage(), _styleDescriptor.Font, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        InvokeWaitMethod("target", ElementDescriptors["target"].HtmlControlType, Timeout, CheckInterval, "AssertStyle(false).Font", GetProjectLanguage(), _styleDescriptor.Font, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    break;
                case HtmlStyleCategory.List:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "AssertStyle().List", GetProjectLanguage(), _styleDescriptor.List, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        InvokeWaitMethod("target", ElementDescriptors["target"].HtmlControlType, Timeout, CheckInterval, "AssertStyle(false).List", GetProjectLanguage(), _styleDescriptor.List, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    break;
                case HtmlStyleCategory.Text:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "AssertStyle().Text", GetProjectLanguage(), _styleDescriptor.Text, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        InvokeWaitMethod("target", ElementDescriptors["target"].HtmlControlType, Timeout, CheckInterval, "AssertStyle(false).Text", GetProjectLanguage(), _styleDescriptor.Text, _value, _styleDescriptor.StyleType, _compareType);
                    }
                    break;

            }
        }
        #endregion Methods

        #region Properties (5)

        /// <summary>
        /// Gets the primary target key.
        /// </summary>
        public override string PrimaryTargetKey
        {
            // "target" is the key both constructors and every ElementDescriptors and Targets
            // lookup in this class use, so the three must stay the same.
            get { return "target"; }
        }

        /// <summary>
        /// Gets the friendly description.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps name the data-bind variable instead of a comparison, e.g.
                // "<prefix> '<style>' style on 'Button1' into DataBindVariable $(color)".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return
                        string.Format("{0} '{1}' style on '{2}' into DataBindVariable $({3})", GetDescriptionPrefix(),
                                      _styleDescriptor.ToString(),
                                      ElementDescriptors["target"].FindExpressionInfo.FriendlyName, DataBindVariableName);
                }

                // Otherwise the text shows the compare mode and the expected value, e.g. with
                // Exact and "red": "<prefix> '<style>' style 'Exact' 'red' on 'Button1'".
                return
                    string.Format("{0} '{1}' style '{2}' '{3}' on '{4}'", GetDescriptionPrefix(),
                                  _styleDescriptor.ToString(),
                                  _compareType.ToString(), _value,
                                  ElementDescriptors["target"].FindExpressionInfo.FriendlyName);
            }
        }

        /// <summary>
        /// Unlike the wrapper properties below, this setter raises OnPropertyChanged, and it does
        /// so on every assignment, even when the value is unchanged.
        /// </summary>
        [DataMember(Name = "CompareType")]
        [Description("The string compare type.")]
        [Category("Verification")]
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

        /// <summary>
        /// Replacing this object changes what every Style* wrapper property reads and writes,
        /// because they all forward to it.
        /// </summary>
        [DataMember(Name = "StyleDescriptor")]
        [Description("The style descriptor.")]
        [Category("Verification")]
        public HtmlStyleDescriptor StyleDescriptor
        {
            get { return _styleDescriptor; }
            set
            {
                _styleDescriptor = value;
                OnPropertyChanged("StyleDescriptor");
            }
        }

        /// <summary>
        /// The value to verify.
        /// </summary>
        [DataMember(Name = "Value")]
        [Description("The value to verify.")]
        [DataDriven]
        [Category("Verification")]
        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true )]
        public string Value
        {
            // Marked DataDriven, so the expected text can come from a data source; Verify compares
            // the extracted style against it.
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// The wrappers below forward to _styleDescriptor without raising change notifications;
        /// their property names are the keys used in context.Params and in the preview value pairs.
        /// </summary>
        [Browsable(false)]
        [SentenceParam("type?")]
        public HtmlStyleType StyleSelectionType
        {
            get { return _styleDescriptor.StyleType; }
            set { _styleDescriptor.StyleType = value; }
        }

        [Browsable(false)]
        [SentenceParam("category?")]
        public HtmlStyleCategory StyleCategory
        {
            // OnParameterChanged builds "Style" + the category's ToString(), so each category
            // member must have a wrapper named after it, e.g. Box maps to StyleBox.
            get { return _styleDescriptor.Category; }
            set { _styleDescriptor.Category = value; }
        }

        /// <summary>
        /// This and the other category selections start hidden; OnParameterChanged makes the one
        /// for the chosen category visible.
        /// </summary>
        [Browsable(false)]
        [SentenceParam("font?", IsVisible = false)]
        public HtmlStyleFont StyleFont
        {
            get { return _styleDescriptor.Font; }
            set { _styleDescriptor.Font = value; }
        }

        [Browsable(false)]
        [SentenceParam("color/background?", IsVisible = false)]
        public HtmlStyleColorAndBackground StyleColorAndBackground
        {
            get { return _styleDescriptor.ColorAndBackground; }
            set { _styleDescriptor.ColorAndBackground = value; }
        }

        [Browsable(false)]
        [SentenceParam("text?", IsVisible = false)]
        public HtmlStyleText StyleText
        {
            get { return _styleDescriptor.Text; }
            set { _styleDescriptor.Text = value; }
        }

        [Browsable(false)]
        [SentenceParam("display?", IsVisible = false)]
        public HtmlStyleDisplay StyleDisplay
        {
            get { return _styleDescriptor.Display; }
            set { _styleDescriptor.Display = value; }
        }

        [Browsable(false)]
        [SentenceParam("box?", IsVisible = false)]
        public HtmlStyleBox StyleBox
        {
            get { return _styleDescriptor.Box; }
            set { _styleDescriptor.Box = value; }
        }

        [Browsable(false)]
        [SentenceParam("list?", IsVisible = false)]
        public HtmlStyleList StyleList
        {
            get { return _styleDescriptor.List; }
            set { _styleDescriptor.List = value; }
        }

        #endregion Properties

        #region Methods (8)

        // Public Methods (4) 

        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            // Result obtained from object's ToString()
            var value = string.Empty;

            // Wraps the recorded target element as an HtmlControl so AssertStyle can read its
            // style.
            HtmlControl control = ((Element)Targets["target"]).As<HtmlControl>();
            bool isColor = false;

            // If the category matches no case, the store receives an empty string and isColor
            // false.
            switch (_styleDescriptor.Category)
            {
                case HtmlStyleCategory.Box:
                    // GetStyleValue returns the style as text and reports through isColor whether
                    // the style is a colour; the selection passed must be the one for the current
                    // category.
                    value = AssertStyle.GetStyleValue(control, _styleDescriptor.Box, _styleDescriptor.StyleType, out isColor);
                    break;
                case HtmlStyleCategory.ColorAndBackground:
                    value = AssertStyle.GetStyleValue(control, _styleDescriptor.ColorAndBackground, _styleDescriptor.StyleType, out isColor);
                    break;
                case HtmlStyleCategory.Display:
                    value = AssertStyle.GetStyleValue(control, _styleDescriptor.Display, _styleDescriptor.StyleType, out isColor);
                    break;
                case HtmlStyleCategory.Font:
                    value = AssertStyle.GetStyleValue(control, _styleDescriptor.Font, _styleDescriptor.StyleType, out isColor);
                    break;
                case HtmlStyleCategory.List:
                    value = AssertStyle.GetStyleValue(control, _styleDescriptor.List, _styleDescriptor.StyleType, out isColor);
                    break;
                case HtmlStyleCategory.Text:
                    value = AssertStyle.GetStyleValue(control, _styleDescriptor.Text, _styleDescriptor.StyleType, out isColor);
                    break;
            }

            // Verify reads these two keys back, so ExtractData must fill the store before Verify
            // is called.
            dataStore.Add("Value", value);
            dataStore.Add("IsColor", isColor);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Starts from the stored expected text; it is only replaced when both the extracted
            // style and the expected text are colours.
            string expected = _value;

            // check if we need to convert
            if (dataStore.GetValue<bool>("IsColor"))
            {
                // An HtmlStyle with an empty name is built just to test whether the expected text
                // parses as a colour.
                HtmlStyle style = new HtmlStyle("", _value);

                if (style.IsColor())
                {
                    // Rewrites the expected colour into the same HTML colour form used for
                    // comparison, so two equal colours written in different notations can match.
                    expected = HtmlStyle.ToHtmlColor(style.ToColor());
                }
            }

            // The extracted value is passed as the first argument and the expected value as the
            // second; the failure message names the compare mode used.
            return new VerificationResult(
                CompareUtils.StringCompare(dataStore.GetValue<string>("Value"),
                    expected, _compareType),
                string.Format("Style verification failed. (CompareType:'{0}')",
                    _compareType));
        }

        /// <summary>
        /// Required by IExtendedParamEditorInfo; nothing is added to the value store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Handles a change to any sentence parameter; a category change also re-runs this method
        /// once for the newly shown parameter.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // when the type changes update the other styles to be not visiable.
            if (param.Property.Name == "StyleCategory")
            {
                // All six category selections are hidden before one is shown again, so at most one
                // stays visible after a category change.
                context.Params["StyleFont"].IsVisible = false;
                context.Params["StyleColorAndBackground"].IsVisible = false;
                context.Params["StyleText"].IsVisible = false;
                context.Params["StyleDisplay"].IsVisible = false;
                context.Params["StyleBox"].IsVisible = false;
                context.Params["StyleList"].IsVisible = false;

                // E.g. choosing Font gives "StyleFont"; that parameter is shown, and the nested
                // call passes the second check below, so Value is refreshed. The nested call
                // cannot recurse again because its name is not "StyleCategory".
                string param2 = "Style" + param.Value.ToString();
                context.Params[param2].IsVisible = true;
                OnParameterChanged(context.Params[param2], context);
            }

            // Value is filled only from a live element and only for a visible category selection;
            // type and category changes do not refill Value directly.
            if (context.HasLiveDescriptor && param.IsVisible && param.Property.Name.StartsWith("Style") && param.Property.Name != "StyleSelectionType" && param.Property.Name != "StyleCategory")
            {
                // Fills Value with what the element currently has for the chosen style, so the
                // default expectation matches the page.
                SetCurrentValue(param.Value, context);
            }
        }

        /// <summary>
        /// Required by ISentenceListPreview; loading a sentence needs no setup here.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            
        }

        private void SetCurrentValue(object newStyle, Sentence context)
        {
            // A null selection leaves the Value parameter unchanged.
            if (newStyle != null)
            {
                // Uses the current StyleSelectionType, so switching between computed and inline
                // styles changes which reading is offered.
                string value = GetStyleValue(newStyle, this.StyleSelectionType);
                context.Params["Value"].Value = value;
            }
        }

        private string GetStyleValue(object style, HtmlStyleType type)
        {
            bool isColor;
            // Reads from the primary target; the colour flag is not needed here and is dropped.
            return AssertStyle.GetStyleValue(this.PrimaryHtmlTarget.As<HtmlControl>(), style, type, out isColor);
        }

        /// <summary>
        /// Return all possible values for the target on a per enum basis. When we get a value for enum we update the params
        /// Value, Category, and Style. Then when executing the step we call Extract data, pass it in into Verify the dataStore
        /// to verify that it's what we expect it to be.
        /// </summary>
        /// <param name="valuesCollection"></param>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            // Twelve calls cover every category for the computed style type, then every category
            // for the inline type; each preview entry is a full parameter set for one style.
            HtmlControl control = this.PrimaryHtmlTarget.As<HtmlControl>();
            BuildValuesForEnum(control, HtmlStyleType.Computed, HtmlStyleCategory.Box, "StyleBox", Enum.GetValues(typeof(HtmlStyleBox)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Computed, HtmlStyleCategory.ColorAndBackground, "StyleColorAndBackground", Enum.GetValues(typeof(HtmlStyleColorAndBackground)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Computed, HtmlStyleCategory.Display, "StyleDisplay", Enum.GetValues(typeof(HtmlStyleDisplay)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Computed, HtmlStyleCategory.Font, "StyleFont", Enum.GetValues(typeof(HtmlStyleFont)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Computed, HtmlStyleCategory.List, "StyleList", Enum.GetValues(typeof(HtmlStyleList)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Computed, HtmlStyleCategory.Text, "StyleText", Enum.GetValues(typeof(HtmlStyleText)), valuesCollection);

            BuildValuesForEnum(control, HtmlStyleType.Inline, HtmlStyleCategory.Box, "StyleBox", Enum.GetValues(typeof(HtmlStyleBox)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Inline, HtmlStyleCategory.ColorAndBackground, "StyleColorAndBackground", Enum.GetValues(typeof(HtmlStyleColorAndBackground)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Inline, HtmlStyleCategory.Display, "StyleDisplay", Enum.GetValues(typeof(HtmlStyleDisplay)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Inline, HtmlStyleCategory.Font, "StyleFont", Enum.GetValues(typeof(HtmlStyleFont)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Inline, HtmlStyleCategory.List, "StyleList", Enum.GetValues(typeof(HtmlStyleList)), valuesCollection);
            BuildValuesForEnum(control, HtmlStyleType.Inline, HtmlStyleCategory.Text, "StyleText", Enum.GetValues(typeof(HtmlStyleText)), valuesCollection);
        }

        private void BuildValuesForEnum(HtmlControl c, HtmlStyleType type, HtmlStyleCategory category, string propertName, Array enumValues, DescriptorValueStoreCollection collection)
        {
            // Walks every member of the category's enum, so new enum members show up in the
            // preview without further changes.
            foreach (var item in enumValues)
            {
                // some style types have a default of NotSet we do not want to allow this as an option.
                if (item.ToString() == "NotSet") continue;

                // Reads the element's current value for this style member and style type.
                var propertyValue = GetStyleValue(item, type);

                // Styles with no value on the element are left out, so the preview only offers
                // choices that have something to compare.
                if (!string.IsNullOrEmpty(propertyValue))
                {
                    // Each entry uses Exact matching with the current value, e.g. type Computed,
                    // category Font, StyleFont set to the member, Value "12px", so choosing that
                    // preview passes against the unchanged page.
                    collection.AddPairs(
                        "StyleSelectionType", type,
                        "StyleCategory", category,
                        propertName, item,
                        "CompareType", StringCompareType.Exact, 
                        "Value", propertyValue);
                }
            }
        }

        #endregion Methods
    }
}
