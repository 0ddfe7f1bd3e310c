using System;
using System.Runtime.Serialization;
using System.Reflection;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    /// <summary>
    /// Abstract verification descriptor for types that support string comparison.
    /// </summary>
    [Serializable]
    [DataContract(
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common",
        Name = "StringComparerVerificationDescriptor")]
    public abstract class StringComparerVerificationDescriptor : RadControlComparerVerificationDescriptor
    {
        #region Fields (1)

        private StringCompareType compareType;

        #endregion Fields

        #region Constructors (4)

        protected StringComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected StringComparerVerificationDescriptor(Element element)
            : base(element)
        {
        }

        protected StringComparerVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected StringComparerVerificationDescriptor()
            : base()
        {
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// The string comparison type used for verification.
        /// </summary>
        [DataMember(Name = "CompareType")]
        [Description("The string comparison type used for verification.")]
        [SentenceParam("compare?")]
        [Category("Behavior")]
        [DataDriven]
        public StringCompareType CompareType
        {
            get { return compareType; }
            set
            {
                compareType = value;
                // Raised after the assignment so that listeners read the new value.
                OnPropertyChanged("CompareType");
            }
        }

        protected override string MethodName
        {
            get { return "ControlAssert().StringValue"; }
        }

        #endregion Properties

        #region Methods (3)

        protected void ToCode(Type controlType, string propertyName)
        {
            // The arguments are the property name, the expected-value code and the compare type.
            // The other overload keeps the same order.
            ToCodeMethod(controlType, new object[] { propertyName, this.BindDataCode(propertyName), CompareType });
        }

        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName)
        {
            // StringValue takes the expected value as a string: a data column is read as a string
            // (as the number comparer binds a nested property as int), and an enum value is
            // written as its name, the text that Verify compares.
            object expected = this.BindDataCode(descriptorPropertyName, controlPropertyName, typeof(string));
            if (expected is NonBound && ((NonBound)expected).PropertyValue is Enum)
            {
                expected = ((NonBound)expected).PropertyValue.ToString();
            }
            ToCodeMethod(controlType,
                new object[] { controlPropertyName, expected, CompareType });
        }

        /// <summary>
        /// This is a convenient method to verify the actual versus the expected using the compare type specified on 
        /// the descriptor. The verification result returned is the result that should be returned from this descriptor's
        /// Verify implementation.
        /// Example: VerificationResult result1 = GenerateVerificationResult({actual string value}, {expected string value});
        /// </summary>
        /// <param name="actualValue">The actual value of some property or value.</param>
        /// <param name="expectedValue">The expected value of some property or value.</param>
        /// <returns>The results of the verification.</returns>
        protected VerificationResult GenerateVerificationResult(string actualValue, string expectedValue)
        {
            // FailureMessage from the subclass becomes part of the format string, so it must not
            // contain braces or String.Format throws. With expected Save and actual Cancel, the
            // message ends in: Expected: 'Save', Comparison: '<CompareType name>', Actual:
            // 'Cancel'.
            string failureMessage = String.Format(FailureMessage +
                "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
                expectedValue, CompareType, actualValue);
            // The message is built even when the comparison passes.
            return new VerificationResult(
                CompareUtils.StringCompare(actualValue, expectedValue, this.CompareType), failureMessage);
        }

        #endregion Methods
    }
}
