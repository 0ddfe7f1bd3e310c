/*
 * Base for comparer verifications on integer values, where the data-driven, serialized CompareType
 * picks the relation. The ToCode helpers bind the expected value from a descriptor property and
 * pass it with CompareType to ToCodeMethod, while MethodName points at
 * ControlAssert().NumberValue, the same name as the NumberValue method in CommonControlAsserts.
 * GenerateVerificationResult does the check during a run through CompareUtils.NumberCompare.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using System.Reflection;
using ArtOfTest.Common.UnitTesting;

namespace Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors
{
    /// <summary>
    /// This is the base class from which comparer verification actions that compare number values should derive.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class NumberComparerVerificationDescriptor : ComparerVerificationDescriptorBase
    {
        #region Private Fields

        private NumberCompareType compareType;

        #endregion Private Fields

        #region Constructor

        protected NumberComparerVerificationDescriptor()
            : base()
        { }

        protected NumberComparerVerificationDescriptor(Element element)
            : base(element)
        { }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The number comparison type used for verification.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "CompareType")]
        [Description("The number comparison type used for verification.")]
        [SentenceParam("compare type?")]
        public NumberCompareType CompareType
        {
            get { return compareType; }
            set { compareType = value; OnPropertyChanged("CompareType"); }
        }

        protected override string MethodName => "ControlAssert().NumberValue";

        #endregion Public Properties

        #region Code Generation

        protected void ToCode(Type controlType, string propertyName)
        {
            // One name serves both as the control property and as the descriptor property bound to
            // the expected value.
            this.ToCodeMethod(controlType, propertyName, BindDataCode(propertyName), CompareType);
        }

        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName)
        {
            this.ToCode(controlType, controlPropertyName, descriptorPropertyName, false);
        }

        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName, bool isNestedProperty)
        {
            // Type.GetProperty cannot resolve a dotted name such as "Size.Width", so a nested
            // property is bound by its name with int as its type instead of by a PropertyInfo.
            // CommonControlAsserts.NumberValue splits such a name at the first dot.
            object controlPropertyExpression = isNestedProperty
                ? BindDataCode(descriptorPropertyName, controlPropertyName, typeof(int))
                : BindDataCode(descriptorPropertyName, controlType.GetProperty(controlPropertyName));
            this.ToCodeMethod(controlType, controlPropertyName, controlPropertyExpression, CompareType);
        }

        protected VerificationResult GenerateVerificationResult(int actualValue, int expectedValue)
        {
            var passed = CompareUtils.NumberCompare(actualValue, expectedValue, CompareType);
            // CompareType is printed with its enum name, for example Expected: '5', Comparison:
            // 'GreaterThan', Actual: '3'.
            var failureMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue, CompareType, actualValue);

            return new VerificationResult(passed, failureMessage);
        }

        #endregion Code Generation
    }
}
