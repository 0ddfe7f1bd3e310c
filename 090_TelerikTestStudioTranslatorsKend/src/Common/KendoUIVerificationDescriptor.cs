/*
 * Root abstract base for Kendo UI verification descriptors. It keeps the key (ControlName) under
 * which the target element lives in Targets, a display prefix, and the friendly description built
 * from the subclass's Description. It also provides CodeDom helpers that subclass ToCode overloads
 * combine. These build a control reference (the element reference, or the variable c in wait
 * code), property and method references, binary comparisons and literal snippets. Subclasses
 * supply Description, FailureMessage and quick tasks.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.TestingFramework.Controls.KendoUI;
using System.Globalization;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    [Serializable]
    [DataContract(Name = "KendoUIVerificationDescriptor")]
    public abstract class KendoUIVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The key into Targets and ElementDescriptors. It is derived lazily from the descriptor
        /// type when empty.
        /// </summary>
        private string controlName;
        /// <summary>
        /// Holds the friendly name copied in NotifyElementNameChange.
        /// </summary>
        private string controlId;
        /// <summary>
        /// Display prefix. It is set from the target string, or filled lazily from ControlName by
        /// CustomPrefix.
        /// </summary>
        private string prefix;

        protected abstract string Description { get; }
        protected abstract string FailureMessage { get; }

        #region IQuickTasks
        public abstract IQuickTask[] GetQuickTasks();
        #endregion

        /// <summary>
        /// The target string serves as both the key and the prefix, and the element is registered
        /// under it.
        /// </summary>
        protected KendoUIVerificationDescriptor(string target, Element element)
        {
            controlName = prefix = target;
            this.Targets.Add(controlName, element);
        }

        /// <summary>
        /// The key comes from the descriptor's type. The prefix is left unset, so CustomPrefix
        /// later falls back to ControlName.
        /// </summary>
        protected KendoUIVerificationDescriptor(Element element)
        {
            this.controlName = KendoUILocator.GetControlNamespaceName(this.GetType());
            this.Targets.Add(controlName, element);
        }

        /// <summary>
        /// No element is registered here, so ControlElement returns null until one is set.
        /// </summary>
        protected KendoUIVerificationDescriptor(string target)
        {
            controlName = prefix = target;
        }

        protected KendoUIVerificationDescriptor()
        {
        }

        public override string FriendlyDescription
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // With CustomPrefix "KendoCalendar", Description "dateValue" and variable v,
                    // the text is "KendoCalendar" + GetDescriptionPrefix() + " dateValue into
                    // DataBindVariable $(v)".
                    return string.Format("{0}{1} {2} into DataBindVariable $({3})", this.CustomPrefix, GetDescriptionPrefix(), this.Description, this.DataBindVariableName);
                }

                // Only wait steps put " (…)" before the colon. A verification step reads like
                // "KendoCalendar: Calendar value '…' '…'".
                string conditionallKeyword = (StepType == AutomationDescriptorType.Wait) ? " (" + GetDescriptionPrefix() + ")" : String.Empty;

                return this.CustomPrefix + conditionallKeyword + ": " + this.Description;
            }
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return this.ControlName;
            }
        }

        [Browsable(false)]
        public string CustomPrefix
        {
            get
            {
                // The fallback is written into prefix. Once read, later changes to ControlName no
                // longer affect the prefix.
                if (String.IsNullOrEmpty(this.prefix))
                {
                    this.prefix = this.ControlName;
                }
                return this.prefix;
            }
            set
            {
                this.prefix = value;
            }
        }

        [DataMember]
        [Browsable(false)]
        public String ControlName
        {
            get
            {
                // Recomputed only when empty, so a value that was set explicitly or deserialized
                // is kept.
                if (String.IsNullOrEmpty(controlName))
                {
                    controlName = KendoUILocator.GetControlNamespaceName(this.GetType());
                }
                return controlName;
            }
            set
            {
                controlName = value;
            }
        }

        protected Element ControlElement
        {
            get
            {
                // Returns null when nothing is registered under the current ControlName, including
                // after ControlName has been changed.
                if (!this.Targets.ContainsKey(ControlName))
                    return null;
                return (Element)this.Targets[ControlName];
            }
            set
            {
                // The old entry is removed first so that Add can replace it under the same key.
                if (this.Targets.ContainsKey(ControlName))
                    this.Targets.Remove(ControlName);

                this.Targets.Add(ControlName, value);
            }
        }

        public static String GetControlName(Type descriptorType)
        {
            // Needs a public parameterless constructor. The name comes from the new instance's
            // lazy ControlName getter.
            return (Activator.CreateInstance(descriptorType) as KendoUIIsOrIsNotVerificationDescriptor).ControlName;
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
        }

        public override void NotifyElementNameChange(ElementDescriptor elementDescriptor)
        {
            // Reacts only when the renamed element is this descriptor's own control.
            if (elementDescriptor.Name == ControlName)
            {
                controlId = ElementDescriptors[ControlName].FindExpressionInfo.FriendlyName;
            }
        }

        protected static CodeSnippetExpression GenCodeSnippetExpression(Object value)
        {
            // Booleans become the lowercase literals true and false. value must not be null,
            // because GetType is called on it.
            if (value.GetType() == typeof(Boolean))
            {
                value = value.ToString().ToLower(CultureInfo.CurrentCulture);
            }
            else if (value.GetType() == typeof(String))
            {
                // Backslashes are doubled before quotes are escaped, so the added escapes are not
                // doubled again; for example, a\b becomes a\\b.
                string escapedDoubleQuote = ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"");
                // Quotes are escaped and each CRLF splits the literal into concatenated parts. For
                // example, a"b CRLF c becomes "a\"b\r\n" +CRLF"c".
                string encodedNewLine = escapedDoubleQuote.Replace("\r\n", "\\r\\n\" +\r\n\"");

                value = String.Format("\"{0}\"", encodedNewLine);
            }
            else if (value.GetType() == typeof(DateTime))
            {
                // String.Format writes the date with the current culture, so the parsed text
                // follows that culture's format.
                value = "DateTime.Parse(" + String.Format("\"{0}\"", value) + ")";
            }

            // Any other type uses its ToString; for example, the integer 5 becomes the snippet 5.
            return new CodeSnippetExpression(value.ToString());
        }

        protected void ToCodeProperty(string message, System.Type controlType)
        {
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                this.InvokeMethod("Assert", "IsTrue", new object[] { GenControlCodeExpression(false), message });
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                this.InvokeWaitMethod(this.ControlName, controlType, Timeout, CheckInterval, GenControlCodeExpression(true));
            }
        }

        protected CodeExpression GenControlCodeExpression(bool isWait)
        {
            CodeExpression controlRefExpression = null;

            if (!isWait)
            {
                controlRefExpression = CreateElementReference(ControlName);
            }
            else
            {
                // Wait expressions refer to a variable named c instead of the element reference.
                controlRefExpression = new CodeVariableReferenceExpression("c");
            }
            return controlRefExpression;
        }

        protected CodeExpression GenCodeBinaryOperatorExpression(bool isWait, String propertyName, Type valueType, Object valueToValidate, CodeBinaryOperatorType operatorType)
        {
            CodePropertyReferenceExpression propRefExpr = GenCodePropertyReferenceExpression(isWait, propertyName);

            CodeExpression valueExpr = null;
            // Binding is detected from the value's string form. Bound values are then cast to
            // DataBound and emitted as a data statement.
            if (IsDataBound(valueToValidate.ToString()))
            {
                valueExpr = ((DataBound)valueToValidate).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                // A null value type or DateTime yields a literal snippet of the NonBound's
                // PropertyValue.
                if (valueType == null || valueType == typeof(DateTime))
                {
                    object value = ((NonBound)valueToValidate).PropertyValue;
                    valueExpr = GenCodeSnippetExpression(value);
                }
                else
                {
                    // Otherwise the value becomes a field of valueType; for example,
                    // SimpleBooleanLogic with value "Is" yields SimpleBooleanLogic.Is.
                    object value = valueToValidate.GetType().Name == "NonBound" ? ((NonBound)valueToValidate).PropertyValue : valueToValidate.ToString();
                    CodeTypeReferenceExpression className = new CodeTypeReferenceExpression(valueType);
                    valueExpr = new CodeFieldReferenceExpression(className, value.ToString());
                }
            }
            return new CodeBinaryOperatorExpression(propRefExpr, operatorType, valueExpr);
        }

        protected CodeExpression GenCodeBoolMethodExpression(bool isWait, String methodName, CodeExpression[] argumentExpressions)
        {
            CodeMethodReferenceExpression methodRefExpr = GenCodeMethodReferenceExpression(isWait, methodName);
            return new CodeMethodInvokeExpression(methodRefExpr, argumentExpressions);
        }

        protected CodeMethodReferenceExpression GenCodeMethodReferenceExpression(bool isWait, String methodName)
        {
            CodeExpression controlRefExpression = GenControlCodeExpression(isWait);
            return new CodeMethodReferenceExpression(controlRefExpression, methodName);
        }

        protected CodeExpression GenCodeBoolMethodExpression(bool isWait, String propertyName, String methodName, CodeExpression[] argumentExpressions)
        {
            CodePropertyReferenceExpression propRefExpr = GenCodePropertyReferenceExpression(isWait, propertyName);
            // Produces control.Property.Method(args), the shape used by the property-based
            // ToCodeBoolMethod.
            return new CodeMethodInvokeExpression(propRefExpr, methodName, argumentExpressions);
        }

        protected CodePropertyReferenceExpression GenCodePropertyReferenceExpression(bool isWait, String propertyName)
        {
            CodeExpression controlRefExpression = GenControlCodeExpression(isWait);
            return new CodePropertyReferenceExpression(controlRefExpression, propertyName);
        }
    }
}
