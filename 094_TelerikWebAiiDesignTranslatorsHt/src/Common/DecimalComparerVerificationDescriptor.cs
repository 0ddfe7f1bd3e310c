/*
 * An abstract base for verification steps that compare a decimal value with an expected one under
 * a selectable NumberCompareType. Subclasses call ToCode with a control type and property name to
 * emit a call to the method named by MethodName. At run time they call GenerateVerificationResult
 * with the actual and expected decimals. Both values are converted to double before NumberCompare
 * runs. The failure message appends the expected value, the comparison and the actual value to the
 * subclass's FailureMessage. CompareType is serialized, data driven and raises a change
 * notification when set.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    /// <summary>
    /// Represents the verification description for decimal comparisons.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DecimalComparerVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common")]
    public abstract class DecimalComparerVerificationDescriptor : RadControlComparerVerificationDescriptor
    {

        #region Fields

        /// <summary>
        /// Backing store for CompareType, read both by code generation and by run-time
        /// verification.
        /// </summary>
        ArtOfTest.Common.NumberCompareType compareType;

        #endregion

        #region Constructors

        /// <summary>
        /// None of the constructors sets compareType, so it keeps the enum's default value until
        /// CompareType is assigned.
        /// </summary>
        protected DecimalComparerVerificationDescriptor(
            string target,
            ArtOfTest.WebAii.ObjectModel.Element element)
            : base(target, element)
        {
        }

        protected DecimalComparerVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
        }

        protected DecimalComparerVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected DecimalComparerVerificationDescriptor()
        {
        }

        #endregion

        /// <summary>
        /// Get or set the number comparison used for verification.
        /// </summary>
        [Description("The number comparison type used for verification.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name="CompareType")]
        [SentenceParam("compare type?")]
        public ArtOfTest.Common.NumberCompareType CompareType
        {
            get { return compareType; }
            set
            {
                compareType = value;
                // The notification is raised after the field is stored, so a listener reading
                // CompareType sees the new value.
                OnPropertyChanged("CompareType");
            }
        }

        #region Overrided Protected Methods

        /// <summary>
        /// Gets the name of the method to call.
        /// </summary>
        protected override string MethodName
        {
            // Name of the assertion call that ToCodeMethod emits for these decimal checks.
            get { return "ControlAssert().DecimalValue"; }
        }

        /// <summary>
        /// Generates the code that will perform the verification.
        /// </summary>
        /// <param name="controlType"></param>
        /// <param name="propertyName"></param>
        protected void ToCode(
            System.Type controlType,
            string propertyName)
        {
            // Arguments are passed in this order: the property name, the bound-data expression for
            // that property, then CompareType.
            ToCodeMethod(controlType, new object[]{
                propertyName,
                BindDataCode(propertyName),
                CompareType});
        }

        /// <summary>
        /// Common verification mechanism.
        /// </summary>
        /// <param name="actualValue">Actual/result decimal value.</param>
        /// <param name="expectedValue">Expected decimal value.</param>
        protected VerificationResult GenerateVerificationResult(decimal actualValue, decimal expectedValue)
        {
            // Both sides go through the same conversion, so the comparison is made at double
            // precision rather than decimal precision.
            double actualDouble = Convert.ToDouble(actualValue);
            double expectedDouble = Convert.ToDouble(expectedValue);
            
            // For example, expected 5 and actual 3 give the subclass's failure text, then a new
            // line, then "Expected: '5', Comparison: '<enum name>', Actual: '3'."
            string message = string.Format(
                this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
                expectedDouble,
                this.CompareType,
                actualDouble);

            // The message is attached whether the check passes or fails. The result itself comes
            // only from NumberCompare.
            return new VerificationResult(
                ArtOfTest.Common.CompareUtils.NumberCompare(actualDouble, expectedDouble, CompareType),
                message);
        }

        #endregion
    }
}
