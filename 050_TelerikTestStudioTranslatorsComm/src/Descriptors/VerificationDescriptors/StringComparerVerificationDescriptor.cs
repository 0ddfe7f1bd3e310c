/*
 * Base for comparer verifications on string values, following the same pattern as the number
 * version. CompareType is data-driven and serialized, ToCode binds the expected value and passes
 * it with CompareType to ToCodeMethod, and MethodName targets ControlAssert().StringValue.
 * GenerateVerificationResult checks during a run through CompareUtils.StringCompare.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.UnitTesting;
using System.Reflection;

namespace Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors
{
    /// <summary>
    /// This is the base class from which comparer verification actions that compare string values should derive.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class StringComparerVerificationDescriptor : ComparerVerificationDescriptorBase
    {
        #region Private Fields

        private StringCompareType compareType;

        #endregion Private Fields

        #region Constructor

        protected StringComparerVerificationDescriptor()
            : base()
        { }

        protected StringComparerVerificationDescriptor(Element element)
            : base(element)
        { }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The string comparison type used for verification.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "CompareType")]
        [Description("The string comparison type used for verification.")]
        [SentenceParam("compare?")]
        public StringCompareType CompareType
        {
            get { return compareType; }
            set { compareType = value; OnPropertyChanged("CompareType"); }
        }

        protected override string MethodName => "ControlAssert().StringValue";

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
            // GetProperty needs an exact, undotted public property name on controlType, and unlike
            // the number version there is no nested-property path here.
            PropertyInfo controlProperty = controlType.GetProperty(controlPropertyName);
            this.ToCodeMethod(controlType, controlPropertyName, BindDataCode(descriptorPropertyName, controlProperty), CompareType);
        }

        protected VerificationResult GenerateVerificationResult(string actualValue, string expectedValue)
        {
            var passed = CompareUtils.StringCompare(actualValue, expectedValue, CompareType);
            // FailureMessage is followed by a line giving the expected text, the CompareType name
            // and the actual text, built whether or not the check passes.
            var failureMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue, CompareType, actualValue);

            return new VerificationResult(passed, failureMessage);
        }

        #endregion Code Generation
    }
}
