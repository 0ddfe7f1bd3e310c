/*
 * Provides the shared base for Kendo UI descriptors that check a decimal property against an
 * expected number. Subclasses name the property in ToCode and hand both values to
 * GenerateVerificationResult. This class contributes the serialized, data-driven CompareType and
 * the assertion method name. The comparison itself is delegated to CompareUtils.NumberCompare
 * after both values are converted to double.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    /// <summary>
    /// KendoUIDecimalComparerVerificationDescriptor is abstract class that defines basic methods for all descriptors that verify decimal properties
    /// for KendoUI controls.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIDecimalComparerVerificationDescriptor")]
    public abstract class KendoUIDecimalComparerVerificationDescriptor : KendoUIComparerVerificationDescriptor
    {
        #region Private Members

        /// <summary>
        /// Backs CompareType and holds the enum's zero value until it is set.
        /// </summary>
        private NumberCompareType compareType;

        #endregion

        #region Constructors

        protected KendoUIDecimalComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected KendoUIDecimalComparerVerificationDescriptor(Element element)
            : base(element)
        {
        }

        protected KendoUIDecimalComparerVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected KendoUIDecimalComparerVerificationDescriptor()
        {
        }

        #endregion

        /// <summary>
        /// The number comparison type used for verification.
        /// </summary>
        [DataDriven]
        [SentenceParam("compare type?")]
        [Category("Behavior")]
        [Description("The number comparison type used for verification.")]
        [DataMember(Name = "CompareType")]
        public NumberCompareType CompareType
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
                // Decimal descriptors report this assertion name, while the integer base reports
                // ControlAssert().NumberValue.
                return "ControlAssert().DecimalValue";
            }
        }

        protected void ToCode(Type controlType, string propertyName)
        {
            // The expected side is emitted as data-bound code for the named property, so generated
            // tests can take it from a data source.
            ToCodeMethod(controlType, propertyName, this.BindDataCode(propertyName), CompareType);
        }

        protected VerificationResult GenerateVerificationResult(decimal actualValue, decimal expectedValue)
        {
            // Both sides go through double, so the comparison and the message use double precision
            // and formatting; for example, 2.50m appears as '2.5'.
            double actual = Convert.ToDouble(actualValue);
            double expected = Convert.ToDouble(expectedValue);

            // FailureMessage comes first, then a new line listing expected, comparison type and
            // actual, in that order.
            string message = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expected, CompareType, actual);

            return new VerificationResult(CompareUtils.NumberCompare(actual, expected, CompareType), message);
        }
    }
}
