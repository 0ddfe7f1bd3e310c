/*
 * Provides the shared base for Kendo UI descriptors that check an integer property against an
 * expected number. It holds the serialized, data-driven CompareType and names the generated
 * assertion method. Its ToCode overloads differ in how the expected side is bound.
 * GenerateVerificationResult compares two ints through CompareUtils.NumberCompare and attaches a
 * message listing both values.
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
    /// KendoUINumberComparerVerificationDescriptor is abstract class that defines basic methods for all descriptors that verify numeric properties
    /// for KendoUI controls.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUINumberComparerVerification")]
    public abstract class KendoUINumberComparerVerificationDescriptor : KendoUIComparerVerificationDescriptor
    {
        #region Private Members

        private NumberCompareType compareType;

        #endregion

        #region Constructors

        protected KendoUINumberComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected KendoUINumberComparerVerificationDescriptor(Element element)
            : base(element)
        {
        }

        protected KendoUINumberComparerVerificationDescriptor(string target)
            : base(target)
        {
        }

        protected KendoUINumberComparerVerificationDescriptor()
        {
        }

        #endregion

        #region Properties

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
                return "ControlAssert().NumberValue";
            }
        }

        #endregion

        #region Code Generation  

        /// <summary>
        /// Used when the control property and the descriptor property share one name.
        /// </summary>
        protected void ToCode(Type controlType, string propertyName)
        {
            ToCodeMethod(controlType, propertyName, BindDataCode(propertyName), CompareType);
        }

        /// <summary>
        /// Used when the names differ; the control property is treated as a direct property of the
        /// control type.
        /// </summary>
        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName)
        {
            ToCode(controlType, controlPropertyName, descriptorPropertyName, false);
        }

        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName, bool isNestedProperty)
        {
            // Nested properties are bound by name with int as their type; otherwise the property
            // is looked up by reflection on controlType, and Type.GetProperty yields null when no
            // public property has that name.
            object dataBindCode = isNestedProperty ? BindDataCode(descriptorPropertyName, controlPropertyName, typeof(int)) : BindDataCode(descriptorPropertyName, controlType.GetProperty(controlPropertyName));
            ToCodeMethod(controlType, controlPropertyName, dataBindCode, CompareType);
        }

        #endregion

        #region Verification

        protected VerificationResult GenerateVerificationResult(int actualValue, int expectedValue)
        {
            // Example: expected 5 and actual 3 give FailureMessage followed, on a new line, by
            // "Expected: '5', Comparison: '<CompareType>', Actual: '3'.".
            string message = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.", expectedValue, CompareType, actualValue);
            // Arguments go to NumberCompare as actual then expected, the same order the decimal
            // base uses.
            return new VerificationResult(CompareUtils.NumberCompare(actualValue, expectedValue, CompareType), message);
        }

        #endregion
    }
}
