using System;
using System.CodeDom;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.Common
{
    /// <summary>
    /// Verification description for "Is" or "IsNot" comparison operation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "IsOrIsNotVerificationDescriptor")]
    public abstract class IsOrIsNotVerificationDescriptor : RadControlVerificationDescriptor
    {
        #region Fields (1)

        SimpleBooleanLogic isOrIsNot;

        #endregion Fields 

        #region Constructors (3)

        /// <summary>
        /// The base constructor.
        /// </summary>
        /// <param name="target">The element hosting the controls.</param>
        /// <param name="element">The HtmlElement belonging to this Telerik RadControl.</param>
        protected IsOrIsNotVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        /// <summary>
        /// The base constructor.
        /// </summary>
        /// <param name="element">The HtmlElement belonging to this Telerik RadControl.</param>
        protected IsOrIsNotVerificationDescriptor(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Base c-tor.
        /// </summary>
        protected IsOrIsNotVerificationDescriptor()
            : base()
        {
        }

        #endregion Constructors 

        #region Properties (1)

        /// <summary>
        /// "Is" or "IsNot"?
        /// </summary>
        [Description("Determines whether the value 'is' or 'is not' type of verification.")]
        [Category("Behavior")]
        [DataMember(Name = "IsOrIsNot")]
        public SimpleBooleanLogic IsOrIsNot
        {
            get
            {
                return isOrIsNot;
            }
            set
            {
                isOrIsNot = value;
                OnPropertyChanged("IsOrIsNot");
            }
        }

        #endregion Properties 

        #region Methods (3)

        // Protected Methods (3) 

        protected System.CodeDom.CodeExpression GetCodeExpression(bool isWait, Type controlType, string propertyName, object valueToValidate, bool equality)
        {
            // Builds "<target>.<propertyName> == value" (or != when equality is false) as a
            // CodeDom expression. The value becomes a C# source snippet, so it must not be null:
            // GetType() below throws on null.
            CodeVariableReferenceExpression objectReference = null;
            // Assertions read the property from this control's element variable. Waits read it
            // from the lambda parameter that the wait method passes in.
            if (!isWait)
            {
                objectReference = CreateElementReference(ControlName, controlType);
            }
            else
            {
                objectReference = GetLambdaVariableReference();
            }

            CodePropertyReferenceExpression allVisibleTabsProperty = new CodePropertyReferenceExpression(objectReference, propertyName);

            // Booleans become lowercase C# literals, e.g. true → "true", where ToString alone
            // would give "True".
            if (valueToValidate.GetType() == typeof(Boolean))
            {
                valueToValidate = valueToValidate.ToString().ToLower(CultureInfo.CurrentCulture);
            }
            else if (valueToValidate.GetType() == typeof(String))
            {
                //string needs double enclosed quotes
                string replaced = ((string)valueToValidate).Replace("\\", "\\\\").Replace("\"", "\\\"");
                // Backslashes and quotes were escaped on the line above so the literal stays
                // closed and keeps its value, e.g. a"b → "a\"b". Each CRLF is kept as \r\n, ends
                // the literal and continues it on the next source line, joined with +.
                string append = replaced.Replace("\r\n", "\\r\\n\" +\r\n\"");
                valueToValidate = String.Format("\"{0}\"", append);
            }
            else if (valueToValidate.GetType() == typeof(DateTime))
            {
                // A DateTime is emitted as DateTime.Parse("<value>"), using the value's default
                // ToString text.
                valueToValidate = "DateTime.Parse(" + (String.Format("\"{0}\"", valueToValidate)) + ")";
            }

            // Any other type, such as an int count, is inserted as its ToString text, e.g. 3 →
            // "3". The C# generator writes IdentityEquality and IdentityInequality as == and !=.
            CodeBinaryOperatorExpression comparison = new CodeBinaryOperatorExpression(
                allVisibleTabsProperty,
                equality ? CodeBinaryOperatorType.IdentityEquality : CodeBinaryOperatorType.IdentityInequality,
                new CodeSnippetExpression(valueToValidate.ToString()));
            return comparison;
        }

        protected void ToCode(string message, Type controlType, string propertyName, object value)
        {
            // Always emits ==. Callers that honour IsOrIsNot use the overload that takes equality.
            ToCode(message, controlType, propertyName, value, true);
        }

        protected void ToCode(string message, Type controlType, string propertyName, object value, bool equality)
        {
            CodeExpression expression = null;
            // Verification steps become Assert.IsTrue(expr, message). Synchronization steps become
            // a wait on the same expression, using the step's Timeout and CheckInterval. Any other
            // step type emits nothing.
            if (StepType == AutomationDescriptorType.Verification)
            {
                expression = GetCodeExpression(false, controlType, propertyName, value, equality);
                InvokeMethod("Assert", "IsTrue", new object[] { expression, message });
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                expression = GetCodeExpression(true, controlType, propertyName, value, equality);
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, expression);
            }
        }

        #endregion Methods 
    }
}
