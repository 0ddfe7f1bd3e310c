namespace Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;

    /// <summary>
    /// Represents a base class that encapsulates common functionality and 
    /// codegeneration of verification descriptor operations of methods
    /// like AreEqual and AreNotEqual for decimal properties
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class DecimalComparerVerificationDescriptor : ComparerVerificationDescriptorBase
    {
        //The number comparison type used for verification.
        private NumberCompareType compareType;

        /// <summary>
        /// Compares a named decimal property using CompareType, both in generated code and in the
        /// result built at run time.
        /// </summary>
        protected DecimalComparerVerificationDescriptor()
        {}

        protected DecimalComparerVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {}

        /// <summary>
        /// Gets or sets The number comparison type used for verification.
        /// </summary>
        [Category(@"Behavior")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name = "CompareType")]
        [Description(@"The number comparison type used for verification.")]
        [SentenceParam(@"compare type?")]
        public NumberCompareType CompareType
        {
            get
            {
                return this.compareType;
            }
        
            set
            {
                this.compareType = value;
                // Raises a change event so editors and data-driven bindings pick up the new type.
                this.OnPropertyChanged("CompareType");
            }
        }

        /// <summary>
        /// Gets the method name that will execute on the control.
        /// </summary>
        protected override string MethodName
        {
            // This is a chained call path, not a single method name, and it is emitted as written.
            get { return "ControlAssert().DecimalValue"; }
        }

        protected void ToCode(Type controlType, string propertyName)
        {
            // The arguments are the property name, the bound or literal expected value, and the
            // comparison type, in the order that the generated call receives them.
            this.ToCodeMethod(controlType, new object[] { propertyName, this.BindDataCode(propertyName), this.CompareType });
        }

        protected ArtOfTest.Common.Design.Extensibility.VerificationResult GenerateVerificationResult(decimal actualValue, decimal expectedValue)
        {
            // Both values are converted to double before comparing, so decimals beyond double
            // precision may compare as equal.
            var actual = Convert.ToDouble(actualValue);
            var expected = Convert.ToDouble(expectedValue);

            // The numbers and the comparison type are added to the failure text. For example:
            // "Expected: '5', Comparison: 'GreaterThan', Actual: '3'."
            string messagePattern = FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.";
            string failureMessage = string.Format(messagePattern, expected, CompareType, actual);
            return new VerificationResult(CompareUtils.NumberCompare(actual, expected, CompareType), failureMessage);
        }
    }
}
