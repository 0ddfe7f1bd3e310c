/*
 * Describes a serializable check that an input control's value is, or is not, a given string.
 * ValueType picks which of four readings is compared: the plain input value, the edit value, the
 * display value or the text box value. The same ValueType switch appears in Description, Verify,
 * ToCode and OnPropertyChanged, where it picks a label, a live reading, a property name and a
 * refill value. Adding a value type therefore means changing all four. When ValueType changes
 * while Value is empty, Value is filled from the live control.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadInput
{
    [Serializable()]
    [DataContract(Name = "InputValueVerificationDescriptor")]
    [RuleEditor("Input Value Types", typeof(InputValueVerificationRuleEditor))]
    public class InputValueVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        private string inputValue;

        private InputValueType valueType;

        #endregion

        #region Constructors

        public InputValueVerificationDescriptor(Element input, string value, InputValueType type)
            :
            base(input)
        {
            inputValue = value;

            valueType = type;

            // Maps ControlName to the input control type that Verify and OnPropertyChanged wrap
            // the element as.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
        }

        /// <summary>
        /// Unlike most parameterless constructors in these descriptors, this one still registers
        /// the input control type.
        /// </summary>
        public InputValueVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
        }
        #endregion

        #region Properties
        [DataMember(Name="Value")]
        [Category("Behavior")]
        [Description("The RadInput control value.")]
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

        /// <summary>
        /// Carries no DataDriven attribute, unlike Value.
        /// </summary>
        [DataMember(Name="ValueType")]
        [Category("Behavior")]
        [Description("The type of the RadInput control value.")]
        public InputValueType ValueType
        {
            get
            {
                return this.valueType;
            }

            set
            {
                this.valueType = value;

                // Passes true only when Value is null or empty. Picking a type then fills a blank
                // expected value from the page but never overwrites one already set.
                this.OnPropertyChanged("ValueType", string.IsNullOrEmpty(this.Value));
            }
        }

        protected override string Description
        {
            get
            {
                string result;

                string valueDescription = string.Empty;

                string valuePrefix = string.Empty;

                // InputValueType.Value has no case here, so its prefix stays empty. Example:
                // EditValue with Is and "12" gives "edit value is '12'."; Value gives "value is
                // '12'.".
                switch (this.valueType)
                {
                    case InputValueType.EditValue:
                        {
                            valuePrefix = "edit ";

                            break;
                        }

                    case InputValueType.DisplayValue:
                        {
                            valuePrefix = "display ";

                            break;
                        }

                    case InputValueType.TextBoxValue:
                        {
                            valuePrefix = "text box ";

                            break;
                        }
                }

                result = string.Format("{0}value {1} '{2}'.",
                                        valuePrefix,
                                        this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                        this.Value);

                return result;
            }
        }

        #endregion

        #region Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new InputValueQuickTask(), 
                new EditValueQuickTask(), 
                new DisplayValueQuickTask(),
                new TextBoxValueQuickTask()
            };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadInputHtmlControl radInput = this.ControlElement.As<RadInputHtmlControl>();

            // Starts empty, so a value type that matches no case is compared against an empty
            // string.
            string currentValue = string.Empty;

            string valuePrefix = string.Empty;

            switch (this.ValueType)
            {
                case InputValueType.Value:
                    {
                        currentValue = radInput.InputValue;

                        break;
                    }

                case InputValueType.EditValue:
                    {
                        currentValue = radInput.EditValue;

                        valuePrefix = "edit ";

                        break;
                    }

                case InputValueType.DisplayValue:
                    {
                        currentValue = radInput.DisplayValue;

                        valuePrefix = "display ";

                        break;
                    }

                case InputValueType.TextBoxValue:
                    {
                        currentValue = radInput.TextBoxValue;

                        valuePrefix = "text box ";

                        break;
                    }
            }

            // Compares the whole strings, and IsNot reverses the test. Example: expected "12"
            // against live "12.00" fails under Is.
            bool failed = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.Value != currentValue : this.Value == currentValue;

            if (failed)
            {
                // Example: DisplayValue gives "RadInput: input 'display Value' verification
                // failed", and Value gives "input 'Value'".
                string message = string.Format("RadInput: input '{0}Value' verification failed", valuePrefix);

                string expectedvalue = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.Value : "not " + Value;

                throw new VerificationException(targetBrowser,
                                                this,
                                                message,
                                                expectedvalue,
                                                currentValue.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Names the control property for the generated code. It must match what Verify reads
            // for the same type: Value maps to InputValue and each other type maps to the property
            // of the same name.
            string valueProperty = string.Empty;

            string valuePrefix = string.Empty;

            switch (this.ValueType)
            {
                case InputValueType.Value:
                    {
                        valueProperty = "InputValue";

                        break;
                    }

                case InputValueType.EditValue:
                    {
                        valueProperty = "EditValue";

                        valuePrefix = "edit ";

                        break;
                    }

                case InputValueType.DisplayValue:
                    {
                        valueProperty = "DisplayValue";

                        valuePrefix = "display ";

                        break;
                    }

                case InputValueType.TextBoxValue:
                    {
                        valueProperty = "TextBoxValue";

                        valuePrefix = "text box ";

                        break;
                    }
            }

            // Built the same way as the message in Verify, so generated checks and designer runs
            // report the same text.
            string errorMessage = string.Format("RadInput: input '{0}Value' verification failed", valuePrefix);

            this.ToCode(errorMessage, typeof(RadInputHtmlControl),
                            valueProperty,
                            this.Value,
                            this.IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// The ValueType setter calls this, with elementChange true only when Value is empty.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool elementChange)
        {
            base.OnPropertyChanged(propertyName);

            if ("ValueType".Equals(propertyName))
            {
                if (elementChange)
                {
                    // Reads from the live element, so ControlElement must already point at the
                    // input, as it does after the element-taking constructor.
                    RadInputHtmlControl radInput = this.ControlElement.As<RadInputHtmlControl>();

                    string valueProperty = string.Empty;

                    switch (this.ValueType)
                    {
                        case InputValueType.Value:
                            {
                                valueProperty = radInput.InputValue;

                                break;
                            }

                        case InputValueType.EditValue:
                            {
                                valueProperty = radInput.EditValue;

                                break;
                            }

                        case InputValueType.DisplayValue:
                            {
                                valueProperty = radInput.DisplayValue;

                                break;
                            }

                        case InputValueType.TextBoxValue:
                            {
                                valueProperty = radInput.TextBoxValue;

                                break;
                            }
                    }

                    // Goes through the Value setter, which raises its own notification through the
                    // one-argument base method and does not call back here.
                    this.Value = valueProperty;
                }
            }
        }

        #endregion
    }
}
