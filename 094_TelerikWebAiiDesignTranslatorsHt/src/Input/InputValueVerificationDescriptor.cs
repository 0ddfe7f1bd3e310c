/*
 * Defines a test step that compares one of four string values of a RadInput, picked by ValueType,
 * with an expected string, using the inherited string comparison. The same mapping appears in
 * ExtractData, ToCode, OnParameterChanged and the private OnPropertyChanged overload: Value maps
 * to InputValue, and EditValue, DisplayValue and TextBoxValue map to the properties of the same
 * names. ExtractData stores the chosen property under "Value", and Verify compares it with the
 * BindData result for Value. Changing ValueType can refill Value from the live control by two
 * paths: through the sentence editor every time, or through the property setter only when Value is
 * empty.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// This custom descriptor provides value verification operations for a 
    /// RadInput control.
    /// </summary>
    [SentenceAttribute("Iput Value Types", "Input{ValueType}{CompareType}{Value}")]
    [Serializable()]
    [DataContract(Name = "InputValueVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class InputValueVerificationDescriptor : StringComparerVerificationDescriptor,
    IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected text for Verify; it may be overwritten from the control when
        /// ValueType changes.
        /// </summary>
        private string inputValue;
        /// <summary>
        /// Holds which RadInput property is compared; every mapping switch below reads it.
        /// </summary>
        private InputValueType valueType;

        public InputValueVerificationDescriptor(Element input, string value, InputValueType type)
            :base(input)
        {
            this.inputValue = value;
            this.valueType = type;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        public InputValueVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        #region Properties

        [DataMember(Name = "Value")]
        [Category("Behavior"), Description("The RadInput control value.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        public string Value
        {
            get
            {
                return this.inputValue;
            }
            set
            {
                this.inputValue = value;
                this.OnPropertyChanged("Value");
            }
        }

        [DataMember(Name = "ValueType")]
        [Category("Behavior"), Description("The type of the RadInput control value.")]
        [SentenceParam("type?")]
        public InputValueType ValueType
        {
            get
            {
                return this.valueType;
            }
            set
            {
                this.valueType = value;
                // The second argument is true only when Value is null or empty, so the private
                // overload refills Value from the control only then, and a typed expectation
                // survives a change of type.
                this.OnPropertyChanged("ValueType", string.IsNullOrEmpty(this.Value));
            }
        }
        #endregion

        protected override string Description
        {
            get
            {
                string type = string.Empty;
                // Value has no case here, so its label stays empty. For example, type Value with
                // expected 5 gives value 'op' '5'., while DisplayValue gives display value 'op'
                // '5'.
                switch (valueType)
                {
                    case InputValueType.EditValue:
                        type = "edit ";
                        break;
                    case InputValueType.DisplayValue:
                        type = "display ";
                        break;
                    case InputValueType.TextBoxValue:
                        type = "text box ";
                        break;
                }
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("{0}value", type);
                return string.Format("{0}value '{1}' '{2}'.", type, CompareType, Value);
            }
        }
        protected override string FailureMessage
        {
            get
            {
                string type = string.Empty;
                // Uses the same labels as Description, plus an explicit empty label for Value.
                // EditValue gives RadInput: input 'edit Value' verification failed, and Value
                // gives input 'Value'.
                switch (ValueType)
                {
                    case InputValueType.Value:
                        type = string.Empty;
                        break;
                    case InputValueType.EditValue:
                        type = "edit ";
                        break;
                    case InputValueType.DisplayValue:
                        type = "display ";
                        break;
                    case InputValueType.TextBoxValue:
                        type = "text box ";
                        break;
                }
                return string.Format("{0}: input '{1}Value' verification failed", "RadInput", type);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // There is one quick task for each of the four value types.
            return new IQuickTask[] { 
                new InputValueQuickTask(), 
                new EditValueQuickTask(), 
                new DisplayValueQuickTask(), 
                new TextBoxValueQuickTask() 
            };
        }
        #region Access methods

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadInput target = this.ControlElement.As<RadInput>();
            // Only the property picked by ValueType is read, and it is stored under "Value", the
            // key that Verify reads.
            switch (this.ValueType)
            {
                case InputValueType.Value:
                    dataStore.Add("Value", target.InputValue);
                    break;
                case InputValueType.EditValue:
                    dataStore.Add("Value", target.EditValue);
                    break;
                case InputValueType.DisplayValue:
                    dataStore.Add("Value", target.DisplayValue);
                    break;
                case InputValueType.TextBoxValue:
                    dataStore.Add("Value", target.TextBoxValue);
                    break;
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected side comes from BindData for Value; the actual side is the string that
            // ExtractData stored.
            string targetValue = BindData<string>("Value");
            string actualValue = dataStore.GetValue<string>("Value");

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            string valueType = string.Empty;
            // Maps ValueType to the RadInput property name used in generated code. Value maps to
            // InputValue rather than to its own name, so the enum name cannot be passed through
            // directly.
            switch (this.ValueType)
            {
                case InputValueType.Value:
                    valueType = "InputValue";
                    break;
                case InputValueType.EditValue:
                    valueType = "EditValue";
                    break;
                case InputValueType.DisplayValue:
                    valueType = "DisplayValue";
                    break;
                case InputValueType.TextBoxValue:
                    valueType = "TextBoxValue";
                    break;
            }
            this.ToCode(typeof(RadInput), valueType, "Value");
        }

        #region Extended Editor Info
        
        /// <summary>
        /// No extra editor suggestions are supplied for this step.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        { }
        #endregion

        public void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Acts only on edits of ValueType while a live control is attached. Unlike the setter
            // path, which keeps a non-empty Value, this path overwrites Value with the newly
            // chosen property's current content.
            if (context.HasLiveDescriptor == true && param.Property.Name == "ValueType")
            {
                RadInput target = this.ControlElement.As<RadInput>();
                switch ((InputValueType) param.Value)
                {
                    case InputValueType.Value:
                        context.Params["Value"].Value = target.InputValue;
                        break;
                    case InputValueType.EditValue:
                        context.Params["Value"].Value = target.EditValue;
                        break;
                    case InputValueType.DisplayValue:
                        context.Params["Value"].Value = target.DisplayValue;
                        break;
                    case InputValueType.TextBoxValue:
                        context.Params["Value"].Value = target.TextBoxValue;
                        break;
                }
            }
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Restores the stored ValueType into the sentence on every load.
            context.Params["ValueType"].Value = this.ValueType;
            // Each time the sentence loads, the compare type shows the operator that was stored.
            context.Params["CompareType"].Value = this.CompareType;
        }

        /// <summary>
        /// Raises the base notification first; then, for a ValueType change with elementChange
        /// true, copies the newly selected property from the control into Value.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool elementChange)
        {
            base.OnPropertyChanged(propertyName);

            if ("ValueType".Equals(propertyName))
            {
                if (elementChange == true)
                {
                    // With no attached control, such as a descriptor built by the parameterless
                    // constructor, there is nothing to read, so Value keeps its current content.
                    if (this.ControlElement == null)
                    { return; }
                    RadInput target = this.ControlElement.As<RadInput>();
                    string value = string.Empty;
                    switch (this.ValueType)
                    {
                        case InputValueType.Value:
                            value = target.InputValue;
                            break;
                        case InputValueType.EditValue:
                            value = target.EditValue;
                            break;
                        case InputValueType.DisplayValue:
                            value = target.DisplayValue;
                            break;
                        case InputValueType.TextBoxValue:
                            value = target.TextBoxValue;
                            break;
                    }
                    // Assigning through the property raises the Value notification. That setter
                    // makes a one-argument call, which resolves to the base method, so it does not
                    // re-enter this overload.
                    this.Value = value;
                }
            }
        }
        #endregion
    }
}
