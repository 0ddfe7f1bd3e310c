/*
 * Provides the shared base for verification, wait and extraction descriptors that check one
 * control, stored in Targets under the key ControlName. It builds the step's friendly text by step
 * type and writes CodeDom statements into TestMethod: ToCode adds only a comment, while
 * ToCodeProperty and the InvokeWaitMethod overrides add an Assert.IsTrue call or a Wait.For call.
 * The Gen helpers build expressions on one of two roots. For verification the root is a reference
 * to the element named by ControlName; for wait steps it is the variable "c" used inside the
 * Wait.For lambda.
 */
namespace Telerik.TestStudio.Translators.Common.Descriptors
{
    using System;
    using System.CodeDom;
    using System.Globalization;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.CodeGeneration;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.ObjectModel;

    using ArtOfTest.Common.Design.ProjectModel;
    
    /// <summary>
    /// Represents a base class that encapsulates common functionality and 
    /// codegeneration of verification descriptor operations
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class TranslatorVerificationDescriptorBase : HtmlVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Gets the name of the control.
        /// </summary>
        protected abstract string ControlName { get; }

        /// <summary>
        /// Gets the description of the descriptor.
        /// </summary>
        protected abstract string Description { get; }

        /// <summary>
        /// Gets the description of the failed verification.
        /// </summary>
        protected abstract string FailureMessage { get; }

        /// <summary>
        /// Gets descriptors quick tasks.
        /// </summary>
        /// <returns>The quick tasks of the descriptor</returns>
        public abstract IQuickTask[] GetQuickTasks();

        #region Ctor

        protected TranslatorVerificationDescriptorBase(Element element) : base(element)
        { }

        protected TranslatorVerificationDescriptorBase()
        { }

        #endregion

        #region Override Properties

        /// <summary>
        /// Gets the friendly description of the descriptor.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps name the variable the value is bound into, and no colon is
                // added.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // Example: with ControlName "Grid", Description "row count" and
                    // DataBindVariableName "Var1", the text is "Grid", then the prefix, then " row
                    // count into DataBindVariable $(Var1)".
                    return this.ControlName + this.GetDescriptionPrefix() + " " + this.Description +
                           " into DataBindVariable $(" + this.DataBindVariableName + ")";

                }

                // Only wait steps show the prefix, in parentheses. A verification step gives
                // "Grid: Visible is true"; a wait step gives "Grid (prefix): Visible is true".
                var type = this.StepType == AutomationDescriptorType.Wait ? " (" + this.GetDescriptionPrefix() + ")" : string.Empty;
                return ControlName + type + ": " + Description;
            }
        }

        /// <summary>
        /// Gets a value that returns a key into the Targets dictionary for the
        /// single action in this descriptor. If this is set to null or an empty string or an key
        /// that does not exist in the targets list, this descriptor is not highlighted.
        /// </summary>
        public override string PrimaryTargetKey
        {
            get
            {
                // Highlighting therefore works only when Targets holds an entry stored under the
                // control name.
                return ControlName;
            }
        }
        #endregion

        /// <summary>
        /// Returns null when ControlName is empty or not in Targets; otherwise the stored target is
        /// cast to Element.
        /// </summary>
        protected Element ControlElement
        {
            get
            {
                if (string.IsNullOrEmpty(ControlName))
                    return null;

                ITargetElement element;
                if (!Targets.TryGetValue(ControlName, out element))
                    return null;

                return (Element)element;
            }
        }

        /// <summary>
        /// Builds a throwaway instance just to read its ControlName. descriptorType must derive
        /// from this class and have a public parameterless constructor.
        /// </summary>
        public static string GetControlName(Type descriptorType)
        {
            return (Activator.CreateInstance(descriptorType) as TranslatorVerificationDescriptorBase).ControlName;
        }

        public override void ToCode()
        {
            // Adds only the description comment; the statements that do the check come from
            // ToCodeProperty or from ToCodeMethod in ComparerVerificationDescriptorBase.
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
        }

        /// <summary>
        /// Turns a value into literal source text. A bool becomes lowercase true or false, a string
        /// becomes an escaped quoted literal, and a DateTime becomes a DateTime.Parse call; any
        /// other type uses its ToString as it stands, so 5 gives 5.
        /// </summary>
        protected static CodeSnippetExpression GenCodeSnippetExpression(object value)
        {
            if (value.GetType() == typeof(bool))
            {
                value = value.ToString().ToLower(CultureInfo.CurrentCulture);
            }
            else if (value.GetType() == typeof(string))
            {
                // Backslashes are doubled first, so the backslashes added for quotes are not
                // doubled again. A CRLF is split into concatenated literals: "a" CRLF "b" gives
                // "a\r\n" + newline + "b".
                string escaped = ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r\n", "\\r\\n\" +\r\n\"");
                value = string.Format("\"{0}\"", escaped);
            }
            else if (value.GetType() == typeof(DateTime))
            {
                // The date text comes from the current culture's default format, e.g.
                // DateTime.Parse("…").
                value = "DateTime.Parse(" + string.Format("\"{0}\"", value) + ")";
            }

            return new CodeSnippetExpression(value.ToString());
        }

        /// <summary>
        /// Verification steps pass the element reference and the message to InvokeMethod for
        /// Assert.IsTrue. Wait steps build a Wait.For over "c". Every other step type emits
        /// nothing.
        /// </summary>
        protected void ToCodeProperty(string message, Type controlType)
        {
            if (StepType == AutomationDescriptorType.Verification)
            {
                InvokeMethod("Assert", "IsTrue", GenControlCodeExpression(false), message);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, GenControlCodeExpression(true));
            }
        }

        /// <summary>
        /// Generates Wait.For(lambda, elementReference, timeOut). It is added to TestMethod and
        /// also returned.
        /// </summary>
        protected override CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, CodeExpression lambdaStatement, CodeGenerationLanguage language)
        {
            var reference = this.CreateElementReference(elementKey);

            // In coded steps with WaitOnElements set, the wait-for-exists statement is added
            // first, so it comes before the Wait.For in the generated method.
            if (this.WaitOnElements && this.CodeGenMode == CodeGenMode.CodedStep)
            {
                this.InvokeWaitForExistsMethod(reference);
            }

            var methodReferenceExpression = new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"), "For");
            var statement = new CodeSnippetExpression(this.GetLambdaExpression(language, lambdaStatement));
            var codeMethodInvokeExpression = new CodeMethodInvokeExpression(methodReferenceExpression,
                                                                           statement,
                                                                           reference,
                                                                           new CodePrimitiveExpression(timeOut));

            this.TestMethod.Statements.Add(codeMethodInvokeExpression);
            return codeMethodInvokeExpression;
        }

        /// <summary>
        /// Same output as the lambda overload, except the lambda body is the call
        /// c.methodName(parameters), with the arguments turned into code by ParseParameters.
        /// </summary>
        protected override CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, string methodName, CodeGenerationLanguage language, params object[] parameters)
        {
            var isBindParameter = false;

            var codeParametersArray = this.ParseParameters(parameters, out isBindParameter, language);
            var reference = this.CreateElementReference(elementKey);

            if (this.WaitOnElements && this.CodeGenMode == CodeGenMode.CodedStep)
            {
                this.InvokeWaitForExistsMethod(reference);
            }

            // "c" is the same name GenControlCodeExpression(true) gives, so the helper expressions
            // and this call refer to the same lambda parameter.
            var methodInvokeExpression = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("c"), methodName, codeParametersArray);
            var methodReferenceExpression = new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"), "For");
            var statement = new CodeSnippetExpression(this.GetLambdaExpression(language, methodInvokeExpression));
            var codeMethodInvokeExpression = new CodeMethodInvokeExpression(methodReferenceExpression,
                                                                           statement,
                                                                           reference,
                                                                           new CodePrimitiveExpression(timeOut));

            this.TestMethod.Statements.Add(codeMethodInvokeExpression);
            return codeMethodInvokeExpression;
        }

        /// <summary>
        /// false gives a reference to the element found by ControlName; true gives the lambda
        /// variable "c".
        /// </summary>
        protected CodeExpression GenControlCodeExpression(bool isWait)
        {
            CodeExpression codeExpression = null;
            if (isWait == false)
                codeExpression = CreateElementReference(ControlName);
            else
                codeExpression = new CodeVariableReferenceExpression("c");

            return codeExpression;
        }

        /// <summary>
        /// Builds "control.propertyName operator value". The right side is a data statement when
        /// the value is data bound. When valueType is null or DateTime it is a literal from
        /// GenCodeSnippetExpression. Otherwise it is a field of valueType, so value "On" with type
        /// T gives T.On.
        /// </summary>
        protected CodeExpression GenCodeBinaryOperatorExpression(bool isWait, string propertyName, Type valueType, object valueToValidate, CodeBinaryOperatorType operatorType)
        {
            CodePropertyReferenceExpression left = GenCodePropertyReferenceExpression(isWait, propertyName);

            CodeExpression right;
            // The data-bound test runs on the value's ToString text, and the cast requires the
            // object to be a DataBound.
            if (IsDataBound(valueToValidate.ToString()))
            {
                right = ((DataBound)valueToValidate).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                object value;
                if (valueType == null || valueType == typeof(DateTime))
                {
                    // This case requires a NonBound; its PropertyValue is what becomes the
                    // literal.
                    value = ((NonBound)valueToValidate).PropertyValue;
                    right = GenCodeSnippetExpression(value);
                }
                else
                {
                    // NonBound is recognised by type name; any other object contributes its
                    // ToString as the field name.
                    value = valueToValidate.GetType().Name == "NonBound" ? ((NonBound)valueToValidate).PropertyValue : valueToValidate.ToString();
                    right = new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(valueType), value.ToString());
                }
            }

            return new CodeBinaryOperatorExpression(left, operatorType, right);
        }

        protected CodeExpression GenCodeBoolMethodExpression(bool isWait, string methodName, CodeExpression[] argumentExpressions)
        {
            return new CodeMethodInvokeExpression(GenCodeMethodReferenceExpression(isWait, methodName), argumentExpressions);
        }

        protected CodeMethodReferenceExpression GenCodeMethodReferenceExpression(bool isWait, string methodName)
        {
            return new CodeMethodReferenceExpression(GenControlCodeExpression(isWait), methodName);
        }

        /// <summary>
        /// Example: with isWait true, property "P" and method "M", the result is c.P.M(arguments).
        /// </summary>
        protected CodeExpression GenCodeBoolMethodExpression(bool isWait, string propertyName, string methodName, CodeExpression[] argumentExpressions)
        {
            return new CodeMethodInvokeExpression(GenCodePropertyReferenceExpression(isWait, propertyName), methodName, argumentExpressions);
        }

        protected CodePropertyReferenceExpression GenCodePropertyReferenceExpression(bool isWait, string propertyName)
        {
            return new CodePropertyReferenceExpression(GenControlCodeExpression(isWait), propertyName);
        }
    }
}
