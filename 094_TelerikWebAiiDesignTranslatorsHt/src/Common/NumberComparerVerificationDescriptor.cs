using System;
using System.CodeDom;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;

using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.Common;

using Telerik.WebAii.Controls.Html;


namespace Telerik.WebAii.Design.Translators.Html.Common
{
    /// <summary>
    /// Abstract class for verifcation types which have methods with NumberCompareType argument.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NumberComparerVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common")]
    public abstract class NumberComparerVerificationDescriptor : RadControlComparerVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// Defaults to the enum's first member until set or deserialized.
        /// </summary>
        private NumberCompareType compareType;
        #endregion //Fields

        #region Constructor
        /// <summary>
        /// Constructs the object using the target and Element.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="element"></param>
        protected NumberComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        { }

        /// <summary>
        /// Constructs the object using the element.
        /// </summary>
        /// <param name="element"></param>
        protected NumberComparerVerificationDescriptor(Element element)
            : base(element)
        { }

        /// <summary>
        /// Constructs the object using the target.
        /// </summary>
        /// <param name="target"></param>
        protected NumberComparerVerificationDescriptor(string target)
            : base(target)
        { }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        protected NumberComparerVerificationDescriptor()
        { }
        #endregion //Constructor

        #region Properties

        #region Number Compare

        /// <summary>
        /// Gets or sets the way in which to compare the values.
        /// </summary>
        [DataMember(Name = "CompareType")]
        [SentenceParam("compare type?")]
        [Description("The number comparison type used for verification.")]
        [DataDriven]
        [Category("Behavior")]
        public NumberCompareType CompareType
        {
            get { return compareType; }
            set
            {
                this.compareType = value;
                OnPropertyChanged("CompareType");
            }
        }
        #endregion //Number Compare
        /// <summary>
		/// Returns the name of the method to invoke.
		/// </summary>
		protected override string MethodName
		{
            // This is a call chain, not a plain method name, so the text is emitted as written
            // after the control expression, as in control.ControlAssert().NumberValue(...).
            get { return "ControlAssert().NumberValue"; }
		}

        #endregion //Properties

        #region Methods

        #region Code Generation

        /// <summary>
        /// Generates code for upload properties.
        /// </summary>
        /// <param name="controlType">Type of Upload the descriptor targets.</param>
        /// <param name="propertyName">Upload property for which to verify.</param>
        ///<seealso cref="Telerik.WebAii.Design.Translators.Html.Common"/>
        ///<seealso cref="Telerik.WebAii.Controls.Html"/>
        protected void ToCode(Type controlType, string propertyName)
        {
            // The argument order must match NumberValue: the name of the property to read, the
            // expected value, then the comparison.
            ToCodeMethod(controlType, new object[]{
                propertyName, 
                BindDataCode(propertyName),
                this.CompareType});
        }

        /// <summary>
        /// Generates the code
        /// </summary>
        /// <param name="controlType"></param>
        /// <param name="controlPropertyName">Type of Upload the descriptor targets.</param>
        /// <param name="descriptorPropertyName">Upload property for which to verify.</param>
        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName)
        {
            ToCode(controlType, controlPropertyName, descriptorPropertyName, false);
        }

        /// <summary>
        /// Generates the code
        /// </summary>
        /// <param name="controlType"></param>
        /// <param name="controlPropertyName">Type of Upload the descriptor targets.</param>
        /// <param name="descriptorPropertyName">Upload property for which to verify.</param>
        /// <param name="isNestedProperty"></param>
        protected void ToCode(Type controlType, string controlPropertyName, string descriptorPropertyName, bool isNestedProperty)
        {
            // A nested property cannot be resolved through reflection on the control type, so it
            // is bound by name and typed as int. Otherwise GetProperty supplies the type; if the
            // name does not exist on the type it returns null, and the binding receives that null.
            object expr = isNestedProperty ? BindDataCode(descriptorPropertyName, controlPropertyName, typeof(int)) :
                BindDataCode(descriptorPropertyName, controlType.GetProperty(controlPropertyName));

            // The control property name passed here is the one read at run time, while
            // descriptorPropertyName names the data source for the expected value.
            ToCodeMethod(controlType, new object[]{
                controlPropertyName, 
                expr,
                this.CompareType});
        }
        #endregion

        #region Verification

        /// <summary>
        /// Generates a verification result based on three string.
        /// </summary>
        /// <param name="actualValue">Actual value of the tested property or method.</param>
        /// <param name="expectedValue">Expected value of the tested property or method.</param>
        protected VerificationResult GenerateVerificationResult(int actualValue, int expectedValue)
        {
            // The compare type goes into the message, because "Actual 3, Expected 5" is only
            // meaningful next to, e.g., a greater-than or equal comparison.
            string message = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
                expectedValue, this.CompareType, actualValue);

            // Argument order matters for ordered comparisons: the actual value is checked against
            // the expected one, so with actual 3, expected 5 and a less-than comparison the check
            // passes.
            return new VerificationResult(CompareUtils.NumberCompare(actualValue, expectedValue, CompareType), message);
        }
        #endregion 

        #endregion //Methods
    }
}
