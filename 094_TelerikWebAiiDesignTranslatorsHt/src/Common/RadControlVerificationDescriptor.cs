/*
 * Base class for verification, wait and extraction steps on Rad controls. It stores the control
 * element under a name key and derives the control id from the element's find expression. The step
 * description changes with the step type. Its protected helpers build CodeDom expressions against
 * either the control's element reference or a wait variable "c". Subclasses combine these into
 * asserts or wait calls through ToCodeProperty, after ToCode has emitted the description comment.
 */
#region

using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using HtmlControl = Telerik.WebAii.Design.Translators.Html.Common.RadControlVerificationDescriptor;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    [Serializable]
    [DataContract(Name = "RadControlVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common")]
    public abstract class RadControlVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {
        #region Fields

        private string controlName;
        private string controlId;
        private string prefix;

        #endregion

        #region Ctor

        protected RadControlVerificationDescriptor(string target, Element element)
        {
            // The target string serves as both the Targets key and the display prefix.
            controlName = prefix = target;
            base.Targets.Add(controlName, element);
        }

        protected RadControlVerificationDescriptor(Element element)
        {
            controlName = RadControlLocator.GetControlNamespaceName(GetType());
            base.Targets.Add(controlName, element);
        }

        /// <summary>
        /// Sets the names but adds no target; ControlElement returns null until one is assigned.
        /// </summary>
        protected RadControlVerificationDescriptor(string target)
        {
            controlName = prefix = target;
        }

        protected RadControlVerificationDescriptor()
        {
        }
        #endregion

        #region Properties

        public override string FriendlyDescription
        {
            get
            {
                // Example for extraction: "RadAsyncUpload('RadUpload1')<prefix> <description> into
                // DataBindVariable $(var)".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return CustomPrefix + "('" + ControlID + "')" + GetDescriptionPrefix()
                            + " " + Description + " into DataBindVariable $(" + DataBindVariableName + ")";
                }

                // Wait steps put the prefix in parentheses before the colon. Other step types show
                // only the description.
                string prefixString = StepType == AutomationDescriptorType.Wait ? " (" + GetDescriptionPrefix() + ")" : string.Empty;
                return CustomPrefix + "('" + ControlID + "')" + prefixString + ": " + Description;
            }
        }

        protected abstract string Description { get; }

        protected abstract string FailureMessage { get; }

        [Browsable(false)]
        public string CustomPrefix
        {
            get
            {
                // Falls back to ControlName and keeps it, so later changes to ControlName do not
                // change the prefix.
                if (string.IsNullOrEmpty(prefix))
                    prefix = ControlName;
                return prefix;
            }
            set { prefix = value; }
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return ControlName;
            }
        }

        [Browsable(false)]
        [DataMember]
        public string ControlName
        {
            get
            {
                // An empty or null name is replaced by the name derived from the descriptor's
                // namespace and then cached.
                if (string.IsNullOrEmpty(controlName))
                {
                    controlName = RadControlLocator.GetControlNamespaceName(GetType());
                }
                return controlName;
            }
            set { controlName = value; }
        }
        [Browsable(false)]
        public string ControlID
        {
            get
            {
                // Same parsing as in RadControlAction. It is keyed by PrimaryTargetKey and caches
                // "" when the key is missing or no "id=" part exists.
                if (controlId == null)
                {
                    try
                    {
                        string findExpression = ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.Expression;
                        // Example: "id=Upload1,tagname=div" yields "Upload1".
                        string[] parts = findExpression.Split(',');
                        foreach (string part in parts)
                        {
                            if (part.Contains("id="))
                            {
                                controlId = part.Replace("id=", string.Empty);
                                return controlId;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.GetType().Equals(typeof(KeyNotFoundException)))
                        {
                            controlId = string.Empty;
                            return controlId;
                        }

                        throw ex;
                    }

                    controlId = string.Empty;
                }

                return controlId;
            }
        }

        protected Element ControlElement
        {
            get
            {
                if (!Targets.ContainsKey(ControlName))
                {
                    return null;
                }
                return (Element)Targets[ControlName];
            }
            set
            {
                // Any existing entry is removed first, so assigning again replaces the element
                // instead of adding a duplicate key.
                if (Targets.ContainsKey(ControlName))
                {
                    Targets.Remove(ControlName);
                }
                Targets.Add(ControlName, value);
            }
        }

        #endregion

        #region Helpers methods
        public static string GetControlName(Type descriptorType)
        {
            // Activator.CreateInstance(Type) needs a public parameterless constructor, and the
            // instance is then read for the ControlName it derives.
            var descriptor = Activator.CreateInstance(descriptorType) as IsOrIsNotVerificationDescriptor;
            return descriptor.ControlName;
        }

        public abstract IQuickTask[] GetQuickTasks();
        #endregion

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(base.CustomOrFriendlyDescription));
        }

        public override void NotifyElementNameChange(ElementDescriptor elementDescriptor)
        {
            if (elementDescriptor.Name == ControlName)
            {
                // A rename of the control's element updates the cached id to the new friendly
                // name.
                controlId = ElementDescriptors[ControlName].FindExpressionInfo.FriendlyName;
            }
        }

        protected static CodeSnippetExpression GenCodeSnippetExpression(object value)
        {
            // The value must not be null, since GetType is called on it. Booleans become the C#
            // literals true or false.
            if (value.GetType() == typeof(System.Boolean))
            {
                value = value.ToString().ToLower(CultureInfo.CurrentCulture);
            }
            else if (value.GetType() == typeof(string))
            {
                // Backslashes are escaped before quotes, so the quote escapes added next are not
                // doubled.
                string escaped = ((string)value).Replace("\\", @"\\").Replace("\"", @"\""");
                // Each CRLF splits the literal into concatenated pieces: a"b, CRLF, c becomes
                // "a\"b\r\n" + newline "c".
                string result = escaped.Replace("\r\n", "\\r\\n\" +\r\n\"");

                value = string.Format("\"{0}\"", result);
            }
            else if (value.GetType() == typeof(decimal))
            {
                // A decimal literal takes the m suffix and a dot, whatever the current culture.
                value = ((decimal)value).ToString(CultureInfo.InvariantCulture) + "m";
            }
            else if (value.GetType() == typeof(DateTime))
            {
                // The value is formatted with the current culture, and the generated code parses
                // it at run time.
                value = "DateTime.Parse(" + string.Format("\"{0}\"", value) + ")";
            }

            // Any other type is emitted as its ToString text.
            return new CodeSnippetExpression(value.ToString());
        }  

        protected void ToCodeProperty(string message, Type controlType)
        {
            // Verification steps assert on the control reference, wait steps emit a wait call with
            // Timeout and CheckInterval, and other step types emit nothing.
            if (StepType == AutomationDescriptorType.Verification)
            {
                InvokeMethod("Assert", "IsTrue",
                    GenControlCodeExpression(false), message);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                InvokeWaitMethod(this.ControlName, controlType,
                   Timeout, CheckInterval, GenControlCodeExpression(true));
            }
        }

        protected CodeExpression GenControlCodeExpression(bool isWait)
        {
            CodeExpression codeExpression = null;
            if (!isWait)
            {
                // Non-wait code refers to the element through its descriptor name.
                codeExpression = CreateElementReference(this.ControlName);
            }else
            {
                // Wait code uses the variable c in place of the element reference.
                codeExpression = new CodeVariableReferenceExpression("c");
            }
            return codeExpression;
        }

        protected CodeExpression GenCodeBinaryOperatorExpression(bool isWait, string propertyName, Type valueType, object valueToValidate, CodeBinaryOperatorType operatorType)
        {
            var codePropertyReferenceExpression = GenCodePropertyReferenceExpression(isWait, propertyName);

            //Generate the code to validate the second value.
            CodeExpression codeComparisonValueExpression = null;
            // A bound value becomes a data-source statement for the current code language instead
            // of a literal.
            if (IsDataBound(valueToValidate.ToString()))
            {
                codeComparisonValueExpression = ((DataBound)valueToValidate).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                object generateValue;
                // Without a value type, or for dates, the raw NonBound value becomes a literal
                // through GenCodeSnippetExpression.
                if (valueType == null || valueType == typeof(DateTime))
                {
                    generateValue = ((NonBound)valueToValidate).PropertyValue;
                    codeComparisonValueExpression = GenCodeSnippetExpression(generateValue);
                }
                else
                {
                    // Otherwise the value is used as a member name of valueType. Example:
                    // valueType ButtonValue and value "Cancel" give ButtonValue.Cancel.
                    generateValue = valueToValidate.GetType().Name == "NonBound"
                              ? ((NonBound)valueToValidate).PropertyValue
                              : valueToValidate.ToString();
                    var controlValueType = new CodeTypeReferenceExpression(valueType);
                    codeComparisonValueExpression = new CodeFieldReferenceExpression(controlValueType, generateValue.ToString());
                }
            }

            // Produces property, operator and value, for example c.Prop == value.
            return new CodeBinaryOperatorExpression(codePropertyReferenceExpression, operatorType, codeComparisonValueExpression);
        }

        protected CodeExpression GenCodeBoolMethodExpression(bool isWait, string methodName, CodeExpression[] argumentExpressions)
        {
            // Calls a method directly on the control, for example c.Method(args).
            var codeMethodReferenceExpression = GenCodeMethodReferenceExpression(isWait, methodName);
            return new CodeMethodInvokeExpression(codeMethodReferenceExpression, argumentExpressions);
        }

        protected CodeMethodReferenceExpression GenCodeMethodReferenceExpression(bool isWait, string methodName)
        {
            var controlExpression = GenControlCodeExpression(isWait);

            return new CodeMethodReferenceExpression(controlExpression, methodName);
        }

        protected CodeExpression GenCodeBoolMethodExpression(bool isWait, string propertyName, string methodName, CodeExpression[] argumentExpressions)
        {
            // Calls a method on a property of the control, for example c.Prop.Method(args).
            var classVarReferenceExpression = GenCodePropertyReferenceExpression(isWait, propertyName);

            return new CodeMethodInvokeExpression(classVarReferenceExpression, methodName, argumentExpressions); 
        }

        protected CodePropertyReferenceExpression GenCodePropertyReferenceExpression(bool isWait, string propertyName)
        {
            var controlExpression = GenControlCodeExpression(isWait);

            return new CodePropertyReferenceExpression(controlExpression, propertyName);
        }    
    }
}
