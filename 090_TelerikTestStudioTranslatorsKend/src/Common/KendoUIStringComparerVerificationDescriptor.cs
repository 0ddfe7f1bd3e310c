/*
 * Two abstract bases for Kendo UI verifications that emit an assertion method call instead of an
 * operator expression. The comparer base lets subclasses name the method. The string comparer
 * supplies ControlAssert().StringValue and a StringCompareType. A string-comparer ToCode overload
 * packs the property name, its bound-data code and CompareType into arguments. ToCodeMethod then
 * emits either that call on the element reference or a wait call with the same method and
 * arguments. At run time, GenerateVerificationResult applies CompareUtils.StringCompare with the
 * same CompareType.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    [Serializable]
    [DataContract(Name = "KendoUIComparerVerificationDescriptor")]
    public abstract class KendoUIComparerVerificationDescriptor : KendoUIVerificationDescriptor
    {
        protected KendoUIComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected KendoUIComparerVerificationDescriptor(Element element)
            : base(element)
        {
        }

        protected KendoUIComparerVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected KendoUIComparerVerificationDescriptor()
        {
        }

        /// <summary>
        /// The member path that generated code invokes on the control. It may be a chain of calls,
        /// as the string comparer's value shows.
        /// </summary>
        protected abstract String MethodName { get; }

        protected void ToCodeMethod(Type controlType, params object[] args)
        {
            // Adds the same description comment that KendoUIVerificationDescriptor.ToCode adds,
            // but directly rather than through base.ToCode.
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression validateExpression = null;
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                validateExpression = GenControlCodeExpression(false);
                // Verification steps invoke MethodName with the given arguments on the element
                // reference.
                this.InvokeMethod(validateExpression, true, MethodName, args);
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                // Wait steps pass the method name and arguments themselves to the wait call rather
                // than a prebuilt expression. Other step types emit only the comment.
                this.InvokeWaitMethod(this.ControlName, controlType, Timeout, CheckInterval, MethodName, args);
            }
        }
    }

    [Serializable]
    [DataContract(Name = "KendoUIStringComparerVerificationDescriptor")]
    public abstract class KendoUIStringComparerVerificationDescriptor : KendoUIComparerVerificationDescriptor
    {
        private StringCompareType compareType;

        protected KendoUIStringComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected KendoUIStringComparerVerificationDescriptor(Element element)
            : base (element)
        {
        }

        protected KendoUIStringComparerVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected KendoUIStringComparerVerificationDescriptor()
        {
        }

        [DataMember(Name = "CompareType")]
        [DataDriven]
        [SentenceParam("compare?")]
        [Category("Behavior")]
        [Description("The string comparison type used for verification.")]
        public StringCompareType CompareType
        {
            get
            {
                return compareType;
            }
            set
            {
                compareType = value;
                OnPropertyChanged("CompareType");
            }
        }
        protected override string MethodName
        {
            get
            {
                // The whole dotted path, including its call, is passed on as a single method name.
                return "ControlAssert().StringValue";
            }
        }

        protected void ToCode(Type controlType, String propertyName)
        {
            // Argument order is property name, bound-data code, then comparison type.
            ToCodeMethod(controlType, new object[] { propertyName,
                                                        this.BindDataCode(propertyName),
                                                        CompareType});
        }

        /// <summary>
        /// Used when the control's property name differs from the descriptor property that holds
        /// the expected value.
        /// </summary>
        protected void ToCode(Type controlType, String controlPropertyName, String descriptorPropertyName)
        {
            // Type.GetProperty returns null when the control type has no public property of that
            // name. That null is what BindDataCode then receives.
            PropertyInfo info = controlType.GetProperty(controlPropertyName);

            ToCodeMethod(controlType, new object[] { controlPropertyName,
                                                        this.BindDataCode(descriptorPropertyName, info),
                                                        CompareType});
        }

        protected VerificationResult GenerateVerificationResult(string actualValue, string expectedValue)
        {
            string failureMessage = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue, CompareType, actualValue);

            // Pass or fail comes from CompareUtils.StringCompare under CompareType. The message is
            // always built.
            return new VerificationResult(ArtOfTest.Common.CompareUtils.StringCompare(actualValue, expectedValue, CompareType), failureMessage);
        }
    }
}
