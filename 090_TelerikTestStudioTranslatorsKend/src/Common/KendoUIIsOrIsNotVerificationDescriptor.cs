/*
 * Abstract base for Kendo UI verifications whose outcome is an "is" or "is not" choice stored in
 * IsOrIsNot. Each ToCode helper first emits the description comment through the base ToCode, then
 * branches on StepType. Verification emits an Assert call on the element reference. Wait emits a
 * wait call whose expression refers to the variable c. Any other step type gets only the comment.
 * The GenerateVerificationResult overloads perform the run-time comparison that subclasses call
 * from Verify on values stored by ExtractData.
 */
namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;

    [Serializable]
    [DataContract(Name = "KendoUIIsOrIsNotVerificationDescriptor")]
    public abstract class KendoUIIsOrIsNotVerificationDescriptor : KendoUIVerificationDescriptor
    {
        private SimpleBooleanLogic isOrIsNot;

        protected KendoUIIsOrIsNotVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected KendoUIIsOrIsNotVerificationDescriptor(Element element)
            : base(element)
        {
        }

        protected KendoUIIsOrIsNotVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected KendoUIIsOrIsNotVerificationDescriptor()
        {
        }

        public override bool SupportsExtraction
        {
            get
            {
                return false;
            }
        }

        [DataMember(Name = "IsOrIsNot")]
        [SentenceParam("is/isNot?")]
        [Category("Behavior")]
        [Description("Determines whether the value 'is' or 'is not' type of verification.")]
        public SimpleBooleanLogic IsOrIsNot
        {
            get
            { 
                return this.isOrIsNot; 
            }
            set
            { 
                this.isOrIsNot = value;
                this.OnPropertyChanged("IsOrIsNot");
            }
        }

        /// <summary>
        /// The two-argument form treats the property as a boolean. Is asserts that it is true and
        /// IsNot asserts that it is false; no value is compared.
        /// </summary>
        protected void ToCode(System.Type controlType, String propertyName)
        {
            this.ToCodeBool(controlType, propertyName);
        }

        protected void ToCode(System.Type controlType, String propertyName, System.Type valueType, object value)
        {
            base.ToCode();

            // Is becomes an identity-equality operator and IsNot an identity-inequality operator
            // in the generated comparison.
            CodeBinaryOperatorType operatorType = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? CodeBinaryOperatorType.IdentityEquality : CodeBinaryOperatorType.IdentityInequality;

            CodeExpression validateExpression = null;
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                validateExpression = this.GenCodeBinaryOperatorExpression(false, propertyName, valueType, value, operatorType);
                // The generated line is Assert.IsTrue(comparison, FailureMessage). The is / is-not
                // choice already lives in the operator.
                this.InvokeMethod("Assert", "IsTrue", new object[] { validateExpression, this.FailureMessage });
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                // For waits, the comparison is built against c and handed to the wait method
                // together with Timeout and CheckInterval.
                validateExpression = this.GenCodeBinaryOperatorExpression(true, propertyName, valueType, value, operatorType);
                this.InvokeWaitMethod(this.ControlName, controlType, Timeout, CheckInterval, validateExpression);
            }
        }

        protected void ToCode(System.Type controlType, String propertyName, Object value)
        {
            // A null value type makes GenCodeBinaryOperatorExpression write an unbound value as a
            // literal snippet instead of a type field reference.
            ToCode(controlType, propertyName, null, value);
        }

        protected void ToCodeBool(System.Type controlType, String propertyName)
        {
            base.ToCode();

            CodeExpression validateExpression = null;
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                // For booleans, IsNot swaps the assert method instead of negating the expression.
                string assertMethodName = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "IsTrue" : "IsFalse";
                validateExpression = this.GenCodePropertyReferenceExpression(false, propertyName);
                this.InvokeMethod("Assert", assertMethodName, new object[] { validateExpression, this.FailureMessage });
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                validateExpression = this.GenCodePropertyReferenceExpression(true, propertyName);
                this.InvokeWaitMethod(this.ControlName, controlType, Timeout, CheckInterval, validateExpression);
            }
        }

        /// <summary>
        /// Calls a boolean method directly on the control, producing control.Method(args).
        /// </summary>
        protected void ToCodeBoolMethod(System.Type controlType, String methodName, CodeExpression[] args)
        {
            base.ToCode();

            CodeExpression validateExpression = null;
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                string assertMethodName = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "IsTrue" : "IsFalse";
                validateExpression = this.GenCodeBoolMethodExpression(false, methodName, args);
                this.InvokeMethod("Assert", assertMethodName, new object[] { validateExpression, this.FailureMessage });
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                validateExpression = this.GenCodeBoolMethodExpression(true, methodName, args);
                this.InvokeWaitMethod(this.ControlName, controlType, Timeout, CheckInterval, validateExpression);
            }
        }

        /// <summary>
        /// Calls the method on a property of the control, producing control.Property.Method(args).
        /// </summary>
        protected void ToCodeBoolMethod(System.Type controlType, String propertyName, String methodName, CodeExpression[] args)
        {
            base.ToCode();

            CodeExpression validateExpression = null;
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                string assertMethodName = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "IsTrue" : "IsFalse";
                validateExpression = this.GenCodeBoolMethodExpression(false, propertyName, methodName, args);
                this.InvokeMethod("Assert", assertMethodName, new object[] { validateExpression, this.FailureMessage });
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                validateExpression = this.GenCodeBoolMethodExpression(true, propertyName, methodName, args);
                this.InvokeWaitMethod(this.ControlName, controlType, Timeout, CheckInterval, validateExpression);
            }
        }

        protected VerificationResult GenerateVerificationResult(string actualValue, string expectedValue)
        {
            // The message is built even when the check passes. For example, expected "a", IsNot
            // and actual "a" give result false and the text "...Expected: 'a', Comparison:
            // 'IsNot', Actual: 'a'.".
            string failureMessage = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue, IsOrIsNot, actualValue);
            // String == is ordinal and case-sensitive, and two nulls count as equal.
            bool result = (IsOrIsNot == SimpleBooleanLogic.Is) ? actualValue == expectedValue : actualValue != expectedValue;

            return new VerificationResult(result, failureMessage);
        }

        /// <summary>
        /// Ignores IsOrIsNot: passes only when the two booleans are equal.
        /// </summary>
        protected VerificationResult GenerateVerificationResult(bool actualValue, bool expectedValue)
        {
            string failureMessage = string.Format(FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expectedValue.ToString(), actualValue.ToString());
            bool result = actualValue == expectedValue;

            return new VerificationResult(result, failureMessage);
        }

        protected VerificationResult GenerateVerificationResult(DateTime actualValue, DateTime expectedValue)
        {
            string failureMessage = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue.ToString(), IsOrIsNot, actualValue.ToString());
            // Compares ticks. IsNot passes for any difference, even one tick.
            bool result = (IsOrIsNot == SimpleBooleanLogic.Is) ? actualValue == expectedValue : actualValue != expectedValue;

            return new VerificationResult(result, failureMessage);
        }
    }
}
