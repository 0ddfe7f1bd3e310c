/*
 * Base for verification and wait step descriptors whose outcome is a plain yes or no, where
 * IsOrIsNot decides whether a match or a mismatch passes. Every ToCode helper except
 * ToCodeStaticParseAndCompare first runs base.ToCode and then, depending on StepType, emits either
 * an Assert call with FailureMessage or a wait call built from ControlName, Timeout and
 * CheckInterval. The GenerateVerificationResult overloads do the same check while the test runs.
 * They build the failure text from FailureMessage followed by the expected and actual values.
 * Extraction is switched off.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.Common.Enums;

namespace Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors
{
    /// <summary>
    /// This is the base class from which verification actions that verify Is / IsNot verification type should derive.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class IsOrIsNotVerificationDescriptor : TranslatorVerificationDescriptorBase
    {
        #region Private Fields

        /// <summary>
        /// Starts as Is, the first enum member, so a new descriptor passes on a match unless this
        /// is changed.
        /// </summary>
        private SimpleBooleanLogic isOrIsNot;

        #endregion Private Fields

        #region Constructors

        protected IsOrIsNotVerificationDescriptor()
            : base()
        {
        }

        protected IsOrIsNotVerificationDescriptor(Element element)
            : base(element)
        {
        }

        #endregion Consturctors

        #region Public Properties

        /// <summary>
        /// Is/IsNot steps only verify, which matches QuickTaskConstants giving them just the
        /// Verification role.
        /// </summary>
        public override bool SupportsExtraction
        {
            get { return false; }
        }

        /// <summary>
        /// Determines whether the value 'is' or 'is not' type of verification.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "IsOrIsNot")]
        [Description("Determines whether the value 'is' or 'is not' type of verification.")]
        [SentenceParam("is/isNot?")]
        public SimpleBooleanLogic IsOrIsNot
        {
            get { return isOrIsNot; }
            set { isOrIsNot = value; OnPropertyChanged("IsOrIsNot"); }
        }

        #endregion Public Properties

        #region Code Generation

        /// <summary>
        /// The two-argument form means a boolean property check, so it goes straight to ToCodeBool.
        /// </summary>
        protected void ToCode(Type controlType, string propertyName)
        {
            this.ToCodeBool(controlType, propertyName);
        }

        protected void ToCode(Type controlType, string propertyName, Type valueType, object value)
        {
            base.ToCode();
            // Is maps to IdentityEquality and IsNot to IdentityInequality, and only the
            // verification branch below uses this operator.
            var compareOpType = IsOrIsNot == SimpleBooleanLogic.Is
                              ? CodeBinaryOperatorType.IdentityEquality
                              : CodeBinaryOperatorType.IdentityInequality;
            CodeExpression assertConditionExpr = null;

            // Only the Verification and Wait step types emit code here; any other StepType leaves
            // the method after base.ToCode.
            if (StepType == AutomationDescriptorType.Verification)
            {
                // The first argument is false for assert code and true for the wait's lambda body;
                // the wait uses equality because the lambda applies the Is/IsNot sense itself.
                assertConditionExpr = GenCodeBinaryOperatorExpression(false, propertyName, valueType, value, compareOpType);
                InvokeMethod("Assert", "IsTrue", assertConditionExpr, FailureMessage);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                assertConditionExpr = GenCodeBinaryOperatorExpression(true, propertyName, valueType, value, CodeBinaryOperatorType.IdentityEquality);
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, assertConditionExpr);
            }
        }

        protected void ToCode(Type controlType, string propertyName, object value)
        {
            this.ToCode(controlType, propertyName, null, value);
        }

        /// <summary>
        /// For a boolean property the Is/IsNot sense goes into the assert method name rather than
        /// into the expression: Is emits Assert.IsTrue on the property and IsNot emits
        /// Assert.IsFalse. The wait branch passes the bare property reference, built with true as
        /// the first argument.
        /// </summary>
        protected void ToCodeBool(Type controlType, string propertyName)
        {
            base.ToCode();
            CodeExpression assertConditionExpr = null;

            if (StepType == AutomationDescriptorType.Verification)
            {
                var verificationMethod = IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse";
                assertConditionExpr = GenCodePropertyReferenceExpression(false, propertyName);
                InvokeMethod("Assert", verificationMethod, assertConditionExpr, FailureMessage);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                assertConditionExpr = GenCodePropertyReferenceExpression(true, propertyName);
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, assertConditionExpr);
            }
        }

        /// <summary>
        /// Same Verification/Wait split as ToCodeBool, but the condition is a call to the boolean
        /// method methodName with args.
        /// </summary>
        protected void ToCodeBoolMethod(Type controlType, string methodName, CodeExpression[] args)
        {
            base.ToCode();
            CodeExpression assertConditionExpr = null;

            if (StepType == AutomationDescriptorType.Verification)
            {
                var verificationMethod = IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse";
                assertConditionExpr = GenCodeBoolMethodExpression(false, methodName, args);
                InvokeMethod("Assert", verificationMethod, assertConditionExpr, FailureMessage);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                assertConditionExpr = GenCodeBoolMethodExpression(true, methodName, args);
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, assertConditionExpr);
            }
        }

        /// <summary>
        /// Same split as the overload above, with propertyName also handed to
        /// GenCodeBoolMethodExpression.
        /// </summary>
        protected void ToCodeBoolMethod(Type controlType, string propertyName, string methodName, CodeExpression[] args)
        {
            base.ToCode();
            CodeExpression assertConditionExpr = null;

            if (StepType == AutomationDescriptorType.Verification)
            {
                var verificationMethod = IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse";
                assertConditionExpr = GenCodeBoolMethodExpression(false, propertyName, methodName, args);
                InvokeMethod("Assert", verificationMethod, assertConditionExpr, FailureMessage);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                assertConditionExpr = GenCodeBoolMethodExpression(true, propertyName, methodName, args);
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, assertConditionExpr);
            }
        }

        /// <summary>
        /// Emits, in order, a local named expectedValue of propertyType set from a call to
        /// parsingMethod on parsingClass, then an == test between expectedValue and the control's
        /// propertyName, then Assert.IsTrue for Is or Assert.IsFalse for IsNot. It skips
        /// base.ToCode and the StepType check and passes no failure message, so it writes an assert
        /// whatever the step type, and the local name is always expectedValue.
        /// </summary>
        protected void ToCodeStaticParseAndCompare(string parsingClass, string parsingMethod, object[] parsingArguments, string propertyName, Type propertyType)
        {
            CodeExpression parseCode = InvokeMethod(parsingClass, false, parsingMethod, parsingArguments);
            var varDeclaration = new CodeVariableDeclarationStatement(propertyType, "expectedValue", parseCode);
            TestMethod.Statements.Add(varDeclaration);
            var expectedValueReference = new CodeVariableReferenceExpression("expectedValue");
            var propValueReference = new CodePropertyReferenceExpression(CreateElementReference(ControlName), propertyName);
            var propCompareExpression = new CodeBinaryOperatorExpression(
                                            expectedValueReference,
                                            CodeBinaryOperatorType.IdentityEquality,
                                            propValueReference);

            var verificationMethod = IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse";
            InvokeMethod(typeof(Assert).Name, verificationMethod, propCompareExpression);
        }

        /// <summary>
        /// Strings are compared with ordinal == or !=, so case counts: "Abc" against "abc" fails
        /// for Is and passes for IsNot. The message is built whether or not the check passes and
        /// names the comparison, such as 'IsNot'.
        /// </summary>
        protected VerificationResult GenerateVerificationResult(string actualValue, string expectedValue)
        {
            bool passed = true;
            var failureMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue, IsOrIsNot, actualValue);

            if (IsOrIsNot == SimpleBooleanLogic.Is)
            {
                passed = actualValue == expectedValue;
            }
            else if (IsOrIsNot == SimpleBooleanLogic.IsNot)
            {
                passed = actualValue != expectedValue;
            }

            return new VerificationResult(passed, failureMessage);
        }

        /// <summary>
        /// IsOrIsNot is not consulted here and the message leaves out the comparison, so any
        /// Is/IsNot sense has to come in through expectedValue.
        /// </summary>
        protected VerificationResult GenerateVerificationResult(bool actualValue, bool expectedValue)
        {
            var failureMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expectedValue.ToString(), actualValue.ToString());

            return new VerificationResult(actualValue == expectedValue, failureMessage);
        }

        /// <summary>
        /// DateTime == compares ticks and ignores Kind, so a local value and a UTC value with equal
        /// ticks count as equal. An IsOrIsNot value outside the two enum members falls through to a
        /// passing result.
        /// </summary>
        protected VerificationResult GenerateVerificationResult(DateTime actualValue, DateTime expectedValue)
        {
            bool passed = true;
            var failureMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue.ToString(), IsOrIsNot, actualValue.ToString());

            if (IsOrIsNot == SimpleBooleanLogic.Is)
            {
                return new VerificationResult(actualValue == expectedValue, failureMessage);
            }
            else if (IsOrIsNot == SimpleBooleanLogic.IsNot)
            {
                return new VerificationResult(actualValue != expectedValue, failureMessage);
            }
            return new VerificationResult(passed, failureMessage);
        }

        /// <summary>
        /// Passes true for Is and false for IsNot to the three-argument GetLambdaExpression.
        /// </summary>
        protected override string GetLambdaExpression(CodeGenerationLanguage language, CodeExpression expression)
        {
            return this.GetLambdaExpression(language, expression, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion //Code Generation
    }
}
